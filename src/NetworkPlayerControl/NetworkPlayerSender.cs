/*
 * Reports the local player's state during a multiplayer match. Each frame in the Playing state it
 * compares how far the local active player and the remote player are from the multiplayer start
 * point, shows leading or losing text, and asks the game manager to send the character id when the
 * active character changes; in every state it keeps the name label above the active player. A
 * static instance exposes the position, id and a seven-entry animator value list to other code.
 * Start must run first, since it finds the player group and fills that list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GS;

namespace NetworkPlayerControl
{
    public class NetworkPlayerSender : MonoBehaviour
    {
        //Local instance variables for usage.
        private PlayerGroup _playerGroup;
        /// <summary>
        /// Holds seven animator values in a fixed order; GetAnimatorValues overwrites and returns
        /// this same list on every call.
        /// </summary>
        private List<int> animVariables = new List<int>(); 
        private PlayerAnimatorHashIDs _animHashIds;
        private PlayerID currentPlayerId;
        private GameObject _StatusText;
        public GameObject _PlayerName;
        private Vector3 _TempPos, _TempRot;
        private GameObject _LevelStart;
        private Vector3 m_LevelStartPos = Vector3.zero;
        /// <summary>
        /// Set in Start and cleared in OnDestroy, so currInstance is null before Start and after
        /// destruction.
        /// </summary>
        private static NetworkPlayerSender _instance;
        private bool currPlayerWinning;
        void Start()
        {
            _instance = this;
            _playerGroup = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>();
            _animHashIds = this.GetComponent<PlayerAnimatorHashIDs>();
            // PlayerID.MAX is the starting value, so the first Playing frame whose active
            // character has any other id sends it.
            currentPlayerId = PlayerID.MAX;
			if(this.animVariables.Count == 0)
			{
				// Pre-filling seven zeros lets GetAnimatorValues assign indexes 0 to 6 directly.
				for(int i = 0; i < 7; i++) //we have 7 animatorVariables
				{
					this.animVariables.Add(0);
				}
			}
            if (GameObject.Find("StatusText"))
            {
                _StatusText = GameObject.Find("StatusText");
                // The status text starts hidden and is shown by DisplayMessage during play.
                _StatusText.GetComponent<Renderer>().enabled = false;
            }
            // The name label is shown only when a multiplayer manager instance exists.
            if (MultiplayerGameManager.Instance != null)
            {
                _PlayerName.GetComponent<Renderer>().enabled = true;
            }
            else
                _PlayerName.GetComponent<Renderer>().enabled = false;

            _LevelStart = GameObject.Find("MultiplayerStartPoint");
            if (_LevelStart != null)
            {
                m_LevelStartPos = _LevelStart.transform.position;
            }
        }

        //Compares both players distances from the start point, and sets whether the other player is ahead or behind
        void checkDistance()
        {
            // Squared distances keep the same order as real distances without a square root: local
            // at 30 and remote at 20 units from the start give 900 > 400, so the local player
            // leads; equal distances count as losing.
            float otherPlayerDist = (NetworkPlayerReciever.currInstance.transform.position - m_LevelStartPos).sqrMagnitude;
            float currPlayerDist =(_playerGroup.m_ActivePlayer.transform.position - m_LevelStartPos).sqrMagnitude;
            if (currPlayerDist > otherPlayerDist)
            { 
                currPlayerWinning = true;
            }

            else
            {
	            currPlayerWinning = false;			
            }
        }

        //displays status with set delay
        void DisplayMessage()
        {
            StartCoroutine(DisplayStatus(3));

            _StatusText.GetComponent<Renderer>().enabled = true;
            _PlayerName.GetComponent<TextMesh>().text = MultiplayerGameManager.Instance.GetSelf().DisplayName;

            if (currPlayerWinning)
            {
                if (_StatusText != null)
                    _StatusText.GetComponent<TextMesh>().text = "You are Leading";
                Debug.Log("other player is behind you");
            }
            else
            {
                if (_StatusText != null)
                    _StatusText.GetComponent<TextMesh>().text = "You are Losing";

                Debug.Log("other player is ahead of you");
            }
        }
        IEnumerator DisplayStatus(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            _StatusText.GetComponent<Renderer>().enabled = true;
        }
		//removing instance of thins gameobject
		void OnDestroy()
		{
			_instance = null;
		}

        void Update()
        {
            PlayerID localCharacter = _playerGroup.m_ActivePlayer.GetComponent<Player>().m_thisPlayerID;
			if(MultiplayerGameManager.Instance != null && MultiplayerGameManager.Instance.State == MultiplayerGameManager.MultiplayerGameState.Playing)
			{
				checkDistance();
				DisplayMessage();
				// The id is sent only when the active character changes, not on every frame.
				if(this.currentPlayerId != localCharacter)
				{
					this.currentPlayerId = localCharacter;
					MultiplayerGameManager.Instance.SendCharacterID();
				}
			}
            // Keeps the name label 3 units above the active player with a fixed zero rotation.
            _TempPos = GetCurrentPlayerPos();
            _TempPos.y += 3;
            _PlayerName.transform.position = _TempPos;
            _TempRot = new Vector3(0, 0, 0);
            _PlayerName.transform.eulerAngles = _TempRot;
        }

        public Vector3 GetCurrentPlayerPos()
        {
            return new Vector3(_playerGroup.m_ActivePlayer.transform.position.x, _playerGroup.m_ActivePlayer.transform.position.y, _playerGroup.m_ActivePlayer.transform.position.z);
        }

        public static NetworkPlayerSender currInstance
        {
            get { return _instance; }
        }

        public int GetCurrentPlayerID()
        {
            return (int)_playerGroup.m_ActivePlayer.GetComponent<Player>().m_thisPlayerID;
        }

        public List<int> GetAnimatorValues()
        {
            Animator currAnimator = GetCurrentPlayerAnimator();
            // Boolean GetHashCode gives 1 for true and 0 for false, so indexes 0 to 5 hold flags
            // and index 6 holds the get-hit integer.
            animVariables[0] = currAnimator.GetBool(_animHashIds.Variables.m_IsInCombatBool).GetHashCode();
            animVariables[1] = currAnimator.GetBool(_animHashIds.Variables.m_AttackBool).GetHashCode();
            animVariables[2] = currAnimator.GetBool(_animHashIds.Variables.m_JumpBool).GetHashCode();
            animVariables[3] = currAnimator.GetBool(_animHashIds.Variables.m_LockPickBool).GetHashCode();
            animVariables[4] = currAnimator.GetBool(_animHashIds.Variables.m_HackingBool).GetHashCode();
            animVariables[5] = currAnimator.GetBool(_animHashIds.Variables.m_BombingBool).GetHashCode();
            animVariables[6] = currAnimator.GetInteger(_animHashIds.Variables.m_GetHitInt);
            return animVariables;
        }
		
		private Animator GetCurrentPlayerAnimator()
		{
			// Takes the first Animator found on the active player's object or its children.
			return this._playerGroup.m_ActivePlayer.GetComponent<Player>().GetComponentInChildren<Animator>();
		}
    }
}

/*
 * Drives one playable character in a side-on level, and each frame's Update runs in a fixed order:
 * gravity, the three obstacle input handlers, moving-platform parenting, easing _currMoveSpeed
 * toward m_MoveSpeed, a CharacterController move pinned to z = 1, animator feeding, the blood
 * fade, AllTimers and then the blob-shadow raycast. Start builds the StateMachine of six states
 * that the other classes drive through GetPlayerStateMachine, so state queries made before Start
 * fall back to Idle. Trigger callbacks set the combat flag, which AllTimers lets expire, and swap
 * in the X-ray material at the bank gate. ApplyDamage lowers health and shows the blood screen. At
 * zero health, ChangeChar marks the character inactive in the static _ActivePlayer array that
 * every Player instance shares, then either fails the level or respawns the first slot still
 * active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace GS
{
	
public class Player : MonoBehaviour
{
	/// <summary>
	/// Downward acceleration, in units per second squared, that ApplyGravity applies while
	/// airborne; at 60 fps it removes about 0.67 from _verticalSpeed each frame.
	/// </summary>
	private const float	Gravity	= 40.0f;

	public enum PowerUps {
		ePU_HEALTHPACK,
		ePU_INVINSIBILITY,
		ePU_MAX
	};

		/// <summary>
		/// While this equals ePU_INVINSIBILITY, ApplyDamage returns before any health, state or
		/// blood-screen change.
		/// </summary>
		[HideInInspector]
		public PowerUps m_PowerUpStatus;
	/// <summary>
	/// Result of the most recent controller.Move; IsGrounded reads its Below bit, so ApplyGravity,
	/// which runs before Move in Update, sees the previous frame's contact.
	/// </summary>
	private CollisionFlags _collisionFlags;
	private float _verticalSpeed;
		/// <summary>
		/// Per-character power-up data; the counts are loaded from SaveManager in Start and the
		/// shield material by LoadShieldMaterials.
		/// </summary>
		[System.Serializable] public class PowerUpStats
		{
			/// <summary>
			/// Shield material chosen per m_thisPlayerID unless one is already assigned, in which
			/// case LoadShieldMaterials keeps it.
			/// </summary>
			[HideInInspector] public Material m_MatCappedMat;
			[HideInInspector] public int m_HealthPackCount;
			[HideInInspector] public int m_InvensibilityCount;
			public float m_HealthPackValue		= 10.0f;
			public float m_InvinsibilityTime	= 5.0f;
		};

	public PowerUpStats m_PowerUpStats 			= new PowerUpStats();
	/// <summary>
	/// Target speed set by states and callers; Update eases _currMoveSpeed toward it instead of
	/// jumping to it.
	/// </summary>
	public float m_MoveSpeed;
	private Vector3 _moveDirection 				= Vector3.zero;
	private float _currMoveSpeed;

	public Transform m_Model;

		public AudioClip m_IpadHackAudio;

	/// <summary>
	/// Set by OnTriggerStay when an enemy or "Restrict" trigger lies ahead; AllTimers clears it
	/// once _closeToAICounter passes 6 frames without a refresh.
	/// </summary>
	private bool _standingCloseToAI;
	private int _closeToAICounter;
		private GameObject m_HUD;
		private GameObject m_Players;
		private GameObject _SELLERO;
		private GameObject _Boman;
		private GameObject _Vivan;

		/// <summary>
		/// Rotation seen last frame; Update compares it before AllTimers overwrites it, which is
		/// how a change of facing is detected.
		/// </summary>
		private Quaternion _prevRot			= Quaternion.identity;

		protected float _currLockPickTime;
		protected float _currHackTime;
		protected float _currBombTime;
		protected float _maxMoveSpeed;

		private bool _isJumping;
		/// <summary>
		/// Seconds since SpwanedInNextFloor last zeroed it, advanced in AllTimers; it starts at 10.
		/// </summary>
		protected float _tsSpawnedInNextFloor = 10.0f;

		public PlayerID m_thisPlayerID;

		// Regarding Blob shadow under the character
			Transform _blobShadow;

		/// <summary>
		/// Created in Start, so it is null before then; OnEnable, GetCurrentState and
		/// GetPreviousState check for that.
		/// </summary>
		protected StateMachine _playerSM;

		// Blood Effects
			GameObject m_BloodScreen;
			/// <summary>
			/// True while the blood overlay is fading out in Update.
			/// </summary>
			bool _DrawBlood;

		// X-Ray Effect in Bank loot
			ObstacleInputHandler _wallInputHandler;
			ObstacleInputHandler _doorInputHandler;
			ObstacleInputHandler _hackInputHandler;
			Material _XRayMat;
			protected Material _NormalMat;
			protected Material _DeepikaHairMat;
			/// <summary>
			/// Two-slot array reused for swapping between the X-ray and normal materials on the
			/// Player_Deepika mesh.
			/// </summary>
			Material[] _DeepikaMats = new Material[2];
			GameObject _DeepikaGeo;

		// Character change
			PlayerGroup _playerGroup;
			public Texture[] m_PlayerTex;
			public bool m_PlayerUpgraded = false;
			GameObject _PrevModel;

		/// <summary>
		/// Capped at 100 by AddHealth and ResetHealth; ApplyDamage can take it below zero.
		/// </summary>
		public float _health = 100.0f;

		// check whether characters are active or not
		private static bool[] _ActivePlayer	= new bool[] {true, true, true, true, true, true};

	    /// <summary>
	    /// On re-enable the machine goes back to Idle; on the first enable, which comes before
	    /// Start, it is still null and nothing happens.
	    /// </summary>
	    void OnEnable()
	    {
			if(_playerSM != null)
			{
				_playerSM.ChangeState((uint)Player_SELLERO_States.Idle);
			}
	    }

		protected virtual void Start()
		{
			// allocate blood screen
			m_BloodScreen = GameObject.Find("BloodScreen");
			if(m_BloodScreen == null)
			{
				// Only created when no object named BloodScreen exists; the rename lets the Find
				// above reuse this one for later Player instances.
				m_BloodScreen = Instantiate(Resources.Load("BloodScreen"), Vector3.zero, Quaternion.identity) as GameObject;
				m_BloodScreen.name = "BloodScreen";
			}
			// Stretches the overlay over the whole screen at the resolution current when Start
			// runs.
			m_BloodScreen.GetComponent<GUITexture>().pixelInset = new Rect(0, 0, Screen.width, Screen.height);

			_moveDirection = transform.TransformDirection(Vector3.forward);
			// Each state is keyed by its Player_SELLERO_States value, which ChangeState later uses
			// to select it.
			_playerSM = new StateMachine();
			PlayerSELLERO_Idle myIdleState			= new PlayerSELLERO_Idle(Player_SELLERO_States.Idle, gameObject);
			PlayerSELLERO_Run myRunState 			= new PlayerSELLERO_Run(Player_SELLERO_States.Run, gameObject);
			PlayerSELLERO_Jump myJumpState 			= new PlayerSELLERO_Jump(Player_SELLERO_States.Jump, gameObject);
			PlayerSELLERO_Attack myAttackState		= new PlayerSELLERO_Attack(Player_SELLERO_States.Attack, gameObject);
			PlayerSELLERO_GetHit myGetHitState		= new PlayerSELLERO_GetHit(Player_SELLERO_States.GetHit, gameObject);
			PlayerSELLERO_Teaser myTeaserState		= new PlayerSELLERO_Teaser(Player_SELLERO_States.Teaser, gameObject);

			_playerSM.AddState(myIdleState);
			_playerSM.AddState(myRunState);
			_playerSM.AddState(myJumpState);
			_playerSM.AddState(myAttackState);
			_playerSM.AddState(myGetHitState);
			_playerSM.AddState(myTeaserState);

			// Each handler gets its own disable time; Interact copies the current time into the
			// handler again before disabling.
			_wallInputHandler = new ObstacleInputHandler(gameObject, _currBombTime);
			_doorInputHandler = new ObstacleInputHandler(gameObject, _currLockPickTime);
			_hackInputHandler = new ObstacleInputHandler(gameObject, _currHackTime);
			_prevRot = transform.rotation;

			// Make it face side
			transform.rotation = Quaternion.Euler(0, 270, 0);

			// Character needs to be flipped when in facing to right
			if(Mathf.Approximately(transform.rotation.eulerAngles.y, 90))
			{
				// Since the rotation was just set to 270, this branch is not taken on start and
				// the model keeps an unmirrored scale.
				m_Model.localScale = new Vector3(-1, 1, 1);
			}
			else
			{
				m_Model.localScale = new Vector3(1, 1, 1);
			}

			// cache HUD
			m_HUD = GameObject.FindGameObjectWithTag("HUD");

			// cache Players
			m_Players = GameObject.Find("Players");
			m_BloodScreen.GetComponent<GUITexture>().enabled = false;

			// for char upgrade
			_playerGroup = GetComponentInParent<PlayerGroup>();
			// Requires the parent object to carry a PlayerGroup; CheckForMovingPlatform also
			// relies on this parent existing.
			_blobShadow = transform.parent.gameObject.GetComponent<PlayerGroup>().m_BlobShadow;
			// Captured before any X-ray swap, so OnTriggerExit and ChangeMaterial can restore it.
			_NormalMat = m_Model.GetComponentInChildren<Renderer>().material;

			// For Deepika only 2 materials are used so if x ray is applied then remove the hair mat
			// which is second index one
			if(gameObject.tag.Contains("Player_Deepika"))
			{
				_DeepikaGeo = GlobalHelper.FindChildGameObject(transform, "Deepika_geo", true); 
				if(_DeepikaGeo)
				{
					// Slot 1 is the hair material; keeping it lets the bank-gate exit restore both
					// slots.
					_DeepikaHairMat = _DeepikaGeo.GetComponent<Renderer>().materials[1];
				}
			}
			_XRayMat = Resources.Load("XRay") as Material;
			InitializePowerUpCounts();
			LoadShieldMaterials();
		}

		/// <summary>
		/// Reads the saved "HealthPack" and "Shield" counts into m_PowerUpStats.
		/// </summary>
		void InitializePowerUpCounts()
		{
			// Retrieve counts
			m_PowerUpStats.m_HealthPackCount = SingleTon<SaveManager>.Instance.GetInt("HealthPack");
			m_PowerUpStats.m_InvensibilityCount = SingleTon<SaveManager>.Instance.GetInt("Shield");
		}
		/// <summary>
		/// Any PlayerID without a case leaves the shield material null.
		/// </summary>
		void LoadShieldMaterials()
		{
			if(m_PowerUpStats.m_MatCappedMat != null)
				return;

			switch(m_thisPlayerID)
			{
				case PlayerID.SELLERO:
					m_PowerUpStats.m_MatCappedMat = Resources.Load("PlayerShieldMats/SELLERO_Shield") as Material;
					break;
				
				case PlayerID.VIVAN:
					m_PowerUpStats.m_MatCappedMat = Resources.Load("PlayerShieldMats/Vivan_Shield") as Material;
					break;
				
				case PlayerID.BOMAN:
					m_PowerUpStats.m_MatCappedMat = Resources.Load("PlayerShieldMats/Boman_Shield") as Material;
					break;

				case PlayerID.DEEPIKA:
					m_PowerUpStats.m_MatCappedMat = Resources.Load("PlayerShieldMats/Depika_Shield") as Material;
					break;
				
				case PlayerID.SONU:
					m_PowerUpStats.m_MatCappedMat = Resources.Load("PlayerShieldMats/Sonu_Shield") as Material;
					break;
				
				case PlayerID.ABHISHEK:
					m_PowerUpStats.m_MatCappedMat = Resources.Load("PlayerShieldMats/Abhishek_Shield") as Material;
					break;
			}
		}

		/// <summary>
		/// _ActivePlayer is static, so this re-enables all six slots for every Player instance.
		/// </summary>
		public void ResetPlayers()
		{
			_ActivePlayer[0] = true;
			_ActivePlayer[1] = true;
			_ActivePlayer[2] = true;
			_ActivePlayer[3] = true;
			_ActivePlayer[4] = true;
			_ActivePlayer[5] = true;
		}

	    void OnDisable()
	    {
			Reset();
	    }

		/// <summary>
		/// Clears the overlay only when its alpha is above 0.1; _DrawBlood stays set, but the next
		/// Update sees alpha 0, which is at most 0.21, and ends the fade.
		/// </summary>
		public void RemoveBloodEffect()
		{
			if(m_BloodScreen.GetComponent<GUITexture>().color.a > 0.1f)
			{
				m_BloodScreen.GetComponent<GUITexture>().color = Color.clear;
			}
		}

	    /// <summary>
	    /// ApplyGravity must run before the move so that a jump's 9.0 overrides the zeroing applied
	    /// while grounded on the same frame.
	    /// </summary>
	    protected virtual void Update()
	    {
			ApplyGravity();

			// apply obstacle ones
			_wallInputHandler.Update();
			_doorInputHandler.Update();
			_hackInputHandler.Update();

			CheckForMovingPlatform();

			_moveDirection = transform.forward;
			// Slows down three times faster than it speeds up; at 60 fps slowing covers half the
			// remaining gap per frame and speeding up about a sixth, so going from 0 toward 5
			// reaches about 0.83 after the first frame.
			if(_currMoveSpeed!=m_MoveSpeed)
			{
				if(m_MoveSpeed < _currMoveSpeed)	// deacclating
				{
					_currMoveSpeed = Mathf.Lerp(_currMoveSpeed, m_MoveSpeed, Time.deltaTime*30.0f);
				}
				else	// accelerating
				{
					_currMoveSpeed = Mathf.Lerp(_currMoveSpeed, m_MoveSpeed, Time.deltaTime*10.0f);
				}
			}
	    	// A one-frame upward kick of 9; with Gravity at 40, ignoring frame stepping, it rises
	    	// for about 0.225 s to a height of about 1.01 units.
	    	if(_isJumping)
			{
				_verticalSpeed = 9.0f;
				_isJumping = false;
			}
			Vector3 movement = _moveDirection * _currMoveSpeed + new Vector3(0, _verticalSpeed, 0);
			movement *= Time.deltaTime;

			CharacterController controller = GetComponent<CharacterController>();
			_collisionFlags = controller.Move(movement);
			// Pins z at 1.0 so the character stays on the level's plane whatever the collisions
			// push it to.
			controller.transform.position = new Vector3(controller.transform.position.x,
														controller.transform.position.y,
														1.0f);

			// Gives the animator speed as a fraction of _maxMoveSpeed; for example 2.5 of 5
			// becomes 0.5.
			float normalisedSpeed = _currMoveSpeed/_maxMoveSpeed;
			m_Model.gameObject.GetComponent<Animator>().SetFloat("moveSpeed", normalisedSpeed);

			// check for changing direction - left to right or vice versa
			if(_prevRot != transform.rotation)
			{
				if(Mathf.Approximately(transform.rotation.eulerAngles.y, 90))
				{
					m_Model.localScale = new Vector3(-1, 1, 1);
				}
				else
				{
					m_Model.localScale = new Vector3(1, 1, 1);
				}
			}

			// Blood effect, lerp to normal
			if(_DrawBlood)
			{
				// A Lerp factor of 0.8 × deltaTime behaves like exponential decay, so alpha falls
				// from 1 to the 0.21 cutoff in roughly 1.9 s whatever the frame rate.
				m_BloodScreen.GetComponent<GUITexture>().color = Color.Lerp(m_BloodScreen.GetComponent<GUITexture>().color, Color.clear, Time.deltaTime * 0.8f);
				if(m_BloodScreen.GetComponent<GUITexture>().color.a <= 0.21f)
				{
					m_BloodScreen.GetComponent<GUITexture>().color = Color.clear;	
					_DrawBlood = false;
				}
			}

			// Must follow the facing check above, because it copies the current rotation into
			// _prevRot.
			AllTimers();

			// place blob shadow 
			Vector3 dir = transform.TransformDirection(Vector3.down);
			RaycastHit hit;
			// Only ground within 10 units moves the shadow, lifted 0.1 above the hit point;
			// otherwise it stays where it was last placed.
			if( Physics.Raycast( transform.position, dir, out hit, 10.0f ) )
			{
				_blobShadow.transform.position = new Vector3(hit.point.x, hit.point.y + 0.1f, hit.point.z);
			}
			// While a multiplayer game has ended during play, this calls GameOver every frame: 1
			// for a win, 2 for a loss.
			if(MultiplayerGameManager.Instance != null &&
				MultiplayerGameManager.Instance.State == MultiplayerGameManager.MultiplayerGameState.Playing &&
				MultiplayerGameManager.Instance.GetGameEnd)
			{
				if(MultiplayerGameManager.Instance.HasPlayerWon)
				{
					m_HUD.GetComponent<HUD3D>().GameOver(1);	
				}
				else
				{
					m_HUD.GetComponent<HUD3D>().GameOver(2);	
				}
			}
		}

		/// <summary>
		/// Casts downward without a length limit and attaches the parent group object to a platform
		/// tagged MovingPlatform so the character rides along; any other hit, or no hit, detaches
		/// it.
		/// </summary>
		void CheckForMovingPlatform()
		{
			Vector3 dir = transform.TransformDirection(Vector3.down);
			RaycastHit hit;
			if( Physics.Raycast( transform.position, dir, out hit) )
			{
				if(hit.collider.gameObject.tag == "MovingPlatform")
				{
					transform.parent.parent = hit.collider.transform;
				}
				else
				{
					transform.parent.parent = null;
				}
			}
			else
			{
				transform.parent.parent = null;
			}
		}

		/// <summary>
		/// The combat flag clears on the seventh Update without an OnTriggerStay refresh, since
		/// each refresh sets the counter back to 0.
		/// </summary>
		void AllTimers()
		{
			// To see if a particular anim has played completely
			// so as to make other ones work
			if(_standingCloseToAI)
			{
				_closeToAICounter++;
				if(_closeToAICounter>6)
				{
					_standingCloseToAI = false;
					m_Model.gameObject.GetComponent<Animator>().SetBool("isInCombat", _standingCloseToAI);
				}
			}

			// rotation
			_prevRot = transform.rotation;

			// Spawn time
			_tsSpawnedInNextFloor += Time.deltaTime;
		}

	    /// <summary>
	    /// Counts as an enemy only when the tag contains "Enemy" and the collider's type name
	    /// contains "CapsuleCollider". A positive dot product means the enemy is ahead: facing 270
	    /// gives forward (-1, 0, 0), so an enemy at lower x counts.
	    /// </summary>
	    protected virtual void OnTriggerStay (Collider other)
		{
			if(other.tag.ToString().Contains("Enemy") && other.GetType().ToString().Contains("CapsuleCollider"))
			{
				// check for direction
				Vector3 enemyFacingDir = other.transform.position - transform.position;

				// Dot product gives positive value if same direction(same signs) and negative
				// value if not(oppossite signs)
				float result = Vector3.Dot(enemyFacingDir, transform.forward);
				if( result > 0 )
				{
					_standingCloseToAI = true;
					_closeToAICounter = 0;
					m_Model.gameObject.GetComponent<Animator>().SetBool("isInCombat", _standingCloseToAI);
				}
				else
				{
					_standingCloseToAI = false;
					m_Model.gameObject.GetComponent<Animator>().SetBool("isInCombat", _standingCloseToAI);
				}
			}

			// portal hands
			if(other.name.Contains("Restrict")) 
			{
				// check for direction
				Vector3 enemyFacingDir = other.transform.position - transform.position;

				// Dot product gives positive value if same direction(same signs) and negative
				// value if not(oppossite signs)
				float result = Vector3.Dot(enemyFacingDir, transform.forward);
				if( result > 0 )
				{
					_standingCloseToAI = true;
					_closeToAICounter = 0;
				}
				else
				{
					_standingCloseToAI = false;
				}
			}
			
		}

	    protected virtual void OnTriggerEnter (Collider other)
	    {
			// check if in mini game
			if(other.name == "MainLevelTrigger")
			{
				// Go to minigame pos
				if(m_HUD==null)
				{
					m_HUD = GameObject.FindGameObjectWithTag("HUD");
				}
				// Starts the HUD coroutine by name with this group's mini-game position, finding
				// the HUD first if it was not cached.
				m_HUD.GetComponent<HUD3D>().StartCoroutine("SpawnPlayerAtPos", _playerGroup.m_MiniGamePos);
			}

			if(other.name == "Bank gate")
			{
				if(gameObject.tag.Contains("Player_Deepika"))
				{
					Debug.Log("deepika entered");
					// Both slots get X-ray, which hides the hair material until OnTriggerExit puts
					// _NormalMat and _DeepikaHairMat back.
					_DeepikaMats[0] = _XRayMat;
					_DeepikaMats[1] = _XRayMat;
					_DeepikaGeo.GetComponent<Renderer>().materials = _DeepikaMats;
				}
				else
				{	
					m_Model.GetComponentInChildren<Renderer>().material = _XRayMat;
				}
			}
	    }

	    /// <summary>
	    /// Reverses what OnTriggerEnter and OnTriggerStay set for the same colliders: the combat
	    /// flag and its animator bool, and the bank-gate materials.
	    /// </summary>
	    protected virtual void OnTriggerExit (Collider other)
	    {
			if(other.tag.ToString().Contains("Enemy") && other.GetType().ToString().Contains("CapsuleCollider"))
			{
				_standingCloseToAI = false;
				m_Model.gameObject.GetComponent<Animator>().SetBool("isInCombat", _standingCloseToAI);
			}

			if(other.name.Contains("Restrict"))
			{
				_standingCloseToAI = false;
				m_Model.gameObject.GetComponent<Animator>().SetBool("isInCombat", _standingCloseToAI);
			}

			if(other.name == "Bank gate")
			{
				if(gameObject.tag.Contains("Player_Deepika"))
				{
					_DeepikaMats[0] = _NormalMat;
					_DeepikaMats[1] = _DeepikaHairMat;
					_DeepikaGeo.GetComponent<Renderer>().materials = _DeepikaMats;
				}
				else
				{	
					m_Model.GetComponentInChildren<Renderer>().material = _NormalMat;
				}
			}
	    }

		/// <summary>
		/// Puts this player's saved normal material on the first Renderer found under the given
		/// character.
		/// </summary>
		public void ChangeMaterial(GameObject Character)
		{
			Character.GetComponentInChildren<Renderer>().material = _NormalMat;
		}

		public bool GetIsAICloser()
		{
			return _standingCloseToAI;
		}

		/// <summary>
		/// The door, hack and wall queries each report whether that obstacle's input handler
		/// currently has the player inside its trigger.
		/// </summary>
		public bool GetIsDoorCloser()
		{
			return _doorInputHandler.GetIsInTrigger();
		}

		public bool GetIsInHackArea()
		{
			return _hackInputHandler.GetIsInTrigger();
		}

		public bool GetIsInWallArea()
		{
			return _wallInputHandler.GetIsInTrigger();
		}

	    /// <summary>
	    /// Resets the speed to zero while grounded so it does not build up; after 0.5 s airborne it
	    /// has fallen to -20.
	    /// </summary>
	    void ApplyGravity()
	    {
			if(IsGrounded())
			{
				_verticalSpeed = 0.0f;
			}
			else
			{
				_verticalSpeed -= Gravity * Time.deltaTime;
			}
	    }

	    /// <summary>
	    /// False until the first Move reports contact below.
	    /// </summary>
	    public bool IsGrounded()
	    {
			return	((_collisionFlags & CollisionFlags.Below) != 0);
	    }

	    public StateMachine GetPlayerStateMachine()
	    {
	    	return _playerSM;
	    }

		public void SetCurrentMoveSpeed(float val)
		{
			_currMoveSpeed = val;
		}

		/// <summary>
		/// Also reached through OnDisable, so a disabled character comes back without combat state.
		/// </summary>
		protected virtual void Reset()
		{
			_standingCloseToAI = false;
			_closeToAICounter = 0;
		}

		/// <summary>
		/// Zeroes the timer that AllTimers advances each frame.
		/// </summary>
		void SpwanedInNextFloor()
		{
			_tsSpawnedInNextFloor = 0.0f;
		}

		/// <summary>
		/// Registers the obstacle with the matching handler; walls snap the player 1.5 units from
		/// their x and doors 1.2, hacks do not snap, and other names are ignored.
		/// </summary>
		public void SetObsTriggerVal(string obsName, GameObject obs)
		{
			switch(obsName)
			{
				case "Wall":
					{
						_wallInputHandler.SetInTriggerVar(obs);
						SnapPlayerToObs(obs.transform.position.x, 1.5f);
					}
				break;
				case "Door":
					{
						_doorInputHandler.SetInTriggerVar(obs);
						SnapPlayerToObs(obs.transform.position.x, 1.2f);
					}
				break;
				case "Hack":
					{
						_hackInputHandler.SetInTriggerVar(obs);
					}
				break;
			}
		}

		/// <summary>
		/// Places the target on the player's current side: an obstacle at x = 10 with the player at
		/// 12 gives a wall target of 11.5. Each call covers only 10 × deltaTime of the gap, about a
		/// sixth at 60 fps, so the snap needs repeated calls.
		/// </summary>
		void SnapPlayerToObs(float obsX, float distToSnap)
		{
			// change where the player is
			float xDiff = obsX - transform.position.x;
			float translationByVal = 0;
			if(xDiff < 0.0f)
			{
				translationByVal = obsX + distToSnap;
			}
			else
			{
				translationByVal = obsX - distToSnap;
			}
			Vector3 targetPos = new Vector3(translationByVal, transform.position.y, transform.position.z);
			transform.position = Vector3.Lerp (transform.position, targetPos, Time.deltaTime*10.0f);
		}

		/// <summary>
		/// Copies the current time into the handler before DisableObstacle, so the handler uses the
		/// latest value.
		/// </summary>
		public void Interact(string obsName)
		{
			switch(obsName)
			{
				case "Wall":
					{
						_wallInputHandler._currDisableTime = _currBombTime;
						_wallInputHandler.DisableObstacle();
					}
				break;
				case "Door":
					{
						_doorInputHandler._currDisableTime = _currLockPickTime;
						_doorInputHandler.DisableObstacle();
					}
				break;
				case "Hack":
					{
						SingleTon<AudioManager>.Instance.Play(m_IpadHackAudio, transform);
						_hackInputHandler._currDisableTime = _currHackTime;
						_hackInputHandler.DisableObstacle();
					}
				break;
			}
		}

		public float GetHealth()
		{
			return _health;
		}

		/// <summary>
		/// Outside the shield, it enters GetHit unless already in it and hides the teaser gun
		/// through the Player_SELLERO_Model on m_Model.
		/// </summary>
		public void ApplyDamage(float val, AttackPart part)
		{
			// Do not apply dmg when Shield is on
			if(m_PowerUpStatus == Player.PowerUps.ePU_INVINSIBILITY)
			{
				val = 0;
				return;
			}
			// Have to get out of current state and apply get hit state
			if(_playerSM.StateID != (uint)Player_SELLERO_States.GetHit)
			{
				_playerSM.ChangeState((uint)Player_SELLERO_States.GetHit);
				m_Model.GetComponent<Player_SELLERO_Model>().HideTeaserGun();
			}

			_health -= val;
			// At zero health it plays hit animation 5, flags the death in ProgressManager and, one
			// second later, swaps character through ChangeChar.
			if(_health<=0.0f)
			{
				m_Model.gameObject.GetComponent<Animator>().SetInteger("GetHit", 5);
				StartCoroutine(ChangeChar(1.0f, (int)_playerGroup.GetCurrentPlayerID()));
				GameObject.Find("ProgressManager").GetComponent<ProgressManager>().m_CharacterDead = true;
			}
			else
			{
				// Body parts map to GetHit values 1 to 4; any other part leaves the value
				// unchanged.
				switch(part)
				{
					case AttackPart.FACE_LEFT:
						{
							m_Model.gameObject.GetComponent<Animator>().SetInteger("GetHit", 1);
							Debug.Log("GetHit FACE_LEFT");
						}
					break;

					case AttackPart.FACE_RIGHT:
						{
							m_Model.gameObject.GetComponent<Animator>().SetInteger("GetHit", 2);
							Debug.Log("GetHit FACE_RIGHT");
						}
					break;

					case AttackPart.FACE_CENTER:
						{
							m_Model.gameObject.GetComponent<Animator>().SetInteger("GetHit", 3);
							Debug.Log("GetHit FACE_CENTER");
						}
					break;

					case AttackPart.STOMACH:
						{
							m_Model.gameObject.GetComponent<Animator>().SetInteger("GetHit", 4);
							Debug.Log("GetHit STOMACH");
						}
					break;		

					default:
						break;
				}
			}

			// Do some blood screen over here
			m_BloodScreen.GetComponent<GUITexture>().enabled= true;
			// The overlay starts fully opaque and Update fades it out through _DrawBlood.
			m_BloodScreen.GetComponent<GUITexture>().color = Color.white;
			_DrawBlood = true;
		}

		/// <summary>
		/// After the wait, marks slot pId inactive (-1 skips this) and also marks inactive each
		/// character whose save key is 0; Char2 and Char3 clear slots 3 and 2, and Char4 and Char5
		/// clear slots 5 and 4.
		/// </summary>
		public IEnumerator ChangeChar(float waitTime, int pId)
		{
			yield return new WaitForSeconds(waitTime); 

			if(pId != -1)
			{
				_ActivePlayer[pId] = false;
			}

			int check = SingleTon<SaveManager>.Instance.GetInt("Char0");
			if(check == 0)
			{
				_ActivePlayer[0] = false;
			}
			check = SingleTon<SaveManager>.Instance.GetInt("Char1");
			if(check == 0)
			{
				_ActivePlayer[1] = false;
			}
			check = SingleTon<SaveManager>.Instance.GetInt("Char2");
			if(check == 0)
			{
				_ActivePlayer[3] = false;
			}
			check = SingleTon<SaveManager>.Instance.GetInt("Char3");
			if(check == 0)
			{
				_ActivePlayer[2] = false;
			}
			check = SingleTon<SaveManager>.Instance.GetInt("Char4");
			if(check == 0)
			{
				_ActivePlayer[5] = false;
			}
			check = SingleTon<SaveManager>.Instance.GetInt("Char5");
			if(check == 0)
			{
				_ActivePlayer[4] = false;
			}

			// With no slot left active the level fails, and the multiplayer manager, if present,
			// is told the game ended with a loss.
			if(!_ActivePlayer[0] && !_ActivePlayer[1] && !_ActivePlayer[2] && !_ActivePlayer[3] && !_ActivePlayer[4] && !_ActivePlayer[5])
			{
				// Level fail
				if(MultiplayerGameManager.Instance != null)
				{
					MultiplayerGameManager.Instance.SendGameEnd(1.0f, false);
				}
				GameObject.Find("ProgressManager").GetComponent<ProgressManager>().LevelFail();
			}
			else 
			{
				// Respawns the lowest-numbered active slot through the HUD; the break stops at the
				// first one found.
				for(int i = 0; i <= _ActivePlayer.Length; ++i)
				{
					if(_ActivePlayer[i])
					{
						if(m_HUD == null)
						{
							m_HUD = GameObject.FindGameObjectWithTag("HUD");
						}
						m_HUD.GetComponent<HUD3D>().m_RespawnPlayerId = i;
						m_HUD.GetComponent<HUD3D>().PushPlayerBack();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Sets only the target; Update eases the actual speed up to it.
		/// </summary>
		public void SetMaxMoveSpeed()
		{
			// Means apply max speed
			m_MoveSpeed = _maxMoveSpeed;
		}

		/// <summary>
		/// The flag is read on the next Update, which turns it into upward speed.
		/// </summary>
		public void SetJumpTranslation()
		{
			Debug.Log("SetJumpTranslation getting called");
			_isJumping = true;
		}

		public virtual bool GetIsPrison()
		{
			return false;
		}

		public void ResetHealth()
		{
			_health = 100.0f;
		}

		protected virtual void SetCombatMode(bool flag)
		{

		}

		/// <summary>
		/// Hash of the current state on animator layer 0 of the first Animator found under this
		/// object.
		/// </summary>
		public int GetCurrentAnimState()
		{
			return GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).nameHash;
		}

		/// <summary>
		/// Falls back to Idle before Start has created the machine.
		/// </summary>
		public Player_SELLERO_States GetCurrentState()
		{
			if(_playerSM == null)
			{
				return Player_SELLERO_States.Idle;
			}
			return (Player_SELLERO_States)_playerSM.StateID;
		}
		public Player_SELLERO_States GetPreviousState()
		{
			if(_playerSM == null)
			{
				return Player_SELLERO_States.Idle;
			}
			return (Player_SELLERO_States)_playerSM.PreviousState;
		}

		/// <summary>
		/// Clamps at 100: 95 + 10 gives 100, while 40 + 10 gives 50.
		/// </summary>
		public void AddHealth(float amount)
		{
			if(_health + amount > 100.0f)
			{
				_health = 100.0f;
			}
			else 
			{
				_health += amount;
			}
		}
	}

}

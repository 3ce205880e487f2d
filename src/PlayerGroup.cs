/*
 * Holds the six character objects, their per-character tuning tables and the shared sound clips,
 * and tracks which character is active. Start makes SELLERO active, looks up the ZoneManager and
 * the LevelEnd object, and in a multiplayer session in the Playing state moves the group and the
 * level-end marker to the zones MultiplayerGameManager names. Child character scripts and the
 * SELLERO state classes reach this component through transform.parent to read timings and play
 * sounds. Revive resets the current character, then after a delay resets every character's health
 * and the HUD.
 */
using UnityEngine;
using System.Collections;
using GS;
using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;

/// <summary>
/// These tables are inspector-editable per-character values. Player_Abhishek copies its m_Abishek
/// fields in Start, so a later change here does not reach a value it has already copied.
/// </summary>
[Serializable] public class LockPickTimes
{
	public float 			m_SELLERO		= 2f;
	public float 			m_Boman		= 3f;
	public float 			m_Vivan		= 1f;
	public float 			m_Sonu		= 2.5f;
	public float 			m_Deepika	= 3f;
	public float 			m_Abishek	= 2.7f;
}

[Serializable] public class HackingTimes
{
	public float 			m_SELLERO		= 2.5f;
	public float 			m_Boman		= 3f;
	public float 			m_Vivan		= 1f;
	public float 			m_Sonu		= 2.5f;
	public float 			m_Deepika	= 3f;
	public float 			m_Abishek	= 3f;
}

[Serializable] public class BombingTimes
{
	public float 			m_SELLERO		= 3f;
	public float 			m_Boman		= 3f;
	public float 			m_Vivan		= 1f;
	public float 			m_Sonu		= 3f;
	public float 			m_Deepika	= 3f;
	public float 			m_Abishek	= 3f;
}

[Serializable] public class MoveSpeeds
{
	public float 			m_SELLERO		= 4.5f;
	public float 			m_Boman		= 4f;
	public float 			m_Vivan		= 5f;
	public float 			m_Sonu		= 4.5f;
	public float 			m_Deepika	= 2f;
	public float 			m_Abishek	= 4.5f;
}

/// <summary>
/// GetHit is 0 and the rest follow as 1, 2 and 3; PlaySFX maps each value to one clip in PlayerSFX.
/// </summary>
public enum PlayerSFXIDs
{
	GetHit			=  0,
	Laser			,
	AttackSwipe 	,
	GlassBreak
}

public class PlayerGroup : MonoBehaviour 
{
	//---------------------------
	[Serializable]
	public class PlayerSFX
	{
		public AudioClip 		m_GetHitAudio;
		public AudioClip		m_Laser;
		public AudioClip		m_AttackSwipe;
		public AudioClip 		m_GlassBreak;
	}
	public PlayerSFX			m_playerSFX						= new PlayerSFX();
	public GameObject 			m_PlayerSELLERO;
	public GameObject 			m_PlayerBoman;
	public GameObject 			m_PlayerVivan;
	public GameObject 			m_PlayerSonu;
	public GameObject 			m_PlayerAbhishek;
	public GameObject 			m_PlayerDeepika;
	/// <summary>
	/// GetCurrentPlayerID, GetCurrentPlayerScript and Revive all read the Player component from
	/// this object, so they throw while it is null.
	/// </summary>
	public GameObject			m_ActivePlayer;
	public GameObject 			m_PlayerNameText;

	public Transform			m_HackingDevice;
	public Transform			m_Bomb;
	public Transform			m_BlobShadow;
	public LockPickTimes 		m_LockPickTimes					= new LockPickTimes();
	public HackingTimes 		m_HackingTimes					= new HackingTimes();
	public BombingTimes 		m_BombingTimes					= new BombingTimes();
	public MoveSpeeds 			m_MoveSpeeds					= new MoveSpeeds();
	//---------------------------

	public Zone 				CurrentZone						{ get; set; }
	public Vector3 				m_MiniGamePos 					{ get; set; }
	private ZoneManager 		_zoneManager; 
	private Transform			_levelEnd;

	[Header("Hack for Starting Player in Zone")]
	public int 					m_StartInZone					= 0;

	//------------------------------------------------------------------
	void Start () 
	{
		// SELLERO is always the starting character, so m_PlayerSELLERO must be assigned in the inspector
		// or Start throws.
		m_ActivePlayer = m_PlayerSELLERO;
		m_ActivePlayer.GetComponent<Player>().ResetPlayers();
		_zoneManager = FindObjectOfType(typeof(ZoneManager)) as ZoneManager;
		// GameObject.Find only returns active objects, so Start needs an active object named
		// LevelEnd, and Zone_01 when no zone was set, or it throws on the member access.
		_levelEnd = GameObject.Find("LevelEnd").transform;

		// CurrentZone may already have been set before Start runs; only an unset zone falls back
		// to Zone_01.
		if(CurrentZone == null)
		{
			CurrentZone = GameObject.Find("Zone_01").GetComponent<Zone>();
		}
		// Outside a multiplayer match in the Playing state, the group keeps its scene position.
		if(MultiplayerGameManager.Instance != null)
		{
			if(MultiplayerGameManager.Instance.State == MultiplayerGameManager.MultiplayerGameState.Playing)
			{
				SetLevelStart(MultiplayerGameManager.Instance.GetLevelStartZone());
				SetLevelEnd(MultiplayerGameManager.Instance.GetLevelEndZone());
			}
		}
	}

	/// <summary>
	/// The zone is assigned after the delay, so for 0.5 seconds after SetLevelStart moves the
	/// group, CurrentZone still holds the previous zone.
	/// </summary>
	IEnumerator SetCurrentZone(float secs,Zone zone)
	{
		yield return new WaitForSeconds(secs);
		CurrentZone = zone;

	}

	/// <summary>
	/// Scans every zone for the ID. Each match moves the group to that zone's m_ZoneStart and
	/// schedules its own CurrentZone change, so with duplicate IDs the last match wins, and an
	/// unknown ID changes nothing.
	/// </summary>
	void SetLevelStart(int zoneID)
	{
		foreach(Zone zone in _zoneManager.m_Zones)
		{
			if(zone.m_ZoneID == zoneID)
			{
				transform.position = zone.m_ZoneStart.transform.position;
				StartCoroutine(SetCurrentZone(0.5f,zone));
			}
		}
	}

	/// <summary>
	/// Places the level-end marker on the matching zone's m_ZoneStart point. With no match, the
	/// marker stays where the scene put it.
	/// </summary>
	void SetLevelEnd(int zoneID)
	{
		foreach(Zone zone in _zoneManager.m_Zones)
		{
			if(zone.m_ZoneID == zoneID)
			{
				_levelEnd.position = zone.m_ZoneStart.transform.position;
			}
		}
	}

	//------------------------------------------------------------------
	void OnDisable()
	{
		// Blanks six PlayerPrefs keys whenever this component is disabled, which also happens when
		// it is destroyed. Player_Abhishek reads the NanduNotorious key name through SaveManager
		// for its upgrade.
		PlayerPrefs.SetString("CharlieChampion", string.Empty);
		PlayerPrefs.SetString("RowdyRohan", string.Empty);
		PlayerPrefs.SetString("TerrificTammy", string.Empty);
		PlayerPrefs.SetString("JaggernautJag", string.Empty);
		PlayerPrefs.SetString("MarvellousMohini", string.Empty);
		PlayerPrefs.SetString("NanduNotorious", string.Empty);
	}

	//------------------------------------------------------------------
	void Update () 
	{
		
	}

	//------------------------------------------------------------------
	public void ChangeActivePlayer(PlayerID id)
	{
		// Each case activates one character object and deactivates the other five before updating
		// m_ActivePlayer. Every case touches all six fields, so all must be assigned. An ID
		// without a case leaves everything unchanged.
		switch(id)
		{
		case PlayerID.SELLERO:
			m_PlayerSELLERO.SetActive(true);
			m_PlayerBoman.SetActive(false);
			m_PlayerVivan.SetActive(false);
			m_PlayerSonu.SetActive(false);
			m_PlayerAbhishek.SetActive(false);
			m_PlayerDeepika.SetActive(false);
			m_ActivePlayer = m_PlayerSELLERO;
			break;
		case PlayerID.BOMAN:
			m_PlayerSELLERO.SetActive(false);
			m_PlayerBoman.SetActive(true);
			m_PlayerVivan.SetActive(false);
			m_PlayerSonu.SetActive(false);
			m_PlayerAbhishek.SetActive(false);
			m_PlayerDeepika.SetActive(false);
			m_ActivePlayer = m_PlayerBoman;
			break;
		case PlayerID.VIVAN:
			m_PlayerSELLERO.SetActive(false);
			m_PlayerBoman.SetActive(false);
			m_PlayerVivan.SetActive(true);
			m_PlayerSonu.SetActive(false);
			m_PlayerAbhishek.SetActive(false);
			m_PlayerDeepika.SetActive(false);
			m_ActivePlayer = m_PlayerVivan;
			break;
		case PlayerID.SONU:
			m_PlayerSELLERO.SetActive(false);
			m_PlayerBoman.SetActive(false);
			m_PlayerVivan.SetActive(false);
			m_PlayerSonu.SetActive(true);
			m_PlayerAbhishek.SetActive(false);
			m_PlayerDeepika.SetActive(false);
			m_ActivePlayer = m_PlayerSonu;
			break;
		case PlayerID.ABHISHEK:
			m_PlayerSELLERO.SetActive(false);
			m_PlayerBoman.SetActive(false);
			m_PlayerVivan.SetActive(false);
			m_PlayerSonu.SetActive(false);
			m_PlayerAbhishek.SetActive(true);
			m_PlayerDeepika.SetActive(false);
			m_ActivePlayer = m_PlayerAbhishek;
			break;
		case PlayerID.DEEPIKA:
			m_PlayerSELLERO.SetActive(false);
			m_PlayerBoman.SetActive(false);
			m_PlayerVivan.SetActive(false);
			m_PlayerSonu.SetActive(false);
			m_PlayerAbhishek.SetActive(false);
			m_PlayerDeepika.SetActive(true);
			m_ActivePlayer = m_PlayerDeepika;
			break;
		}
	}

	//------------------------------------------------------------------
	public void PlaySFX(PlayerSFXIDs id)
	{
		// Each ID passes this group's transform and its clip to
		// GlobalHelper.PlayAudioClipIfNotPlaying; a value outside the four cases plays nothing.
		switch(id)
		{
		case PlayerSFXIDs.GetHit:
			GlobalHelper.PlayAudioClipIfNotPlaying(transform, m_playerSFX.m_GetHitAudio);
			break;
		case PlayerSFXIDs.Laser:
			GlobalHelper.PlayAudioClipIfNotPlaying(transform, m_playerSFX.m_Laser);
			break;
		case PlayerSFXIDs.AttackSwipe:
			GlobalHelper.PlayAudioClipIfNotPlaying(transform, m_playerSFX.m_AttackSwipe);
			break;
		case PlayerSFXIDs.GlassBreak:
			GlobalHelper.PlayAudioClipIfNotPlaying(transform, m_playerSFX.m_GlassBreak);
			break;
		}
	}

	public Transform GetHackDevice()
	{
		return m_HackingDevice;
	}

	public Transform GetBomb()
	{
		return m_Bomb;
	}

	public PlayerID GetCurrentPlayerID()
	{
		// The ID comes from the active object's Player component, so it reflects the last
		// ChangeActivePlayer call, or SELLERO after Start.
		return m_ActivePlayer.GetComponent<Player>().m_thisPlayerID;
	}

	public Player GetCurrentPlayerScript()
	{
		return m_ActivePlayer.GetComponent<Player>();
	}

	//------------------------------------------------------------------
	public void Revive(float waitTime)
	{
		// Both coroutines run on this group, so disabling it stops them. The health reset is
		// scheduled 0.5 seconds after waitTime; for example, Revive(2) passes 2 to ChangeChar and
		// resets health and HUD at 2.5.
		GetCurrentPlayerScript().ResetPlayers();
		StartCoroutine(GetCurrentPlayerScript().ChangeChar(waitTime, -1));
		StartCoroutine_Auto(Revive_Reset(waitTime+0.5f));
	}

	/// <summary>
	/// When the delay ends, an object tagged HUD carrying HUD3D must exist. Health is reset before
	/// the HUD bars are refreshed.
	/// </summary>
	IEnumerator Revive_Reset(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		HUD3D hud = GameObject.FindGameObjectWithTag("HUD").GetComponent<HUD3D>();
		ResetAllPlayersHealth();
		hud.RestAllPlayersHealthBar();
		hud.ReleaseEverything();
	}

	/// <summary>
	/// Resets all six characters, not just the active one, so inactive characters are reset as
	/// well.
	/// </summary>
	private void ResetAllPlayersHealth()
	{
		m_PlayerSELLERO.GetComponent<GS.Player>().ResetHealth();
		m_PlayerBoman.GetComponent<GS.Player>().ResetHealth();
		m_PlayerVivan.GetComponent<GS.Player>().ResetHealth();
		m_PlayerSonu.GetComponent<GS.Player>().ResetHealth();
		m_PlayerAbhishek.GetComponent<GS.Player>().ResetHealth();
		m_PlayerDeepika.GetComponent<GS.Player>().ResetHealth();
	}
}

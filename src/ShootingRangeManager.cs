/*
 * Runs the shooting range mini game. Setting StartMiniGame puts the active player into idle and
 * takes away user control; from then on each click casts a ray from the mouse and damages any
 * Enemy-tagged collider it hits. Spawners register themselves and take turns through
 * CurrentSpawnerIndex, while cover points remove dead enemies from m_Enemies. The game ends when
 * every spawner has spawned its count and the list is empty, which stores the level's tutorial
 * marker, restores the following camera and user control, and reports game over.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootingRangeManager : MonoBehaviour
{
	public GameObject m_TriggerToActivateGame;
	public List<EnemyAI> m_Enemies = new List<EnemyAI>();
	public int m_Damage = 50;
	public string m_TutorialMessage;
	
	public Texture m_CrosshairTex;
	
	private bool _startMiniGame = false;
	
	private CameraManager _cameraManager;
	private HUD3D _hud;
	private GS.Player _currentPlayer;
	private List<MiniGameAISpawner> _spawners = new List<MiniGameAISpawner>();
	private int _currentSpawnerIndex = 0;
	private bool _onlyOnce = false;
	private float _guiAlphaVal = 1.0f;
	private bool _showCrossHair = false;
	
	public List<MiniGameAISpawner> Spawners
	{
		get
		{
			return _spawners;
		}
	}
	
	public int CurrentSpawnerIndex
	{
		get
		{
			return _currentSpawnerIndex;
		}
		
		set
		{
			_currentSpawnerIndex = value;
			
			// Wraps past the end to the first spawner: with 3 spawners, setting 3 gives 0.
			if(_currentSpawnerIndex > _spawners.Count - 1)
			{
				_currentSpawnerIndex = 0;
			}
		}
	}
	
	public bool StartMiniGame
	{
		get
		{
			return _startMiniGame;
		}
		
		set
		{
			_startMiniGame = value;
			if(value)
			{
				_currentPlayer = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_ActivePlayer.GetComponent<GS.Player>();
				_currentPlayer.GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Idle);
				_hud.DisableOrEnableUserControl(false);
			}
		}
	}
	
	void Start ()
	{
		_cameraManager = Camera.main.GetComponent<CameraManager>();
		_hud = FindObjectOfType(typeof(HUD3D)) as HUD3D;
		
		if(m_TriggerToActivateGame == null)
		{
			m_TriggerToActivateGame = GameObject.Find("FirstPersonCamTrigger");
		}
	}
	
	void Update ()
	{
		if(HUD3D._isGamePaused)
		{
			return;
		}
		
		if(!StartMiniGame)
		{
			return;
		}
		
		if(!_onlyOnce)
		{
			// When the level's save marker is already set, the tutorial message is skipped and
			// this frame does nothing else.
			if(Application.loadedLevelName == "Bank01" && SingleTon<SaveManager>.Instance.GetString("Bank1Tutorial") == "XmYfGh")
			{
				_onlyOnce = true;
				return;
			}
			else if(Application.loadedLevelName == "Bank02" && SingleTon<SaveManager>.Instance.GetString("Bank2Tutorial") == "HmGtYs")
			{
				_onlyOnce = true;
				return;
			}
			
			SingleTon<NonInteractiveTutorial>.Instance.ShowMessage(m_TutorialMessage);
			_onlyOnce = true;		
		}
		
		CheckInput();
		
		if(IsGameEndSuccessful())
		{
			if(Application.loadedLevelName == "Bank01")
			{
				// Each level writes its own save key, so finishing one keeps the other's marker.
				SingleTon<SaveManager>.Instance.SetString("Bank1Tutorial", "XmYfGh");
			}
			else if(Application.loadedLevelName == "Bank02")
			{
				SingleTon<SaveManager>.Instance.SetString("Bank2Tutorial", "HmGtYs");
			}
			
			_cameraManager.SetCamState(CameraManager.CameraState.eCS_FOLLOWING);
			_hud.DisableOrEnableUserControl(true);
			m_TriggerToActivateGame.SetActive(false);
			
			if(MultiplayerGameManager.Instance != null)
			{
					_hud.GetComponent<HUD3D>().GameOver(1);
					MultiplayerGameManager.Instance.SendGameEnd(1.0f, true);
			}
			else
				_hud.GetComponent<HUD3D>().GameOver(0);
			
			_showCrossHair = false;
		}
	}
	
	void CheckInput ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(!IsGameEndSuccessful())
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
				// The crosshair is shown on each click, hit or miss.
				_showCrossHair = true;
				
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit, Mathf.Infinity))
				{
					if(hit.collider.tag.Contains("Enemy"))
					{
						hit.collider.GetComponent<EnemyAI>().DoDamage(m_Damage);
					}
				}
			}
		}
	}
	
	void OnGUI ()
	{
		if(HUD3D._isGamePaused || HUD3D._isGameOver)
		{
			return;
		}
		
		if(_showCrossHair)
		{
			// GUI rects count y from the top and mouse positions from the bottom, hence
			// Screen.height minus y; a 64-pixel texture with the mouse at (400, 100) on a
			// 600-pixel screen is drawn at (368, 468).
			Rect rect = new Rect(Input.mousePosition.x - (m_CrosshairTex.width / 2), Screen.height - Input.mousePosition.y - (m_CrosshairTex.height / 2), 
									m_CrosshairTex.width, m_CrosshairTex.height);
			
			GUI.DrawTexture(rect, m_CrosshairTex);
			
			// The crosshair fades out over about 0.9 s after a click, then resets to full alpha
			// for the next shot; OnGUI runs for several events a frame, so only the repaint fades it.
			if(Event.current.type == EventType.Repaint)
				_guiAlphaVal -= Time.deltaTime;
			Color color = GUI.color;
			color.a = _guiAlphaVal;
			GUI.color = color;
			
			if(GUI.color.a < 0.1f)
			{
				_guiAlphaVal = 1.0f;
				_showCrossHair = false;
			}
		}
	}
	
	public void RegisterSpawner(MiniGameAISpawner spawner)
	{
		if(!_spawners.Contains(spawner))
		{
			_spawners.Add(spawner);
		}
	}
	
	bool IsGameEndSuccessful ()
	{
		
		// m_Enemies only shrinks when cover points remove dead enemies or on reset.
		if(AllSpawnCompleted() && m_Enemies.Count == 0)
		{			
			return true;
		}
		
		return false;
	}
	
	bool AllSpawnCompleted ()
	{
		int count = 0;
		foreach(MiniGameAISpawner spawner in _spawners)
		{
			if(spawner.IsSpawnedEveryOne())
			{
				count ++;
			}
		}		
		
		// With no registered spawners the count is zero and this returns true.
		if(count == _spawners.Count)
		{			
			return true;
		}
		
		return false;
	}
	
	public void ResetMiniGame()
	{
		// Setting false only stores the flag; the player state and control changes happen only
		// when it is set to true.
		StartMiniGame = false;
		foreach(EnemyAI ai in m_Enemies)
		{
			Destroy(ai.gameObject);
		}
		
		m_Enemies.Clear();
		
		foreach(MiniGameAISpawner spawner in _spawners)
		{
			spawner.ResetSpawner();
		}
		
		// Re-enables the trigger and its collider so the game can be started again.
		if(!m_TriggerToActivateGame.activeSelf) m_TriggerToActivateGame.SetActive(true);
		m_TriggerToActivateGame.GetComponent<BoxCollider>().enabled = true;
			
		_cameraManager.SetCamState(CameraManager.CameraState.eCS_FOLLOWING);
		_hud.DisableOrEnableUserControl(true);
		// Clearing _onlyOnce lets the tutorial check run again next time.
		_onlyOnce = false;
	}
}

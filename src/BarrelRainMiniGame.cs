/*
 * Runs a barrel-rain event. When a player's CharacterController enters this object's trigger, the
 * camera is forced into combat mode with a raised offset and spawning begins. Every m_Delay
 * seconds of unpaused time one falling barrel is dropped near the active player, until m_Count
 * barrels exist. About three seconds later combat mode is released and the trigger is disabled so
 * the event can't restart. ResetBarrelRain destroys the spawned barrels and re-arms everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GS;
public class BarrelRainMiniGame : MonoBehaviour {

    public float m_FallingOffset = 2f;
    public GameObject m_BarrelPrefab;
    public int m_Count;
    public float m_Delay;
    public float m_BarrelLifeTime;
    float _timer;
    int _counter;
    PlayerGroup _playerGroup;
    CameraManager _camManager;
    BoxCollider _barrelRainTrigger;
    List<GameObject> _activeBarrels = new List<GameObject>();

    public bool StartBarrelRain { get; set; }

    void Start()
    {
        _playerGroup = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>();
        _camManager = Camera.main.GetComponent<CameraManager>();
        _barrelRainTrigger = GetComponent<BoxCollider>();
    }

    void Update()
    {
        if (HUD3D._isGamePaused) return;
        if (!StartBarrelRain) return;

        // _timer was zeroed by the last spawn, so release comes three seconds after the final
        // barrel; with m_Count 0 it comes three seconds after the trigger.
        if (_counter == m_Count)
        {
            _timer += Time.deltaTime;
            if (_timer > 3f)
            {
                Camera.main.GetComponent<CameraManager>().SetCombatModeForcefully = false;
                _barrelRainTrigger.enabled = false;
            }
            return;
        }

        _timer += Time.deltaTime;
        // Example: with m_Delay 0.5, a barrel spawns on the first frame past 0.5 s, then the timer
        // restarts, so spawns are at least 0.5 s apart.
        if (_timer > m_Delay)
        {
            StartCoroutine("SpawnObstacle");
            _timer = 0f;
        }    
    }

    IEnumerator SpawnObstacle()
    {
        // The height comes from the camera's y and the top edge of its perspective bounds; x is
        // spread uniformly within plus or minus m_FallingOffset of the player, and z is fixed at
        // 1.
        CamBounds.Bounds bounds = CamBounds.GetPrespectiveCamBounds(Camera.main, 1f);
        Vector3 playerPos = _playerGroup.m_ActivePlayer.transform.position;
        float offsetPosX = playerPos.x + Random.Range(-m_FallingOffset, m_FallingOffset);
        Vector3 spawnPoint = new Vector3(offsetPosX, Camera.main.transform.position.y - bounds.m_TopEnd * 2, 1f);
        GameObject go = Instantiate(m_BarrelPrefab, spawnPoint, m_BarrelPrefab.transform.rotation) as GameObject;
        // Set before the barrel's own Start runs, so that Start reads the falling type and this
        // lifetime.
        go.GetComponent<Barrel>().m_TypeOfBarrel = Barrel.BarrelType.eBT_FALLING;
        go.GetComponent<Barrel>().m_LifeTime = m_BarrelLifeTime;
        // The Rigidbody is added here so gravity brings the barrel down.
        go.AddComponent<Rigidbody>();
        _activeBarrels.Add(go);
        _counter++;
        yield return null;
    }
    /// <summary>
    /// Stops spawning, releases the camera, destroys tracked barrels and zeroes the timer and
    /// counter, so the next trigger entry starts a full new rain.
    /// </summary>
    public void ResetBarrelRain()
    {
        StartBarrelRain = false;
        Camera.main.GetComponent<CameraManager>().SetCombatModeForcefully = false;
        foreach (GameObject go in _activeBarrels)
        {
            Destroy(go);
        }
        _activeBarrels.Clear();
        if (!_barrelRainTrigger.enabled)
            _barrelRainTrigger.enabled = true;
        _timer = 0f;
        _counter = 0;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Contains("Player") && other is CharacterController)
        {
            // Raised and pulled-back offset, unlike the zero offset CombatZoneTrigger sets.
            _camManager.m_CombatCamOffset = new Vector3(0, 2f, 5f);
            _camManager.SetCombatModeForcefully = true;
            StartBarrelRain = true;
        }
    }
}

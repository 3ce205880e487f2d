/*
 * Starts a spawner-driven fight when a player's CharacterController enters the trigger. It forces
 * the camera into combat mode with zero offset and tells the required EnemySpawner to spawn. Each
 * frame it checks whether all waves are cleared; if so it releases combat mode and deactivates its
 * own object.
 */
using UnityEngine;
[RequireComponent(typeof(EnemySpawner))]
public class CombatZoneTrigger : MonoBehaviour
{
    EnemySpawner _spawner;

    void Start()
    {
        _spawner = GetComponent<EnemySpawner>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Contains("Player") && other is CharacterController)
        {
            // Ignored while another event already forces combat mode.
            if (Camera.main.GetComponent<CameraManager>().SetCombatModeForcefully)
                return;

            if (_spawner.IsAllWavesCleared())
                Debug.LogError("There is a CombatZoneTrigger placed in the scene without any enemies mentioned in the Spawner attached....", this);
            Camera.main.GetComponent<CameraManager>().m_CombatCamOffset = new Vector3(0f, 0f, 0f);
            Camera.main.GetComponent<CameraManager>().SetCombatModeForcefully = true;

            _spawner.m_ForceSpawnAIs = true;
        }
    }

    void Update()
    {
        if (_spawner.IsAllWavesCleared())
        {
            Camera.main.GetComponent<CameraManager>().SetCombatModeForcefully = false;
            gameObject.SetActive(false);
        }
    }
}

/*
 * After its start delay, spawns up to m_Count barrels, one every m_TimeDelayInSpawn seconds while
 * the game is not paused; a delay of 1.5 with a count of 3 spawns near 1.5, 3 and 4.5 seconds.
 * Each barrel appears near the right edge of the main camera's view and is pushed along X with
 * spin. ResetObstacle stops spawning and clears the count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RollingBarrel : AbstractObstacle
{
    public GameObject m_PrefabToRoll;
    public int m_Count;
    public float m_TimeDelayInSpawn;
    public float m_Spped;
    public float m_LifeTime;

    private float _timer;
    private bool _startGame;
    private int _counter;
    void OnCollisionEnter(Collision other)
    {
        // Only direct hits on this object through a player's CharacterController do damage here.
        if (other.gameObject.tag.Contains("Player") && other.collider is CharacterController)
        {
            DoDamage(other.collider.GetComponent<GS.Player>());
        }
    }

    public override IEnumerator Activate()
    {
        yield return new WaitForSeconds(m_StartDelay);
        _startGame = true;
    }

    void Update()
    {
        if (HUD3D._isGamePaused)
            return;
        if (!_startGame)
            return;
        // Stops once m_Count barrels have been spawned; a reset clears this count.
        if (_counter >= m_Count)
            return;
        _timer += Time.deltaTime;
        if (_timer >= m_TimeDelayInSpawn)
        {
            StartCoroutine(SpawnObstacle(0));
            _timer = 0;
        }
    }

    IEnumerator SpawnObstacle(float delyTime)
    {
        yield return new WaitForSeconds(delyTime);
        CamBounds.Bounds bounds = CamBounds.GetPrespectiveCamBounds(Camera.main, 1.0f);
        // The spawn point sits at camera height and depth 1, 20 units left of the right view edge
        // measured from the camera's x.
        Vector3 rightPoint = new Vector3(Camera.main.transform.position.x + bounds.m_RightEnd - 20, Camera.main.transform.position.y, 1.0f);
        GameObject go = Instantiate(m_PrefabToRoll, rightPoint, m_PrefabToRoll.transform.rotation) as GameObject;
        go.GetComponent<Barrel>().m_TypeOfBarrel = Barrel.BarrelType.eBT_ROLLING;
        go.GetComponent<Barrel>().m_LifeTime = m_LifeTime;
        go.AddComponent<Rigidbody>();
        // Freezing Z keeps the barrel on the play plane; a force of 100 times m_Spped pushes
        // toward +X for positive values and toward -X for negative ones.
        go.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
        go.GetComponent<Rigidbody>().AddForce(100 * m_Spped, 0, 0);
        go.GetComponent<Rigidbody>().AddTorque(new Vector3(5, 0, 0));
        // The counter rises only when the spawn coroutine actually runs, so StopAllCoroutines in
        // ResetObstacle drops pending spawns without counting them.
        _counter++;
    }

    public override void ResetObstacle()
    {
        StopAllCoroutines();
        _startGame = false;
        _counter = 0;
        m_IsActivated = false;
    }
}

/*
 * A trigger zone: while a player's CharacterController stays inside, each listed obstacle not yet
 * activated gets its own delay and starts its Activate coroutine; on exit, activated obstacles not
 * marked once-only start DeActivate.
 */
using UnityEngine;
using System.Collections.Generic;


public class ObstacleActivator : MonoBehaviour
{
    [System.Serializable]
    public class Obstacle
    {
        public AbstractObstacle m_Obstacle;
        public float m_Delay;
    }

    public List<Obstacle> m_Obstacles = new List<Obstacle>();

    void OnTriggerStay(Collider other)
    {
        if (other.tag.Contains("Player") && other is CharacterController)
        {
            foreach (Obstacle ob in m_Obstacles)
            {
                if (!ob.m_Obstacle.m_IsActivated)
                {
                    // The delay is copied first because Activate reads m_StartDelay when it
                    // begins.
                    ob.m_Obstacle.m_StartDelay = ob.m_Delay;
                    ob.m_Obstacle.StartCoroutine("Activate");
                    // OnTriggerStay fires on every physics step, so this flag keeps Activate from
                    // starting again.
                    ob.m_Obstacle.m_IsActivated = true;
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag.Contains("Player") && other is CharacterController)
        {
            foreach (Obstacle ob in m_Obstacles)
            {
                if (ob.m_Obstacle.m_IsActivated && !ob.m_Obstacle.m_ActivateOnlyOnce)
                {
                    ob.m_Obstacle.StartCoroutine("DeActivate");
                    ob.m_Obstacle.m_IsActivated = false;
                }
            }
        }
    }
}

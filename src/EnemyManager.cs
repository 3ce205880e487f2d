/*
 * Keeps the scene-wide registry of enemies: each EnemyAI registers itself in Start and is removed
 * when its death animation event fires. It also holds a list of enemies in the attack state, which
 * this class only reads and prunes. It answers queries over both lists: the nearest attacking
 * enemy to a point, whether any enemy is in combat or chase, and whether any enemy is on screen
 * near a living player.
 */
using System.Collections.Generic;
using UnityEngine;
using GS;

public class EnemyManager : SingleTon<EnemyManager>
{
    public List<EnemyAI> m_TotalAIs = new List<EnemyAI>();
    public List<EnemyAI> m_EnemiesInAttackState = new List<EnemyAI>();
    public bool m_PlayerAlreadyWarned = false;

    public EnemyAI GetClosestEnemyToPos(Vector3 pos)
    {
        EnemyAI closestEnemy = null;

        if (m_EnemiesInAttackState.Count == 0)
        {
            return null;
        }

        if (m_EnemiesInAttackState.Count == 1)
        {
            return m_EnemiesInAttackState[0];
        }

        // Walks adjacent pairs, takes the nearer of each pair and compares it with the best so
        // far; the overall nearest wins both of its pairs, and ties favour the earlier entry.
        // Example: distances 5, 2, 7 pick index 1 at i = 0, and the pair 2, 7 keeps it.
        for (int i = 0; i < m_EnemiesInAttackState.Count - 1; i++)
        {
            if (Vector3.Distance(m_EnemiesInAttackState[i].transform.position, pos) <=
                Vector3.Distance(m_EnemiesInAttackState[i + 1].transform.position, pos))
            {
                if(closestEnemy == null)
                {
                    closestEnemy = m_EnemiesInAttackState[i];
                }
                else
                {
                    closestEnemy = Vector3.Distance(closestEnemy.transform.position, pos) <=
                                Vector3.Distance(m_EnemiesInAttackState[i].transform.position, pos) ?
                                closestEnemy : m_EnemiesInAttackState[i];
                }
            }
            else
            {
                if (closestEnemy == null)
                {
                    closestEnemy = m_EnemiesInAttackState[i+1];
                }
                else
                {
                    closestEnemy = Vector3.Distance(closestEnemy.transform.position, pos) <=
                                Vector3.Distance(m_EnemiesInAttackState[i + 1].transform.position, pos) ?
                                closestEnemy : m_EnemiesInAttackState[i + 1];
                }
            }
        }

        return closestEnemy;
    }

    public void RegisterEnemy(EnemyAI ai)
    {
        // Duplicates are ignored, so registering twice leaves one entry.
        if (!m_TotalAIs.Contains(ai))
        {
            m_TotalAIs.Add(ai);
        }
    }
    public void UnRegisterEnemy(EnemyAI ai)
    {
        // Removing the enemy from both lists means a dead enemy can no longer be returned as
        // closest.
        if (m_TotalAIs.Contains(ai))
        {
            m_TotalAIs.Remove(ai);
        }

        if (m_EnemiesInAttackState.Contains(ai))
        {
            m_EnemiesInAttackState.Remove(ai);
        }
    }

    public bool IsAnyAIIsInCombat()
    {
        foreach (EnemyAI ai in m_TotalAIs)
        {
            // Chasing counts as being in combat here.
            if(ai.CurrentState == Enemy.EnemyStates.eS_Combat || ai.CurrentState == Enemy.EnemyStates.eS_Chase)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsAnyAIInCombatArea()
    {
        foreach (EnemyAI ai in m_TotalAIs)
        {
            // Destroyed enemies compare equal to null in Unity and are skipped.
            if(ai != null)
            {
                // A vertical offset under 2 units, up or down, keeps enemies on another floor from
                // counting; assumes each enemy's m_Player is set.
                Vector3 dir = ai.transform.position - ai.m_Player.transform.position;
                if (ai.IsInCameraView() && Mathf.Abs(dir.y) < 2.0f && ai.m_Player.GetComponent<GS.Player>().GetHealth() > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }
}

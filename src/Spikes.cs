/*
 * Flips spikes between open and closed, first after 2 seconds and then every m_TimeDelay seconds.
 * Open sets the local rotation to zero and enables the BoxCollider damage trigger; closed turns 40
 * degrees about Y and disables it.
 */
using UnityEngine;

public class Spikes : MonoBehaviour
{
    public enum Status
    {
        eS_OPEN,
        eS_CLOSED,
    }
    public float m_TimeDelay;
    private BoxCollider _damageTrigger;
    /// <summary>
    /// Starts as eS_OPEN, the first enum value, so the first call closes the spikes.
    /// </summary>
    private Status _status;
    void Start()
    {
        _damageTrigger = GetComponent<BoxCollider>();
        InvokeRepeating("ShowSpikes", 2, m_TimeDelay);
    }

    void ShowSpikes()
    {
        if (_status == Status.eS_OPEN)
        {
            transform.localRotation = Quaternion.Euler(new Vector3(0, 40, 0));
            _damageTrigger.enabled = false;
            _status = Status.eS_CLOSED;
        }
        else if (_status == Status.eS_CLOSED)
        {
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            _damageTrigger.enabled = true;
            _status = Status.eS_OPEN;
        }
    }
}

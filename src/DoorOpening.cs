// attach to door gameobject so that the door can be opened
// pull or push doors can be created

using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class DoorOpening : MonoBehaviour
{
    #region Enumerations
    /// <summary>
    /// Pull and push set the sign of the swing angle in Unlock: pull gives a multiplier of 1, push
    /// gives -1.
    /// </summary>
    public enum DoorOpenType
    {
        eDOT_PULL,
        eDOT_PUSH,
    }

    public enum DoorType
    {
        // door with one door in the frame
        eDT_SINGLEDOOR,
        // door with two doors in the frame
        eDT_DOUBLEDOOR,

        /// <summary>
        /// Slides its two panels in opposite directions along world Z instead of rotating them.
        /// </summary>
        eDT_SLIDINGDOUBLEDOOR,
    }

    /// <summary>
    /// Status becomes OPENING when a swing animation starts and OPEN when it ends; this class never
    /// sets LOCKED.
    /// </summary>
    public enum DoorStatus
    {
        eDS_OPEN,
        eDS_LOCKED,
        eDS_CANOPEN,
        eDS_OPENING
    }

    #endregion

    #region Member Variables
    public DoorType m_DoorType = DoorType.eDT_DOUBLEDOOR;
    public DoorStatus m_DoorStatus = DoorStatus.eDS_CANOPEN;
    public DoorOpenType m_DoorOpenType;

    /// <summary>
    /// Awake fills this list from children named Door_A and Door_B when it is short, then logs an
    /// error if it holds more than two entries.
    /// </summary>
    [Tooltip("Size should not exceed 2.")]
    public List<Transform> m_Doors = new List<Transform>();
    #endregion

    #region Member Functions

    void Awake()
    {
        // Uses the first BoxCollider on this object or its children, which is disabled once a door
        // finishes opening.
        _collider = GetComponentInChildren<BoxCollider>();

        switch(m_DoorType)
        {
            case DoorType.eDT_DOUBLEDOOR:
            case DoorType.eDT_SLIDINGDOUBLEDOOR:
                // A list with zero or one entry is topped up, and Contains stops Door_A or Door_B
                // from being added twice, so a list already holding Door_A ends with two entries.
                if (m_Doors.Count == 0 || m_Doors.Count == 1)
                {
                    GameObject doorA = GlobalHelper.FindChildGameObject(transform, "Door_A");
                    GameObject doorB = GlobalHelper.FindChildGameObject(transform, "Door_B");

                    if (!m_Doors.Contains(doorA.transform))
                        m_Doors.Add(doorA.transform);

                    if (!m_Doors.Contains(doorB.transform))
                        m_Doors.Add(doorB.transform);
                }
                break;

            case DoorType.eDT_SINGLEDOOR:
                // Only an empty list is filled, so a door assigned in the Inspector is kept.
                if ((m_Doors.Count == 0))
                {
                    GameObject doorA = GlobalHelper.FindChildGameObject(transform, "Door_A");
                    m_Doors.Add(doorA.transform);
                }
                break;
        }

        if (m_Doors.Count > 2)
            Debug.LogError("Cannot have more than 2 doors...please fix the issue", this);
    }

    void Update()
    {
        // While paused the status switch is skipped, and its CANOPEN case does nothing.
        if (HUD3D._isGamePaused)
            return;

        switch (m_DoorStatus)
        {
            case DoorStatus.eDS_CANOPEN:
                {
                    break;
                }
        }
    }

    void Unlock()
    {
        // Example: pulling a double door turns door 0 by -80 and door 1 by +80 degrees, and
        // pushing it turns them by +80 and -80.
        int multiplierVal = m_DoorOpenType == DoorOpenType.eDOT_PULL ? 1 : -1;

        SingleTon<AudioManager>.Instance.Play(LevelDynamicsAudioContainer.Instance.m_DoorLockPicked, transform);

        switch (m_DoorType)
        {
            case DoorType.eDT_DOUBLEDOOR:
                // Indexes 0 and 1 rely on Awake having left at least two entries.
                StartCoroutine(AnimateDoor(m_Doors[0], -80 * multiplierVal, 0.5f));
                StartCoroutine(AnimateDoor(m_Doors[1], 80 * multiplierVal, 0.5f));
                break;
            case DoorType.eDT_SINGLEDOOR:
                StartCoroutine(AnimateDoor(m_Doors[0], -80 * multiplierVal, 0.5f));
                break;
            case DoorType.eDT_SLIDINGDOUBLEDOOR:
                // Panels move 3 units each over half a second, and the open type has no effect on
                // them.
                StartCoroutine(AnimateShutterDoor(m_Doors[0], new Vector3(0, 0, 3), 0.5f));
                StartCoroutine(AnimateShutterDoor(m_Doors[1], new Vector3(0, 0, -3), 0.5f));
                break;
        }
    }

    IEnumerator AnimateDoor(Transform door, float val, float time)
    {
        m_DoorStatus = DoorStatus.eDS_OPENING;
        // The target is the door's world rotation at the start plus val degrees about Z.
        Quaternion toRotation = Quaternion.Euler(door.rotation.eulerAngles + new Vector3(0, 0, val));
        float t = 0f;

        SingleTon<AudioManager>.Instance.Play(LevelDynamicsAudioContainer.Instance.m_OpenDoor, transform);
        while (t < time)
        {
            t += Time.deltaTime;
            // Lerping from the current rotation with a growing fraction makes the swing ease out;
            // at 0.25 s of 0.5 s the fraction is 0.5.
            door.rotation = Quaternion.Lerp(door.rotation, toRotation, t / time);
            yield return null;
        }

        m_DoorStatus = DoorStatus.eDS_OPEN;
        // Snaps to the exact target, since the loop may end before reaching it.
        door.rotation = toRotation;

        // This runs at the end of each door's animation, so with two doors it runs twice.
        DisableColliderAndLocks();
    }


    /// <summary>
    /// Unlike AnimateDoor, this leaves m_DoorStatus unchanged.
    /// </summary>
    IEnumerator AnimateShutterDoor(Transform door, Vector3 moveVal, float time)
    {
        Vector3 startPos = door.position;
        Vector3 toPos = door.position + moveVal;

        float t = 0f;
        // The rate turns seconds into 0 to 1 progress: with time 0.5 the rate is 2, so t reaches 1
        // after half a second.
        float rate = 1f / time;

        while (t < 1f)
        {
            t += Time.deltaTime * rate;
            // Lerping from the fixed start position makes the motion linear.
            door.position = Vector3.Lerp(startPos, toPos, t);
            yield return null;
        }

        // Sets the end position exactly, since t can pass 1 on the last frame.
        door.position = toPos;
        DisableColliderAndLocks();
    }

    private void DisableColliderAndLocks()
    {
        _collider.enabled = false;
    }

    #endregion

    private BoxCollider _collider;
}

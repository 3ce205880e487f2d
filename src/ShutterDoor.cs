/*
 * Slides one or two doors along world Y (vertical) or world Z (horizontal) by m_Distance from the
 * base positions recorded in Start. Activate, after its delay, plays the open sound and moves each
 * door to its base plus offset over m_TimeToOpen; DeActivate plays the close sound and moves the
 * doors back to base over m_TimeToClose. Each call stops any running door animation first, so an
 * open and a close never run together. A single shutter uses m_Doors[0] and a double one also uses
 * m_Doors[1], so the list needs that many entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShutterDoor : AbstractObstacle
{
    [System.Serializable]
    public class Door
    {
        public Transform m_Door;
        [HideInInspector]
        public Vector3 m_BasePos;
    }

    public enum OpenType
    {
        eOT_LEFT,
        eOT_RIGHT,
        eOT_TOP,
        eOT_BOT,
    }

    public enum ShutterType
    {
        eST_SINGLE,
        eST_DOUBLE,
    }

    public enum Axis
    {
        eA_VERTICAL,
        eA_HORIZONTAL,
    }

    public ShutterType m_TypeOfShutter;
    public Axis m_MoveAxis;
    public float m_TimeToOpen;
    public float m_TimeToClose;
    public float m_Distance;
    [Header("Applicable Only for Single Shutter.")]
    public OpenType m_OpenSide;
    public List<Door> m_Doors = new List<Door>();
    private LevelDynamicsAudioContainer _audioFiles;
    void Start()
    {
        foreach (Door door in m_Doors)
        {
            door.m_BasePos = door.m_Door.position;
        }
        _audioFiles = LevelDynamicsAudioContainer.Instance;
    }

    public override IEnumerator Activate()
    {
        yield return new WaitForSeconds(m_StartDelay);
        // Left or top opens toward a positive offset, right or bottom toward a negative one; with
        // distance 3, vertical and top, the door rises 3 units.
        int openTypeMultiplier = (m_OpenSide == OpenType.eOT_LEFT || m_OpenSide == OpenType.eOT_TOP) ? 1 : -1;
        // Stopping the running animation first lets an open interrupt a close from wherever the
        // door currently is.
        StopAllCoroutines();
        SingleTon<AudioManager>.Instance.Play(_audioFiles.m_OpenShutterDoor, transform);
        OpenOrCloseDoors(openTypeMultiplier, m_TimeToOpen, false);

    }

    public override IEnumerator DeActivate()
    {
        // The sign is reversed here, but a closing move ignores the offset and returns each door
        // to its base.
        int openTypeMultiplier = (m_OpenSide == OpenType.eOT_LEFT || m_OpenSide == OpenType.eOT_TOP) ? -1 : 1;
        StopAllCoroutines();
        OpenOrCloseDoors(openTypeMultiplier, m_TimeToClose, true);
        SingleTon<AudioManager>.Instance.Play(_audioFiles.m_CloseShutterDoor, transform);
        yield return null;
    }

    void OpenOrCloseDoors(int openTypeMultiplier, float time, bool closeDoor)
    {
        switch (m_MoveAxis)
        {
            case Axis.eA_HORIZONTAL:
                {
                    switch (m_TypeOfShutter)
                    {
                        case ShutterType.eST_SINGLE:
                            {
                                // Horizontal moves run along world Z.
                                StartCoroutine(AnimateShutterDoor(m_Doors[0], new Vector3(0, 0, (openTypeMultiplier * m_Distance)), time, closeDoor));
                            }
                            break;

                        case ShutterType.eST_DOUBLE:
                            {
                                StartCoroutine(AnimateShutterDoor(m_Doors[0], new Vector3(0, 0, (openTypeMultiplier * m_Distance)), time, closeDoor));
                                // The second door moves the opposite way, so distance 2 with a top
                                // side sends the first to +2 and the second to -2, parting the
                                // pair.
                                StartCoroutine(AnimateShutterDoor(m_Doors[1], new Vector3(0, 0, -(openTypeMultiplier * m_Distance)), time, closeDoor));
                            }
                            break;
                    }
                }
                break;

            case Axis.eA_VERTICAL:
                {
                    switch (m_TypeOfShutter)
                    {
                        case ShutterType.eST_SINGLE:
                            {
                                // Vertical moves run along world Y.
                                StartCoroutine(AnimateShutterDoor(m_Doors[0], new Vector3(0, (openTypeMultiplier * m_Distance), 0), time, closeDoor));
                            }
                            break;

                        case ShutterType.eST_DOUBLE:
                            {
                                StartCoroutine(AnimateShutterDoor(m_Doors[0], new Vector3(0, (openTypeMultiplier * m_Distance), 0), time, closeDoor));
                                StartCoroutine(AnimateShutterDoor(m_Doors[1], new Vector3(0, -(openTypeMultiplier * m_Distance), 0), time, closeDoor));
                            }
                            break;
                    }
                }
                break;
        }
    }

    IEnumerator AnimateShutterDoor(Door door, Vector3 moveVal, float time, bool closeDoor)
    {
        // Starting from the current position rather than the base lets a reversed move carry on
        // smoothly.
        Vector3 startPos = door.m_Door.position;
        Vector3 toPos = door.m_BasePos + moveVal;
        if (closeDoor)
            toPos = door.m_BasePos;
        float t = 0;
        // rate is 1/time, so 0.5 seconds gives 2 per second; a time of 0 makes the loop end after
        // its first step.
        float rate = 1.0f / time;
        while (t < 1.0f)
        {
            t += Time.deltaTime * rate;
            door.m_Door.position = Vector3.Lerp(startPos, toPos, t);
            yield return null;
        }
        // t usually overshoots 1, so the door is snapped exactly onto its target.
        door.m_Door.position = toPos;
    }

    public override void ResetObstacle()
    {
    }
}

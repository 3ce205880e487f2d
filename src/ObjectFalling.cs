/*
 * After its start delay, tips the object over: it stores the current rotation and position, then
 * rotates the object over m_Time seconds to an absolute rotation of 90 or -90 degrees about the
 * world X axis. ResetObstacle does nothing here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GS;
public class ObjectFalling : AbstractObstacle
{
    public enum FallType
    {
        eFT_FORWARD,
        eFT_BACK,
    }
    private Quaternion _baseRotation;
    private Vector3 _basePos;
    public FallType m_FallType;
    public float m_Time;
    public override IEnumerator Activate()
    {
        yield return new WaitForSeconds(m_StartDelay);
        _baseRotation = transform.rotation;
        _basePos = transform.position;
        StartCoroutine("Fall");
    }

    IEnumerator Fall()
    {
        Quaternion toRotation = Quaternion.Euler(Vector3.zero);

        switch (m_FallType)
        {
            case FallType.eFT_FORWARD:
                {
                    toRotation = Quaternion.Euler(new Vector3(90, 0, 0));
                }
                break;

            case FallType.eFT_BACK:
                {
                    toRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
                }
                break;
        }
        float t = 0;
        while (t < 1.0f)
        {
            // t grows by deltaTime divided by m_Time, so m_Time 2 adds 0.5 per second and the turn
            // takes about two seconds.
            t += Time.deltaTime * (1 / m_Time);

            transform.rotation = Quaternion.Lerp(_baseRotation, toRotation, t);
            yield return null;
        }
        // t usually overshoots 1, so the final rotation is set exactly.
        transform.rotation = toRotation;
    }

    public override void ResetObstacle()
    {
    }
}

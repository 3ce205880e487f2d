/*
 * Drives a laser hazard each frame by its chosen state: sliding back and forth along one axis,
 * orbiting a target transform, swinging its parent about a fixed base rotation, or blinking its
 * trigger and mesh, with two states mixing movement and blinking. Update dispatches on
 * m_LaserState and does nothing while the game is paused. Blinking runs as a chain of coroutines
 * guarded by a flag, so one cycle runs at a time, and OnEnable clears that flag. A player's
 * character controller entering the trigger takes damage and is recorded with the progress
 * manager.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Creates Lasers.
/// </summary>
public class Laser : MonoBehaviour {

    #region Properties & Variables

    public enum LaserState
    {
        eLT_STATIC = 0,
        eLT_MOVING,
        eLT_MALFUNCTION,
        eLT_ROTATEAROUND,
        eLT_MOVINGMALFUNTION,
        eLT_ROTATEMALFUNTION,
        eLT_PIVOTROTATION
    }

    public enum Axis
    {
        X,
        Y,
        Z
    }

    public LaserState m_LaserState;
    public Axis m_Axis = Axis.Y;

    public float m_MovementDistance;
    public float m_MovementSpeed;
    public Transform m_RotateAroundTransform;
    public float m_PivotRotationAngle;
    public float m_PivotRotationSpeed;
    public float m_MalFunctionTime;
    public float m_DamageValue;

    private Vector3 _basePos;
    private MeshRenderer _laserRenderer;
    private BoxCollider _boxTrigger;
    private bool _isMalFuncStarted;
    private Vector3 _basePivotRotation;
    #endregion

    private void Start()
    {
        _basePos = transform.position;
        // PivotRotation swings the parent, so a parent is required and all of its children swing
        // together; other lasers may stand at the scene root.
        if (transform.parent != null)
            _basePivotRotation = transform.parent.rotation.eulerAngles;
        _laserRenderer = GetComponent<MeshRenderer>();
        _boxTrigger = GetComponent<BoxCollider>();

        // Objects whose name lacks "Laser" are retagged as moving platforms when the scene starts.
        if (!transform.name.Contains("Laser"))
        {
            transform.tag = "MovingPlatform";
        }
    }

    private void OnEnable()
    {
        // Disabling the object stops its running coroutines, so the flag is reset here or a
        // re-enabled laser could never start another cycle.
        _isMalFuncStarted = false;
    }

    private void Update()
    {
        //If Game is paused, then return.
        if (HUD3D._isGamePaused)
        {
            return;
        }
        switch (m_LaserState)
        {
            case LaserState.eLT_MOVING:
                Move();
                break;
            case LaserState.eLT_ROTATEAROUND:
                RotateAround();
                break;
            case LaserState.eLT_MALFUNCTION:
                MalFunction();
                break;
            case LaserState.eLT_MOVINGMALFUNTION:
                Move();
                MalFunction();
                break;
            case LaserState.eLT_ROTATEMALFUNTION:
                RotateAround();
                MalFunction();
                break;
            case LaserState.eLT_PIVOTROTATION:
                PivotRotation();
                break;
        }
    }

    private void Move()
    {
        // PingPong returns 0 to 2d, and subtracting d centres the offset on the base position:
        // distance 2, speed 1, time 3 gives PingPong(3, 4) = 3, so v = 1. Only the chosen axis is
        // overwritten; the other two keep their current values.
        float v = Mathf.PingPong(Time.time * m_MovementSpeed, 2 * m_MovementDistance) - m_MovementDistance;
        switch (m_Axis)
        {
            case Axis.X:
                transform.position = new Vector3(_basePos.x + v, transform.position.y, transform.position.z);
                break;
            case Axis.Y:
                transform.position = new Vector3(transform.position.x, _basePos.y + v, transform.position.z);
                break;
            case Axis.Z:
                transform.position = new Vector3(transform.position.x, transform.position.y, _basePos.z + v);
                break;
        }
    }

    private void RotateAround()
    {
        // Orbits about the world up axis through the target at m_MovementSpeed degrees per second,
        // the same field Move uses as its speed.
        transform.RotateAround(m_RotateAroundTransform.position, Vector3.up, m_MovementSpeed * Time.deltaTime);
    }

    private void PivotRotation()
    {
        // Same ping-pong as Move, in degrees: angle 30, speed 10, time 4 gives PingPong(40, 60) =
        // 40, so v = 10. The rotation is rebuilt from the stored base each frame, so it never
        // accumulates.
        float v = Mathf.PingPong(Time.time * m_PivotRotationSpeed, 2 * m_PivotRotationAngle) - m_PivotRotationAngle;
        switch (m_Axis)
        {
            case Axis.X:
                transform.parent.rotation = Quaternion.Euler(new Vector3(_basePivotRotation.x + v, _basePivotRotation.y, _basePivotRotation.z));
                break;
            case Axis.Y:
                transform.parent.rotation = Quaternion.Euler(new Vector3(_basePivotRotation.x , _basePivotRotation.y + v, _basePivotRotation.z));
                break;
            case Axis.Z:
                transform.parent.rotation = Quaternion.Euler(new Vector3(_basePivotRotation.x, _basePivotRotation.y, _basePivotRotation.z + v));
                break;
        }
    }

    private void MalFunction()
    {
        // The flag is set right after starting so later frames skip this until the coroutine
        // clears it.
        if (!_isMalFuncStarted)
        {
            StartCoroutine("MalFunctionLaser", m_MalFunctionTime);
            _isMalFuncStarted = true;
        }   
    }
    private void SwitchOnOrOffLaser(bool val)
    {
        _boxTrigger.enabled = val;
        _laserRenderer.enabled = val;
    }

    private IEnumerator MalFunctionLaser(float time)
    {
        // The state is read before flickering, so after the flicker the laser always lands
        // opposite to it, alternating on and off phases that each last m_MalFunctionTime.
        bool currentState = IsLaserEnabled();

        //Blinking time
        yield return StartCoroutine("FlickerLaser", 0.3f);
        
        SwitchOnOrOffLaser(!currentState);
        yield return new WaitForSeconds(time);
        _isMalFuncStarted = false;
    }

    private IEnumerator FlickerLaser(float time)
    {
        while (time > 0)
        {
            time -= Time.deltaTime;
            // Each pass toggles once; the waits shrink as time runs down, and since time falls
            // only by one frame's delta per pass, the toggle count depends on frame rate.
            yield return new WaitForSeconds(time / 10.0f);
            SwitchOnOrOffLaser(!IsLaserEnabled());
            yield return null;
        }
    }

    private IEnumerator FlickerAndSwitchOff(float time)
    {
        yield return StartCoroutine("FlickerLaser", time);
        // Forces the laser off whatever state the flicker ended in.
        SwitchOnOrOffLaser(false);
    }

    private bool IsLaserEnabled()
    {
        return _boxTrigger.enabled && _laserRenderer.enabled;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Needs a tag containing "Player" and a collider of exactly the CharacterController type.
        if (other.tag.Contains("Player") && other.GetType() == typeof(CharacterController))
        {
            // ProgressManager
            GameObject.Find("ProgressManager").GetComponent<ProgressManager>()._HitByLaser = true;

            Debug.Log("This guy entered the laser Trigger " + other.name);
             other.GetComponent<GS.Player>().ApplyDamage(m_DamageValue, AttackPart.FACE_LEFT);
        }
    }
}

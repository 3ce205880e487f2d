/*
 * Drives one enemy. Start gathers its animator, punch hit boxes, sight and trigger components,
 * animator hashes and patrol waypoints, registers it with EnemyManager and builds a four-state
 * machine. Each Update ticks that machine, reapplies vision settings, turns punch hit boxes off
 * outside combo animations and keeps a blob shadow on the ground; while the game is paused or over
 * it freezes animation and movement instead. Player limb colliders entering its triggers deal
 * damage, which forces the hit state, and the states use the helpers at the bottom.
 */
using System.Collections.Generic;
using UnityEngine;
using GS;
using Enemy;

public class EnemyAI : MonoBehaviour {

    public bool IsShootingRangeAI { get; set; }

    [System.Serializable]
    public class PatrollProps
    {
        public Transform[] m_WayPoints;
        public float m_PatrollSpeed = 2.0f;
        public float m_WaitTime = 3;
    }

    [System.Serializable]
    public class VisionProps
    {
        public float m_Angle = 110f;
        public float m_Range = 10f;
    }

    [System.Serializable]
    public class CombatProps
    {
        public GameObject m_BulletPrefab;
        [HideInInspector]
        public bool m_SpawnBullet;

        public float m_CombatAreaRange = 4.0f;
        public float m_CombatMovementSpeed = 1.5f;
        [Header("Melee Properties")]
        public float m_PunchRange = 1.7f;
        public float m_PunchDelay = 3.0f;
        [Header("Range Properties")]
        public float m_ShootDelay = 2.0f;
        public int m_NoOfBullets = 3;
    }

    [System.Serializable]
    public class ChaseProps
    {
        public float m_ChaseSpeed = 4.0f;
        public float m_WaitTimeIfLostPlayer = 5.0f;
    }

    [System.Serializable]
    public class SFX
    {
        public AudioClip m_FootStep;
        public AudioClip m_Punch;
        public AudioClip m_PistolFire;
        public AudioClip m_GetHit;
        public AudioClip m_Death;
    }


    public EnemyTypes m_EnemyType;
    /// <summary>
    /// This is the starting health only; Start copies it into _health, which damage and IsDead use.
    /// </summary>
    public int m_Health = 100;
    public GameObject m_Player; 
    public PatrollProps m_PatrollProps = new PatrollProps();
    public VisionProps m_VisionProps = new VisionProps();
    public ChaseProps m_ChaseProps = new ChaseProps();
    public CombatProps m_CombatProps = new CombatProps();
    public SFX m_SFXs = new SFX();


    [Header("Hacks")]
    public EnemyStates m_CurrentState;
    public bool m_KillThis;

    [HideInInspector]
    public Animator m_Animator;
    [HideInInspector]
    public List<BoxCollider> m_PunchDamageTriggers = new List<BoxCollider>();
    [HideInInspector]
    public Transform m_SpawnPoint;
    [HideInInspector]
    public Transform m_GetHitCollider;
    [HideInInspector]
    public AttackPart m_GotHitPart;
    [HideInInspector]
    public EnemyAnimatorHashIDs.AnimatorStates m_AnimStates;
    [HideInInspector]
    public EnemyAnimatorHashIDs.AnimatorParameters m_AnimParams;

    StateMachine _aiStateMachine;
    int _health;
    SphereCollider _rangeTrigger;
    EnemySight _sight;
    NavMeshAgent _navAgent;
    GameObject _blobShadow;
    

    public int Health { 
        get { return _health; } 
        set {  _health = value;}}



    void Start () {
        
        // The active member of the Players group becomes the target, and DistanceToPlayer
        // refreshes it on every call.
        m_Player = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_ActivePlayer;
     
        m_Animator = transform.FindChild("Model").GetComponentInChildren<Animator>();
        // Each DamageMaker child contributes its BoxCollider, and these are the hit boxes that
        // EnableDamageTrigger and DisablePunchTriggerWhenNotInCombat switch.
        DamageMaker[] punches = GetComponentsInChildren<DamageMaker>();
        if (punches.Length > 0)
        {
            foreach (DamageMaker punch in punches)
            {
                m_PunchDamageTriggers.Add(punch.GetComponent<BoxCollider>());
            }
        }

        m_AnimStates = FindObjectOfType<EnemyAnimatorHashIDs>().m_AnimatorStates;
        m_AnimParams = FindObjectOfType<EnemyAnimatorHashIDs>().m_Params;

        // GetComponentInChildren also searches this object itself. The first SphereCollider found
        // becomes the vision trigger, whose radius SetVision keeps equal to the range.
        _rangeTrigger = GetComponentInChildren<SphereCollider>();
        _sight = GetComponentInChildren<EnemySight>();
        _navAgent = GetComponent<NavMeshAgent>();

        _health = m_Health;

        // SET PATROLLING WAYPOINTS
        if (m_PatrollProps.m_WayPoints.Length == 0)
        {
            // With no waypoints assigned, objects named after this enemy plus _P1 and _P2 are
            // used: Guard looks for Guard_P1 and Guard_P2. Both must exist, or the array stays
            // empty.
            GameObject wp1Obj = GameObject.Find(gameObject.name + "_P1");
            GameObject wp2Obj = GameObject.Find(gameObject.name + "_P2");
            if(wp1Obj != null && wp2Obj != null)
            {
                m_PatrollProps.m_WayPoints = new Transform[2];
                m_PatrollProps.m_WayPoints[0] = wp1Obj.transform;
                m_PatrollProps.m_WayPoints[1] = wp2Obj.transform;
            }
        }

        SingleTon<EnemyManager>.Instance.RegisterEnemy(this);
        _blobShadow = Resources.Load("AI/Shadow/BlobShadow") as GameObject;
        // The loaded prefab reference is replaced by its instance, which is parented to the enemy
        // so it moves with it.
        _blobShadow = Instantiate(_blobShadow, transform.position, _blobShadow.transform.rotation) as GameObject;
        _blobShadow.transform.parent = transform;

        ConfigureStateMachine();
    }

    /// <summary>
    /// GoToState and CurrentState cast EnemyStates values directly to and from this machine's state
    /// IDs.
    /// </summary>
    void ConfigureStateMachine()
    {
        _aiStateMachine = new StateMachine();
        LocoMotion locomotion = new LocoMotion(this);
        CombatState combat = new CombatState(this);
        ChasePlayer chase = new ChasePlayer(this);
        GetHit gethit = new GetHit(this);

        _aiStateMachine.AddState(locomotion);
        _aiStateMachine.AddState(combat);
        _aiStateMachine.AddState(chase);
        _aiStateMachine.AddState(gethit);
    }
	
	void Update () {
        // While paused or over, the state machine is not ticked and both speeds are zeroed every
        // frame.
        if (HUD3D._isGamePaused || HUD3D._isGameOver)
        {
            OnGamePause();
            return;
        }

        // Undoes the zero animator speed set by OnGamePause once play resumes.
        if (m_Animator != null && m_Animator.speed != 1.0f)
        {
            m_Animator.speed = 1.0f;
        }
       _aiStateMachine.Update();
       SetVision();
       DisablePunchTriggerWhenNotInCombat();
       UpdateShadow();

       // While this flag is set, every frame sets health to 0 and forces the hit state again.
       if (m_KillThis)
       {
           Health = 0;
           GoToState(EnemyStates.eS_GetHit);
       }

       // Mirrors the machine's state into the inspector field; assigning this field does not
       // change the state.
       m_CurrentState = CurrentState;
    }

    void SetVision() {
        _sight.m_FOVAngle = m_VisionProps.m_Angle;
        _rangeTrigger.radius = m_VisionProps.m_Range;
    }

    //Project a shadow
    void UpdateShadow()
    {
        RaycastHit hit;
        // Casts 10 units downward. With no ground that close, the shadow is not moved and keeps
        // its offset as a child.
        if(Physics.Raycast(transform.position, -transform.up, out hit, 10.0f))
        {
            _blobShadow.transform.position = hit.point + new Vector3(0, 0.1f, 0);
        }
    }

    void DisablePunchTriggerWhenNotInCombat()
    {
        // Outside the three Combo states, every enabled punch hit box is turned off, so one left
        // on by an animation event stops dealing damage.
        if (GetCurrentAnimState() != m_AnimStates.m_Combo1 &&
            GetCurrentAnimState() != m_AnimStates.m_Combo2 &&
            GetCurrentAnimState() != m_AnimStates.m_Combo3)
        {
            foreach(BoxCollider col in m_PunchDamageTriggers)
            {
                if(col.enabled)
                {
                    col.enabled = false;
                }
            }
        }
    }

    void OnGamePause()
    {
        m_Animator.speed = 0;
        _navAgent.speed = 0;
    }

    void OnTriggerEnter (Collider other) {
        // Only colliders whose names contain one of the four player limb names count as hits.
        if(other.name.Contains("L_HandCollider") || 
            other.name.Contains("R_HandCollider") ||
            other.name.Contains("L_LegCollider") || 
            other.name.Contains("R_LegCollider"))
        {
            GS.Player player = other.GetComponentInParent<GS.Player>();
            other.gameObject.SendMessage("PlayPunchAudio");
            Instantiate(Resources.Load("PunchPFX", typeof(GameObject)), other.transform.position, Quaternion.identity);
            

            m_GetHitCollider = other.transform;
            m_GotHitPart = other.GetComponent<AttackTriggerScript>().GetAttackPart();
            // A hit taken while already in the hit state still plays audio and effects and records
            // the part, but deals no damage.
            if (CurrentState != EnemyStates.eS_GetHit)
            {
                if (player != null)
                {
                    if (player.GetComponent<PlayerDamageValues>() == null)
                    {
                        Debug.LogError("There is no Damage Values script attached to the player" + player.name);
                    }
                    else
                    {
                        // Damage comes from the player's table for this enemy's type. Without
                        // PlayerDamageValues the hit only logs an error; a collider with no
                        // GS.Player parent deals a flat 30.
                        DoDamage(player.GetComponent<PlayerDamageValues>().GetRespectedDamageValue(m_EnemyType));
                    }
                }
                else
                {
                    Debug.Log("Cannot get Damage value from the player...hence applying 30 as Damage.");
                    DoDamage(30);
                }
            }
        }
    }
     



    //  Helpers Function
    public void GoToState(EnemyStates state)
    {
        _aiStateMachine.ChangeState((uint)state);
    }

    public EnemyStates CurrentState
    {
        get { return (EnemyStates)_aiStateMachine.StateID; }
    }
    public EnemyStates PrevisousState
    {
        get { return (EnemyStates)_aiStateMachine.PreviousState; }
    }

    public void GoToPreviousState()
    {
        GoToState(PrevisousState);
    }

    public int GetCurrentAnimState()
    {
        // This reads layer 0 only, and its hash is what gets compared with the state hashes from
        // EnemyAnimatorHashIDs.
        return m_Animator.GetCurrentAnimatorStateInfo(0).nameHash;
    }

    public bool IsDead()
    {
        // Health can go below zero, so any value at or under zero counts as dead.
        return Health <= 0;
    }

    public List<DamageMaker> GetDamageMakers()
    {
        return new List<DamageMaker>( GetComponentsInChildren<DamageMaker>());
    }

    public bool IsInCameraView()
    {
        Transform leftWall = Camera.main.transform.FindChild("Combat_LeftRestrict_Trigger");
        Transform rightWall = Camera.main.transform.FindChild("Combat_RightRestrict_Trigger");
        // Returns true only when the enemy's x lies strictly between the two camera child
        // triggers, with the left one at the larger x. Both children must exist under the main
        // camera.
        return (transform.position.x < leftWall.transform.position.x && transform.position.x > rightWall.transform.position.x);
    }

    void SetCurrentPlayer()
    {
        m_Player = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_ActivePlayer;
    }

    public float DistanceToPlayer()
    {
        SetCurrentPlayer();
        if (m_Player == null)
        {
            // Infinity makes any range comparison against the player fail when there is no active
            // player.
            return Mathf.Infinity;
        }
        return Vector3.Distance(transform.position, m_Player.transform.position);
    }

    /*
    * This function will deal the specified Damage to 
    * the Enemy and change the state to GETTING HIT
    */
    public void DoDamage(int val)
    {
        // For example, 100 health and a 30 hit leave 70. The hit state is entered even if health
        // drops to 0 or below, and IsDead then reports true.
        Health -= val;
        GoToState(EnemyStates.eS_GetHit);
    }
}

using System.Linq;
using UnityEngine;
using Enemy;

/// <summary>
/// Area D on top of the level scene: the enemies' shared animator hashes, the camera's combat walls, the characters'
/// damage values, enemy prefabs (Resources "AI/Type_N_AI"), guards, CCTV cameras, combat zones.
/// </summary>
static partial class Scene
{
	/// <summary>What the level scene holds for its enemies; call after LoadLevel.</summary>
	public static void Security()
	{
		Obj("EnemyAnimatorHashIDs", null, Vector3.zero, typeof(EnemyAnimatorHashIDs));
		// IsInCameraView: the left wall at the larger x (the camera looks along -z)
		Obj("Combat_LeftRestrict_Trigger", UnityEngine.Camera.main.transform, new Vector3(-9, 0, 12));
		Obj("Combat_RightRestrict_Trigger", UnityEngine.Camera.main.transform, new Vector3(9, 0, 12));
		foreach (var p in Group.GetComponentsInChildren<GS.Player>(true))
		{
			var d = p.gameObject.AddComponent<PlayerDamageValues>();
			d.m_DamageValues = new[] { PDmg(EnemyTypes.eET_WATCHMEN, 50), PDmg(EnemyTypes.eET_POLICE, 35) };
		}
		var audio = LevelDynamicsAudioContainer.Instance;
		audio.m_CCTVActive = Clip("CCTVActive"); audio.m_CCTVFlicker = Clip("CCTVFlicker", 0.1f); audio.m_CCTVAlert = Clip("CCTVAlert");
		for (int i = 0; i < 2; i++) Host.Assets["AI/Type_" + (i + 1) + "_AI"] = Host.MakeAsset(Guard("Type_" + (i + 1) + "_AI", (EnemyTypes)i, 0f).gameObject);
	}
	static PlayerDamageValues.PDamageValues PDmg(EnemyTypes t, int dmg) { return new PlayerDamageValues.PDamageValues { m_TypeOfEnemy = t, m_Damage = dmg }; }

	/// <summary>An enemy as its prefab holds it, standing at x facing `yaw`, patrolling the points at the given x
	/// (scene objects name_P1, name_P2); a police officer carries a pistol. Its animator starts in LocoMotion.</summary>
	public static EnemyAI Guard(string name, EnemyTypes type, float x, float yaw = 90f, params float[] waypoints)
	{
		var go = Obj(name, null, new Vector3(x, 0, 1), typeof(CapsuleCollider), typeof(Rigidbody), typeof(NavMeshAgent));
		go.tag = "Enemy";
		go.transform.rotation = Quaternion.Euler(0, yaw, 0);
		var body = go.GetComponent<CapsuleCollider>();
		body.isTrigger = true; body.center = new Vector3(0, 1, 0);
		go.GetComponent<Rigidbody>().isKinematic = true;
		go.GetComponent<NavMeshAgent>().stoppingDistance = 0.5f;
		var model = Obj("Model", go.transform, Vector3.zero, typeof(Animator), typeof(EnemyAnimEvents));
		Obj("MozzleFlash", model.transform, new Vector3(0, 1.4f, 0.5f)).SetActive(false);
		var punch = Obj("Punch", model.transform, new Vector3(0, 1, 0.8f), typeof(BoxCollider), typeof(DamageMaker));
		punch.GetComponent<BoxCollider>().isTrigger = true;
		punch.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1f);
		var sight = Obj("EnemySightTrigger", go.transform, Vector3.zero, typeof(SphereCollider), typeof(EnemySight));
		sight.GetComponent<SphereCollider>().isTrigger = true;
		Obj("exclamation", go.transform, new Vector3(0, 2.5f, 0)).SetActive(false);
		for (int i = 0; i < waypoints.Length; i++) Obj(name + "_P" + (i + 1), null, new Vector3(waypoints[i], 0, 1));

		var ai = go.AddComponent<EnemyAI>();
		ai.m_EnemyType = type;
		ai.m_PatrollProps.m_WayPoints = new Transform[0];
		ai.m_SFXs = new EnemyAI.SFX { m_FootStep = Clip("FootStep"), m_Punch = Clip("Punch"), m_PistolFire = Clip("PistolFire"), m_GetHit = Clip("GetHit"), m_Death = Clip("Death") };
		if (type == EnemyTypes.eET_POLICE)
		{
			var bullet = Host.NewAsset("Bullet", typeof(SphereCollider), typeof(Bullet));
			bullet.GetComponent<SphereCollider>().isTrigger = true; bullet.GetComponent<SphereCollider>().radius = 0.1f;
			ai.m_CombatProps.m_BulletPrefab = bullet;
		}
		go.AddComponent<AIController>();
		go.AddComponent<AIDamageValues>().m_DamageValues = new[] { EDmg(PlayerID.SELLERO, 10), EDmg(PlayerID.BOMAN, 6) };
		model.GetComponent<Animator>().Play("AIAnimStates.LocoMotion");
		return ai;
	}
	static AIDamageValues.DamageValues EDmg(PlayerID p, int dmg) { return new AIDamageValues.DamageValues { m_Player = p, m_Damage = dmg }; }

	public static Animator Anim(EnemyAI ai) { return ai.transform.Find("Model").GetComponent<Animator>(); }
	public static EnemySight Sight(EnemyAI ai) { return ai.GetComponentInChildren<EnemySight>(); }

	/// <summary>The enemies spawned since the last call, their animators put in the controller's entry state.</summary>
	public static EnemyAI[] NewEnemies(System.Collections.Generic.List<EnemyAI> seen)
	{
		var fresh = SingleTon<EnemyManager>.Instance.m_TotalAIs.Where(a => a != null && !seen.Contains(a)).ToArray();
		foreach (var ai in fresh) { Anim(ai).Play("AIAnimStates.LocoMotion"); seen.Add(ai); }
		return fresh;
	}

	/// <summary>A killing blow (a taser shot deals 1000), then the death clip and its closing event.</summary>
	public static void Defeat(EnemyAI ai)
	{
		ai.DoDamage(1000);
		Host.Step();
		Anim(ai).Play("AIAnimStates.Death");
		Anim(ai).SendMessage("AfterDeath");
		Host.Step();
	}

	/// <summary>A sweeping CCTV camera hung at (x, 5) with its cone down to the floor, holding `waves` of enemies
	/// (type, count) spawned one a second while its alarm rings.</summary>
	public static CCTVCamera Cctv(float x, params (EnemyTypes type, int count)[][] waves)
	{
		var mount = Obj("CCTVMount", null, new Vector3(x, 5, 1));
		var cam = Obj("CCTVCamera", mount.transform, Vector3.zero, typeof(CCTVCamera), typeof(EnemySpawner));
		var pivot = Obj("Pivot", cam.transform);
		var cone = Obj("CamerCone01", pivot.transform, new Vector3(0, -2.5f, 0), typeof(MeshCollider), typeof(MeshRenderer), typeof(CCTVPlaeyrDetection));
		cone.transform.localScale = new Vector3(2, 6, 2);
		cone.GetComponent<MeshCollider>().isTrigger = true;
		var cctv = cam.GetComponent<CCTVCamera>();
		cctv.m_CameraState = CCTVCamera.CameraState.eCS_MOVING;
		Spawner(cam, waves);
		Host.Assets["Materials/CCTV_Normal"] = new Material(Shader.Find("Diffuse")) { name = "CCTV_Normal" };
		Host.Assets["Materials/CCTV_Detected"] = new Material(Shader.Find("Diffuse")) { name = "CCTV_Detected" };
		Obj("AlarmSystems", null, Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>().volume = 0f;
		return cctv;
	}

	static EnemySpawner Spawner(GameObject go, (EnemyTypes type, int count)[][] waves)
	{
		var spawner = go.GetComponent<EnemySpawner>();
		foreach (var w in waves)
			spawner.m_NoOfWaves.Add(new EnemySpawner.AIWave { m_SpawnDelay = 1f, m_ListOfAI = w.Select(e => new EnemySpawner.AI { m_Type = e.type, m_Count = e.count }).ToList() });
		return spawner;
	}

	/// <summary>A combat zone over the path at x: a trigger with its spawner's waves.</summary>
	public static CombatZoneTrigger CombatZone(float x, params (EnemyTypes type, int count)[][] waves)
	{
		var go = Obj("CombatZone", null, new Vector3(x, 1, 1), typeof(BoxCollider), typeof(EnemySpawner));
		go.transform.localScale = new Vector3(2, 2, 2);
		go.GetComponent<BoxCollider>().isTrigger = true;
		Spawner(go, waves);
		return go.AddComponent<CombatZoneTrigger>();
	}

	/// <summary>The hack area at x guarding `target`, with its tappable HackSymbol.</summary>
	public static DisableAreaTrigger HackArea(float x, GameObject target)
	{
		var area = Obj("HackArea", null, new Vector3(x, 1, 1), typeof(BoxCollider));
		area.transform.localScale = new Vector3(3, 2, 2);
		area.GetComponent<BoxCollider>().isTrigger = true;
		var hack = area.AddComponent<DisableAreaTrigger>();
		hack.m_ObstacleType = "Hack"; hack.m_Obstacle = target;
		hack.m_Symbol = Button("HackSymbol", new Vector3(x, 3, 2.5f)).transform;
		return hack;
	}
}

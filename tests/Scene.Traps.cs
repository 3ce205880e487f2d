using UnityEngine;

/// <summary>Traps and level props, added to a level (Scene.LoadLevel) on its path along x at z = 1.</summary>
static partial class Scene
{
	/// <summary>The level, with the trap sounds on its LevelDynamicsAudioContainer.</summary>
	public static void LoadTrapLevel()
	{
		LoadLevel();
		var a = LevelDynamicsAudioContainer.Instance;
		a.m_OpenShutterDoor = Clip("OpenShutterDoor"); a.m_CloseShutterDoor = Clip("CloseShutterDoor");
		a.m_BarrelRoll = Clip("BarrelRoll"); a.m_BarrelFall = Clip("BarrelFall");
		a.m_HangingChandelier = Clip("HangingChandelier"); a.m_HangingCrate = Clip("HangingCrate");
		a.m_FlameBurst = Clip("FlameBurst"); a.m_FlickeringLights = Clip("FlickeringLights");
	}

	static Transform Zone01 { get { return GameObject.Find("Zone_01").transform; } }

	/// <summary>A box at pos of the given size; a trigger unless solid.</summary>
	public static GameObject Box(string name, Vector3 pos, Vector3 size, bool solid = false, Transform parent = null)
	{
		var go = Obj(name, parent, pos, typeof(BoxCollider));
		go.GetComponent<BoxCollider>().size = size;
		go.GetComponent<BoxCollider>().isTrigger = !solid;
		return go;
	}

	/// <summary>A trap area of the zone: the ObstacleActivator's trigger from x0 to x1.</summary>
	public static ObstacleActivator TrapArea(float x0, float x1)
	{
		return Box("TrapArea", new Vector3((x0 + x1) / 2, 1, 1), new Vector3(x1 - x0, 2, 2), false, Zone01).AddComponent<ObstacleActivator>();
	}

	/// <summary>An obstacle of the zone that the area starts after `delay`.</summary>
	public static T Obstacle<T>(ObstacleActivator area, string name, Vector3 pos, float delay) where T : AbstractObstacle
	{
		var ob = Obj(name, Zone01, pos).AddComponent<T>();
		area.m_Obstacles.Add(new ObstacleActivator.Obstacle { m_Obstacle = ob, m_Delay = delay });
		return ob;
	}

	/// <summary>The barrel prefab rolled by RollingBarrel (and dropped by the barrel rain).</summary>
	public static GameObject BarrelPrefab(int damage)
	{
		var go = Host.NewAsset("Barrel", typeof(BoxCollider), typeof(Barrel));
		go.GetComponent<Barrel>().m_Damage = damage;
		return go;
	}

	/// <summary>A laser beam (or, named otherwise, a moving platform) under its pivot.</summary>
	public static Laser Laser(string name, Vector3 pos, Vector3 size, bool trigger, Laser.LaserState state)
	{
		var pivot = Obj(name + "Pivot", null, pos);
		var go = Box(name, Vector3.zero, size, !trigger, pivot.transform);
		go.AddComponent<MeshRenderer>();
		var l = go.AddComponent<Laser>();
		l.m_LaserState = state;
		return l;
	}

	/// <summary>Prison glass across the path: a solid pane inside the trigger the punches break.</summary>
	public static GS.PrisonGlassManager PrisonGlass(Vector3 pos)
	{
		var go = Box("PrisonGlass", pos, new Vector3(2, 2, 2));
		go.AddComponent<Rigidbody>().isKinematic = true;
		Box("Pane", Vector3.zero, new Vector3(0.2f, 2, 2), true, go.transform).AddComponent<Rigidbody>().isKinematic = true;
		return go.AddComponent<GS.PrisonGlassManager>();
	}

	public static Aquarium Aquarium()
	{
		var aq = Obj("Aquarium", null, new Vector3(0, 3, 4)).AddComponent<Aquarium>();
		aq.m_FishLeft = new[] { Obj("FishLeft", aq.transform) };
		aq.m_FishRight = new[] { Obj("FishRight", aq.transform) };
		aq.m_Shark = Obj("Shark", aq.transform); aq.m_StingRay = Obj("StingRay", aq.transform);
		return aq;
	}
}

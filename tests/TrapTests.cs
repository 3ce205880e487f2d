using System.Linq;
using UnityEngine;
using Xunit;

public class TrapTests
{
	static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

	[Fact]
	public void TrapAreaStartsItsObstaclesAfterTheirDelaysStopsTheReArmableOnExitAndTheZoneResetPutsThemBack()
	{
		Scene.LoadTrapLevel();
		var p = Scene.Active;
		var area = Scene.TrapArea(2, 8);
		var chandelier = Scene.Obstacle<HangingObstacle>(area, "Chandeliers", new Vector3(4, 6, 1), 0.5f);
		chandelier.gameObject.AddComponent<BoxCollider>().size = new Vector3(3, 0.5f, 1);
		chandelier.m_DamageToPlayer = 10; chandelier.m_ActivateOnlyOnce = true;
		var shelf = Scene.Obstacle<ObjectFalling>(area, "Shelf", new Vector3(6, 1, -2), 0.3f);
		shelf.m_Time = 0.5f; shelf.m_ActivateOnlyOnce = true;
		var shutter = Scene.Obstacle<ShutterDoor>(area, "Shutter", new Vector3(6, 1.5f, -2), 0f);
		shutter.m_Doors.Add(new ShutterDoor.Door { m_Door = Scene.Obj("Leaf", shutter.transform).transform });
		shutter.m_Distance = 3; shutter.m_TimeToOpen = shutter.m_TimeToClose = 0.5f;
		var roller = Scene.Obstacle<RollingBarrel>(area, "BarrelRoller", new Vector3(0, 8, 1), 0f);
		roller.m_PrefabToRoll = Scene.BarrelPrefab(20); roller.m_Count = 1; roller.m_TimeDelayInSpawn = 0.5f; roller.m_Spped = -1; roller.m_LifeTime = 10;
		Scene.Box("ZoneResetter", new Vector3(14, 1, 1), new Vector3(6, 2, 2)).AddComponent<TestZoneResetterTrigger>();
		Host.Step();
		Assert.Equal(1, Count("FallingIndication(Clone)"));		// the chandelier's mark on the floor

		Scene.Touch("MoveLeft", 0.6f);							// walk into the area
		Assert.InRange(p.transform.position.x, 2f, 3.5f);
		Assert.Null(chandelier.GetComponent<Rigidbody>());
		Assert.True(shutter.m_Doors[0].m_Door.position.y > 1.5f);	// the shutter opens at once
		Host.Run(0.6f);
		Assert.NotNull(chandelier.GetComponent<Rigidbody>());
		Assert.Equal(4.5f, shutter.m_Doors[0].m_Door.position.y, 3);
		Assert.Equal(1, Count("Barrel(Clone)"));
		Host.Run(1.5f);
		Assert.Equal(90f, shelf.transform.eulerAngles.x, 1);
		Assert.Equal(2.25f, chandelier.transform.position.y, 2);	// fell on the player's head
		Assert.Equal(90f, p.GetHealth());
		Assert.True(Scene.Progress._HitByFallingObstacle);
		Assert.Equal(1, Count("AudioHangingChandelier"));
		Assert.Equal(0, Count("FallingIndication(Clone)"));

		p.m_Model.SendMessage("GetHitOnCompleted");				// the hit clip ends
		Scene.Touch("MoveLeft", 2.5f);							// out of the area and into the zone resetter
		Host.Run(0.5f);
		Assert.InRange(p.transform.position.x, 11f, 17f);
		Assert.Equal(1.5f, shutter.m_Doors[0].m_Door.position.y, 3);	// the re-armable shutter closed again
		Assert.False(shutter.m_IsActivated);
		Assert.True(shelf.m_IsActivated);
		Assert.Equal(90f, shelf.transform.eulerAngles.x, 1);
		Assert.Equal(new Vector3(4, 6, 1), chandelier.transform.position);	// put back by Zone.ResetZone
		Assert.Null(chandelier.GetComponent<Rigidbody>());
		Assert.False(chandelier.m_IsActivated);
		Assert.Empty(Host.Errors);
	}
}

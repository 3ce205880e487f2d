using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The zones of a level.
/// </summary>
public class ZoneManager : MonoBehaviour
{
	public List<Zone> m_Zones = new List<Zone>();
}

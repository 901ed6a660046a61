using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps an encounter's units, which are its children.
/// </summary>
public class EncounterContainer : MonoBehaviour {

	/// <summary>
	/// The units that are active in any encounter.
	/// </summary>
	public static List<GameObject> activeUnits = new List<GameObject>();

	public bool IsAlarm()
	{
		foreach (Transform unit in transform)
		{
			if (activeUnits.Contains(unit.gameObject))
			{
				return true;
			}
		}
		return false;
	}
}

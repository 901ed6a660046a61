using System.Collections.Generic;
using UnityEngine;

public class HitBox : MonoBehaviour {

	public int damage;
	public Vector2 hitForce;

	private readonly HashSet<Stats> hit = new HashSet<Stats>();

	/// <summary>
	/// Starts a new swing: every target can be hit again.
	/// </summary>
	public void Clear()
	{
		hit.Clear();
	}

	/// <summary>
	/// Damages each Stats it touches once per swing; objects without Stats are ignored.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		Stats stats = other.GetComponent<Stats>();
		if (stats != null && hit.Add(stats))
		{
			stats.ReceiveDamage(damage, hitForce, transform, true, DamageSource.Default);
		}
	}
}

using UnityEngine;

public class Stats : MonoBehaviour {

	public int health = 10;

	/// <summary>
	/// Lowers health by damage; with knockback, a Rigidbody2D is pushed by force, x pointing away
	/// from source.
	/// </summary>
	public void ReceiveDamage(int damage, Vector2 force, Transform source, bool knockback, DamageSource damageSource)
	{
		health -= damage;
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		if (knockback && body != null)
		{
			force.x = Mathf.Abs(force.x) * (transform.position.x < source.position.x ? -1 : 1);
			body.velocity = force;
		}
	}
}

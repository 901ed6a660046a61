using UnityEngine;

/// <summary>
/// Keeps the unit's heading: 1 faces right, -1 faces left.
/// </summary>
public class Flipper : MonoBehaviour {

	private int heading = 1;

	public int GetHeading()
	{
		return heading;
	}

	public void UpdateDirection()
	{
		heading = transform.localScale.x < 0 ? -1 : 1;
	}

	/// <summary>
	/// Turns toward the target's x, leaving the heading as it is when the target is level, and
	/// mirrors the local scale to match.
	/// </summary>
	public void FaceTarget(Transform target)
	{
		float dx = target.position.x - transform.position.x;
		if (dx != 0)
		{
			heading = dx < 0 ? -1 : 1;
		}
		Vector3 scale = transform.localScale;
		scale.x = Mathf.Abs(scale.x) * heading;
		transform.localScale = scale;
	}
}

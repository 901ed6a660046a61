using UnityEngine;

namespace Enemy
{
    /// <summary>
    /// Drives the Rigidbody2D on this object along x; y velocity is left to gravity.
    /// </summary>
    public class PhysicsMoveController : MonoBehaviour
    {
        private float direction = 1;

        /// <summary>
        /// Moves toward point at speed; stops along x and returns true once within stopDistance.
        /// </summary>
        public bool MoveToPoint(Vector3 point, float speed, float stopDistance)
        {
            float dx = point.x - transform.position.x;
            if (Mathf.Abs(dx) <= stopDistance)
            {
                SetVelocityX(0);
                return true;
            }
            SetVelocityX(Mathf.Sign(dx) * speed);
            return false;
        }

        /// <summary>
        /// Moves at speed in the current direction, turning around once maxDistance or more from
        /// origin on that side.
        /// </summary>
        public void Wander(Vector3 origin, float speed, float maxDistance)
        {
            if ((transform.position.x - origin.x) * direction >= maxDistance)
            {
                direction = -direction;
            }
            SetVelocityX(direction * speed);
        }

        private void SetVelocityX(float x)
        {
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            body.velocity = new Vector2(x, body.velocity.y);
        }
    }
}

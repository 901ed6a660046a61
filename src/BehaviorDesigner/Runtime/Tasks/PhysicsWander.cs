/*
 * Behavior tree action that makes the agent wander around the point where the task started, using
 * the PhysicsMoveController on the same object. While the controller exists, updates only ever
 * return Running, so the task lasts until something interrupts it.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("Advanced/Pathfinding")]
    [TaskDescription("Physics based wandering, does not require a pathfinder")]
    public class PhysicsWander : Action
    {
        private Enemy.PhysicsMoveController mover;
        private Vector3 origin;

        [SerializeField, Tooltip("How fast should this unit move")] private SharedFloat speed = 5;
        [SerializeField, Tooltip("How far to move before turning around and going the other way")] private SharedFloat maxDistance = 5;

        public override void OnAwake()
        {
            mover = GetComponent<Enemy.PhysicsMoveController>();
            if (mover == null)
            {
                Debug.LogError("Enemy.PhysicsMoveController component missing from entity");
            }
        }

        public override void OnStart()
        {
            // Captured on each start, so restarting the task recentres the wander on the agent's
            // current position.
            origin = transform.position;
        }

        public override TaskStatus OnUpdate()
        {
            if (mover == null)
            {
                // Without a controller, already logged at awake, the task succeeds immediately.
                return TaskStatus.Success;
            }

            mover.Wander(origin, speed.Value, maxDistance.Value);
            return TaskStatus.Running;
        }
    }
}

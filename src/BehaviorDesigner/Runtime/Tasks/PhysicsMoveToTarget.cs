/*
 * Behavior tree action that steers the agent toward a shared target's position through the
 * PhysicsMoveController on the same object. It stays running until MoveToPoint returns true, then
 * succeeds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("Advanced/Pathfinding")]
    [TaskDescription("Physics based wandering, does not require a pathfinder")]
    public class PhysicsMoveToTarget : Action
    {
        private Enemy.PhysicsMoveController mover;

        [SerializeField, Tooltip("Target point as a transform")] private SharedTransform target;
        [SerializeField, Tooltip("How fast should this unit move")] private SharedFloat speed = 5;
        [SerializeField, Tooltip("How far to move before turning around and going the other way")] private SharedFloat stopDistance = 5;

        public override void OnAwake()
        {
            mover = GetComponent<Enemy.PhysicsMoveController>();
            // A missing controller is only logged; each update then succeeds at once without
            // moving.
            if (mover == null)
            {
                Debug.LogError("Enemy.PhysicsMoveController component missing from entity");
            }
        }

        public override TaskStatus OnUpdate()
        {
            if (mover == null)
            {
                return TaskStatus.Success;
            }

            // The target position, speed and stopDistance are read again on every tick, so changes
            // to them take effect while the task runs.
            if (mover.MoveToPoint(target.Value.transform.position, speed.Value, stopDistance.Value))
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Running;
        }
    }
}

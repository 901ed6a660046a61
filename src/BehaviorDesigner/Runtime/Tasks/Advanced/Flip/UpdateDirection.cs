/*
 * Behavior tree action that asks the Flipper on the same object to refresh its facing direction,
 * succeeding every tick.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.Flip
{
    [TaskDescription("Update the flipper based on the current local scale")]
    [TaskCategory("Advanced/Flipper")]
    public class UpdateDirection : Action
    {
        private Flipper flip;

        public override void OnAwake()
        {
            flip = GetComponent<Flipper>();
        }

        public override TaskStatus OnUpdate()
        {
            // With no Flipper found at awake the refresh is skipped, but the task still reports
            // success.
            if (flip != null)
            {
                flip.UpdateDirection();
            }
            return TaskStatus.Success;
        }
    }
}

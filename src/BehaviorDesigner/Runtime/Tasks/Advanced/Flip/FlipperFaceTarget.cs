/*
 * Behavior tree action that turns the agent toward a shared target by passing the target's
 * transform to the Flipper on the same object, finishing in one tick with success.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.Flip
{
    [TaskDescription("Force facing direction to the target")]
    [TaskCategory("Advanced/Flipper")]
    public class FlipperFaceTarget : Action
    {
        [SerializeField, Tooltip("Target to update face direction against")]
        private SharedTransform target;
        private Flipper flip;

        public override void OnAwake()
        {
            // Looked up once at awake; OnUpdate calls it with no null check, so a Flipper must be
            // on this object.
            flip = GetComponent<Flipper>();
        }

        public override TaskStatus OnUpdate()
        {
            flip.FaceTarget(target.Value);
            return TaskStatus.Success;
        }

        public override void OnReset()
        {
            target = null;
        }
    }
}

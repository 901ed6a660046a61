/*
 * Behavior tree action that stores the absolute value of one shared float in another and succeeds
 * at once.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.Math
{
    [TaskDescription("Convert a number to an absolute")]
    [TaskCategory("Advanced/Math")]
    public class FloatAbsolute : Action
    {
        [SerializeField, Tooltip("Value to convert")] private SharedFloat floatTarget;
        [SerializeField, Tooltip("Store absolute result")] private SharedFloat storeFloat;

        public override TaskStatus OnUpdate()
        {
            // For example, -3.5 is stored as 3.5; a non-negative input is stored unchanged.
            storeFloat.Value = Mathf.Abs(floatTarget.Value);
            return TaskStatus.Success;
        }
    }
}

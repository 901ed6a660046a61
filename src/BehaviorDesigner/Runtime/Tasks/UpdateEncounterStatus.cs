/*
 * Behavior tree action that copies the alarm state of the EncounterContainer on the agent's direct
 * parent into a shared bool, succeeding each tick.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("Advanced/Enemy")]
    [TaskDescription("Updates the encounter status with a bool")]
    public class UpdateEncounterStatus : Action
    {
        [Tooltip("Where to store the encounter status")]
        [SerializeField] private SharedBool status;

        private EncounterContainer encounter;

        public override void OnAwake()
        {
            // Only the immediate parent is checked; a root object or a parent without the
            // container leaves encounter null, which is warned once and makes each update leave
            // status untouched.
            encounter = transform.parent?.GetComponent<EncounterContainer>();
            if (encounter == null)
            {
                Debug.LogWarning(string.Format("No EncounterContainer detected wrapping '{0}', fix this", gameObject.name));
            }
        }

        public override TaskStatus OnUpdate()
        {
            if (encounter != null)
            {
                status.Value = encounter.IsAlarm();
            }

            return TaskStatus.Success;
        }
    }
}

/*
 * Behavior tree action that sets a shared bool to whether EncounterContainer's static activeUnits
 * collection holds any entries, succeeding every tick.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Update the alarm status")]
    [TaskCategory("Advanced/Enemy")]
    public class UpdateAlarmStatus : Action
    {
        [SerializeField] private SharedBool alarmStatus;

        public override TaskStatus OnUpdate()
        {
            alarmStatus.Value = EncounterContainer.activeUnits.Count > 0;
            return TaskStatus.Success;
        }
    }
}

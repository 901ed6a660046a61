using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.UnityBehaviour
{
    [TaskDescription("Attempts to set a GameObject by strings at run-time if it exists")]
    [TaskCategory("Advanced/GameObject")]
    public class SetIsActive : Action
    {
        [SerializeField, Tooltip("Attempts to find a child object if supplied")] private SharedString childObject;
        [SerializeField, Tooltip("Disable or enable the component"), RequiredField]
        private SharedBool setEnabled;

        private GameObject go;

        public override void OnAwake()
        {
            // The target is found once, in OnAwake, so changing childObject later has no effect. A
            // null name targets this object itself; a missing child leaves no target.
            if (childObject.Value != null)
            {
                go = transform.FindChild(childObject.Value)?.gameObject;
            } else
            {
                go = transform.gameObject;
            }
        }

        public override TaskStatus OnUpdate()
        {
            if (go != null)
            {
                // Runs on every update, so it re-applies setEnabled each tick.
                go.SetActive(setEnabled.Value);
            }
            return TaskStatus.Success;
        }

        public override void OnReset()
        {
            childObject = null;
            setEnabled = null;
        }
    }
}

/*
 * Behavior tree action that reads the Horizontal or Vertical axis of the first Rewired player,
 * optionally makes it non-negative, and stores it in a shared float, succeeding each tick.
 */
using UnityEngine;
using Rewired;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.PlayerInput
{
    [TaskDescription("Get the specified axis value and store it")]
    [TaskCategory("Advanced/Player Input")]
    public class GetAxis : Action
    {
        [SerializeField, Tooltip("Get the x or y axis value")] private InputAxis axis;
        [SerializeField, Tooltip("Change the detected input value to a positive number")] private SharedBool forceAbsolute;
        [SerializeField, Tooltip("Store axis result")] private SharedFloat storeFloat;

        private Player player;

        public override void OnAwake()
        {
            // Player index 0 is fixed, so this task always reads the first player's input.
            player = ReInput.players.GetPlayer(0);
        }

        public override TaskStatus OnUpdate()
        {
            float result;
            // Any axis value other than X reads the Vertical axis.
            if (axis == InputAxis.X)
            {
                result = player.GetAxis("Horizontal");
            } else
            {
                result = player.GetAxis("Vertical");
            }
            if (forceAbsolute.Value)
            {
                result = Mathf.Abs(result);
            }
            storeFloat.Value = result;

            return TaskStatus.Success;
        }
    }
}

/*
 * Sets the EventSystem's currently selected GameObject to the target on state entry, and an empty
 * target clears the selection.
 */
using UnityEngine.EventSystems;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("UI")]
	[Tooltip("Set the currently active selection.")]
	public class SetSelection : FsmStateAction 
	{
		[Tooltip("New active selection")]
		public FsmGameObject target;

		public override void Reset()
		{
			target = null;
		}

		public override void OnEnter()
		{
			if (target.Value != null) {
				EventSystem.current.SetSelectedGameObject(target.Value);
			} else {
				EventSystem.current.SetSelectedGameObject(null);
			}

			Finish();
		}
	}
}

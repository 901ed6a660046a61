/*
 * Finds a behavior tree component on a chosen or owning GameObject when the PlayMaker state is
 * entered, picks the one whose group matches the configured number, and writes a GameObject's
 * Transform into that tree's named SharedTransform variable. The action then finishes in the same
 * call.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;

namespace HutongGames.PlayMaker.Action
{
	[ActionCategory("Behavior Designer")]
	[Tooltip("Sync a specific Transform from a GameObject to a Behavior Designer SharedTransform")]
	public class SyncTransform : FsmStateAction
	{
		[RequiredField]
		[Tooltip("The GameObject that contains the behavior tree component")]
		public FsmGameObject behaviorTreeGameObject;
		
		[RequiredField]
		[Tooltip("The group of the behavior tree")]
		public int behaviorTreeGroup;
        
        [RequiredField]
        [Tooltip("Name of the specific transform to sync on the Behavior Tree")]
        public string behaviorTreeVariable;

        [Tooltip("Local variable to sync. Leave blank for self")]
        public FsmOwnerDefault syncTarget;

		private BehaviorTree behaviorTree;

		public override void Reset()
		{
			behaviorTreeGameObject = null;
			behaviorTreeGroup = 0;
			behaviorTreeVariable = null;
			syncTarget = null;
		}

		public override void OnEnter()
		{
			// When no GameObject is set, the FSM owner's components are searched instead.
			BehaviorTree[] behaviorTrees = behaviorTreeGameObject != null ? behaviorTreeGameObject.Value.GetComponents<BehaviorTree>() : base.Owner.GetComponents<BehaviorTree>();
			if (behaviorTrees != null && behaviorTrees.Length > 0) {
				// Start with the default behavior.
				behaviorTree = behaviorTrees[0];
				// Is there more than 1 behavior? Find the one that has the same group.
				if (behaviorTrees.Length > 1) {
					// The first tree whose Group equals behaviorTreeGroup wins, and the first
					// component found stays selected if none matches. For example, trees with
					// groups 0, 2, 2 and a wanted group of 2 select the second.
					for (int i = 0; i < behaviorTrees.Length; ++i) {
						if (behaviorTrees[i].Group != behaviorTreeGroup) {
							continue;
						}
						behaviorTree = behaviorTrees[i];
						break;
					}
				}
			}
            // The variable is looked up by name and cast with "as", so a variable of another type
            // gives null here.
            SharedTransform sharedTransform = behaviorTree.GetVariable(behaviorTreeVariable) as SharedTransform;
            GameObject go = this.Fsm.GetOwnerDefaultTarget(syncTarget);
            sharedTransform.Value = go.transform;

            Finish();
        }
	}
}

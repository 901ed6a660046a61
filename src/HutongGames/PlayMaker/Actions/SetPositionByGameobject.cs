/*
 * Moves one GameObject to the world position of another, either once on entry or every frame while
 * the state is active.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.Transform)]
    [Tooltip("Sets the Position of a Game Object with another GameObject")]
    public class SetPositionByGameobject : FsmStateAction
    {
        [RequiredField]
        [Tooltip("The GameObject to position.")]
        public FsmOwnerDefault gameObject;

        [RequiredField]
        [Tooltip("The GameObject to place the target at")]
        public FsmGameObject target;

        public FsmBool everyFrame;

        private Transform self;
        private Transform dest;

        public override void Reset()
        {
            gameObject = null;
            target = null;
            everyFrame = false;
        }

        public override void OnEnter()
        {
            // Both Transforms are cached on entry, so OnUpdate keeps following the same objects
            // even if the target variable changes later.
            self = Fsm.GetOwnerDefaultTarget(gameObject).transform;
            dest = target.Value.transform;

            if (!everyFrame.Value) {
                SetPos();

                // In every-frame mode Finish is never called, so the action keeps running until
                // the state exits.
                Finish();
            }
        }

        public override void OnUpdate()
        {
            if (everyFrame.Value) {
                SetPos();
            }

        }

        private void SetPos() {
            self.position = dest.position;
        }
    }
}

/*
 * Finds the first direct child of a GameObject that is active in the hierarchy, stores it in a
 * GameObject variable, and finishes at once.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory(ActionCategory.GameObject)]
    [Tooltip("Useful for ignoring inactive items")]

    public class GetFirstActiveChild : FsmStateAction
    {
        [RequiredField]
        [Tooltip("The GameObject to search.")]
        public FsmOwnerDefault gameObject;

        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("Store the result in a GameObject variable.")]
        public FsmGameObject storeResult;


        public override void Reset()
        {
            gameObject = null;
            storeResult = null;
        }

        public override void OnEnter()
        {

            Transform t = Fsm.GetOwnerDefaultTarget(gameObject).transform;

            // Iterating a Transform visits only its direct children in sibling order, and
            // storeResult keeps its previous value if none is active.
            foreach (Transform childTran in t) {
                GameObject child = childTran.gameObject;
                if (child.activeInHierarchy)
                {
                    storeResult.Value = child;
                    break;
                }
            }

            Finish();
        }

    }
}

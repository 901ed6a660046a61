/*
 * Reads the text of a UI InputField on the target GameObject, parses it as a float and stores it,
 * finishing in the same frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("UI")]
    [Tooltip("Get an input field as a float.")]
    public class GetInputFloat : FsmStateAction
    {
        [RequiredField]
        [CheckForComponent(typeof(InputField))]
        [Tooltip("New active selection")]
        public FsmGameObject target;

        [RequiredField]
        public FsmFloat storeFloat;

        public override void Reset()
        {
            target = null;
        }

        public override void OnEnter()
        {
            if (target.Value != null) {
                InputField inputField = target.Value.GetComponent<InputField>();
                if (inputField != null) {
                    float parsed;
                    // TryParse uses the current culture, and on empty or non-numeric text
                    // storeFloat is left unchanged rather than set to zero.
                    if (float.TryParse(inputField.text, out parsed)) {
                        storeFloat.Value = parsed;
                    }
                }
            }

            Finish();
        }
    }
}

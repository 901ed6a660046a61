/*
 * Scales a Vector2 variable once on state entry, first by a uniform factor and then by separate X
 * and Y factors, each applied only when set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Vector2")]
	[Tooltip("Multiply a Vector2 component")]
	public class MultiplyVector2 : FsmStateAction
	{
		[RequiredField]
		public FsmVector2 vector2;
		[Tooltip("If left blank, value will replace previous vector 2")]
		public FsmVector2 storeResult;
        [Tooltip("Multiply all values")]
		public FsmFloat multiply;
        [Tooltip("Multiply X only")]
        public FsmFloat multiplyX;
        [Tooltip("Multply Y only")]
        public FsmFloat multiplyY;
		
		public override void Reset()
		{
			vector2 = null;
			storeResult = null;
			multiply = null;
            multiplyX = null;
            multiplyY = null;
		}
		
		public override void OnEnter()
		{
            Vector2 v = vector2.Value;

            // Factors stack, so (2, 3) with multiply 2 and multiplyX 0.5 becomes (4, 6) and then
            // (2, 6).
            if (!multiply.IsNone) {
                v *= multiply.Value;
            }
            if (!multiplyX.IsNone) {
                v.x *= multiplyX.Value;
            }
            if (!multiplyY.IsNone) {
                v.y *= multiplyY.Value;
            }

            // Without a storeResult variable the input vector2 is overwritten in place.
            if (!storeResult.IsNone) {
                storeResult.Value = v;
            } else {
                vector2.Value = v;
            }
			
			Finish();
		}
	}
}

/*
 * Applies damage to the target's Stats component, passing the amount, a knockback force and the
 * source's Transform, then finishes at once.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Stats")]
	[Tooltip("Deal damage to a target")]
	public class ReceiveDamage : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(Stats))]
		[Tooltip("Who will damage be dealt to?")]
		public FsmGameObject target;

		[RequiredField]
		[Tooltip("How much damage to deal?")]
		public FsmInt damage;

		[RequiredField]
		[Tooltip("How much force applied to who was hit?")]
		public FsmVector2 force;

		[RequiredField]
		[Tooltip("Where has the damage been received from?")]
		public FsmGameObject source;

		public override void Reset()
		{
			target = null;
			force = null;
			// Damage defaults to one, and the int converts implicitly to an FsmInt.
			damage = 1;
			source = null;
		}


		public override void OnEnter() {
            Stats stats = target.Value.GetComponent<Stats>();
            if(stats!=null)
            {
                // The hit is passed with true and DamageSource.Default, and targets without Stats
                // are skipped.
                stats.ReceiveDamage(damage.Value, force.Value, source.Value.transform, true, DamageSource.Default);
            }
			Finish();
		}
    }
}

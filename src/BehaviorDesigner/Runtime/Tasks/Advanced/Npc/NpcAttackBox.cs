/*
 * Behavior tree action for an NPC attack. At start it primes a child HitBox with damage and
 * knock-back, launches the body with a velocity mirrored by the facing heading, and restarts the
 * attack animation state from its beginning. Updates keep the task running until the animator has
 * entered that state and then left it, which ends the attack with success. Components are looked
 * up once at awake and reused on every start.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.Npc
{
    [TaskDescription("Executes an attack animation with attack properties")]
    [TaskCategory("Advanced/Npc")]
    public class NpcAttackBox : Action
    {
        [SerializeField] private SharedInt baseDamage = 1;

        [SerializeField] private SharedGameObject graphics;
        [SerializeField] private SharedVector2 npcVelocity;
        [SerializeField] private SharedVector2 hitVelocity;
        [SerializeField] private SharedString animatorState;

        private Animator anim;
        private HitBox hitbox;
        private Flipper flip;
        private Rigidbody2D r2d;

        private bool startedPlaying;

        public override void OnAwake()
        {
            // Inactive children are searched too, so a hitbox that stays disabled until the attack
            // is still found; only the first match is used.
            HitBox[] hitboxes = transform.GetComponentsInChildren<HitBox>(true);
            if (hitboxes.Length > 0)
            {
                hitbox = hitboxes[0];
            }
            anim = graphics.Value.GetComponent<Animator>();
            flip = transform.GetComponent<Flipper>();
            r2d = GetComponent<Rigidbody2D>();
        }

        public override void OnStart()
        {
            hitbox.Clear();
            hitbox.hitForce = hitVelocity.Value;
            hitbox.damage = baseDamage.Value;

            Vector2 velocity = npcVelocity.Value;
            // Only x is mirrored: an npcVelocity of (3, 2) with a heading of -1 becomes (-3, 2).
            velocity.x *= flip.GetHeading();
            r2d.velocity = velocity;

            anim.Play(animatorState.Value, -1, 0.0f);
            startedPlaying = false;
        }

        public override TaskStatus OnUpdate()
        {
            AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
            // Play may not show in the state info on the same frame, so the task first waits to
            // see the state before a later mismatch can count as the end.
            if (!startedPlaying)
            {
                if (info.IsName(animatorState.Value))
                {
                    startedPlaying = true;
                }
                return TaskStatus.Running;
            }

            if (!info.IsName(animatorState.Value))
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Running;
        }
    }
}

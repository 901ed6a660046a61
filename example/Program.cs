/*
 * Drives each task and action of the project once in a hand-built scene and prints its result
 * beside the input. Behavior Designer tasks are configured with Set by name and run by Run on a
 * GameObject, some with a callback after each tick. PlayMaker actions come from Host.Action and
 * are called through OnEnter and OnUpdate. The objects carry over between steps, so later prints
 * depend on earlier ones: the slime's health, the disabled Sword, the bat's position and the
 * static activeUnits list.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Advanced.Flip;
using BehaviorDesigner.Runtime.Tasks.Advanced.Math;
using BehaviorDesigner.Runtime.Tasks.Advanced.Npc;
using BehaviorDesigner.Runtime.Tasks.Advanced.PlayerInput;
using BehaviorDesigner.Runtime.Tasks.Advanced.UnityBehaviour;
using BehaviorDesigner.Runtime.Tasks.Advanced.UnityGameObject;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Action;
using HutongGames.PlayMaker.Actions;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// A small scene: a knight with a sword and graphics, a slime to hit, a bat that moves, a cave
// encounter and some UI. Each script runs once from its start and prints what it gave back.
SharedFloat number = new SharedFloat();
// number is reused as the store for GetAxis, so each value is printed right after its task.
new FloatAbsolute().Set("floatTarget", (SharedFloat)(-3.5f)).Set("storeFloat", number).Run(new GameObject("Math"));
Console.WriteLine($"FloatAbsolute: -3.5 -> {number.Value}");

// The axis is set before the task reads it; with forceAbsolute the expected value is 0.7.
ReInput.players.GetPlayer(0).SetAxis("Horizontal", -0.7f);
new GetAxis().Set("axis", InputAxis.X).Set("forceAbsolute", new SharedBool { Value = true }).Set("storeFloat", number).Run(new GameObject("Input"));
Console.WriteLine($"GetAxis: Horizontal -0.7, forceAbsolute -> {number.Value}");

// Sword is the knight's first child and Graphics its second; that order decides what
// GetFirstActiveChild finds later.
GameObject knight = new GameObject("Knight", typeof(Flipper), typeof(Rigidbody2D));
Flipper flipper = knight.GetComponent<Flipper>();
GameObject sword = new GameObject("Sword", typeof(HitBox));
sword.transform.parent = knight.transform;
GameObject graphics = new GameObject("Graphics", typeof(Animator));
graphics.transform.parent = knight.transform;
GameObject slime = new GameObject("Slime", typeof(Stats), typeof(Collider2D), typeof(Rigidbody2D));
slime.transform.position = new Vector3(3, 0);

new FlipperFaceTarget().Set("target", new SharedTransform { Value = slime.transform }).Run(knight);
Console.WriteLine($"FlipperFaceTarget: target at x 3 -> heading {flipper.GetHeading()}, scale x {knight.transform.localScale.x}");

// With scale x set to -1 by hand, UpdateDirection makes the heading -1; the slime moves to x -2,
// the side the knight now faces.
knight.transform.localScale = new Vector3(-1, 1, 1);
slime.transform.position = new Vector3(-2, 0);
new UpdateDirection().Run(knight);
Console.WriteLine($"UpdateDirection: scale x -1 -> heading {flipper.GetHeading()}");

Animator animator = graphics.GetComponent<Animator>();
// Expected, as in the task test: heading -1 mirrors npcVelocity (4, 2) to (-4, 2). Damage 3 lands
// once despite two contacts, so health 10 becomes 7. The slime, left of the knight, is pushed to
// (-5, 1).
TaskStatus attack = new NpcAttackBox().Set("baseDamage", (SharedInt)3)
    .Set("graphics", new SharedGameObject { Value = graphics })
    .Set("npcVelocity", new SharedVector2 { Value = new Vector2(4, 2) })
    .Set("hitVelocity", new SharedVector2 { Value = new Vector2(5, 1) })
    .Set("animatorState", new SharedString { Value = "Attack" })
    .Run(knight, afterTick: () =>
    {
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Attack"))
        {
            // The swing touches the slime on two frames, then the clip ends.
            sword.SendMessage("OnTriggerEnter2D", slime.GetComponent<Collider2D>());
            sword.SendMessage("OnTriggerEnter2D", slime.GetComponent<Collider2D>());
            // Playing Idle ends the Attack state, which lets the task stop running.
            animator.Play("Idle", -1, 0);
        }
    });
Console.WriteLine($"NpcAttackBox: damage 3, npcVelocity (4, 2), heading -1, two contacts -> {attack}, velocity {knight.GetComponent<Rigidbody2D>().velocity}, slime health {slime.GetComponent<Stats>().health}, slime pushed {slime.GetComponent<Rigidbody2D>().velocity}");

// This must come before GetFirstActiveChild, which is expected to skip the disabled Sword and
// return Graphics.
new SetIsActive().Set("childObject", new SharedString { Value = "Sword" }).Set("setEnabled", new SharedBool { Value = false }).Run(knight);
Console.WriteLine($"SetIsActive: Sword, false -> Sword active {sword.activeSelf}");

// From the seeker at x 0 the coins lie 8, 4 and 40 away; 40 exceeds maxDistance 10, so the nearest
// is Coin at 4.
foreach (float x in new[] { 8f, 4f, 40f })
{
    new GameObject($"Coin at {x}") { tag = "Coin" }.transform.position = new Vector3(x, 0);
}
SharedTransform nearest = new SharedTransform();
TaskStatus found = new GetNearestTag().Set("tag", new SharedString { Value = "Coin" }).Set("maxDistance", (SharedFloat)10).Set("storeTransform", nearest).Run(new GameObject("Seeker"));
Console.WriteLine($"GetNearestTag: Coin at 8, 4 and 40, maxDistance 10 -> {found}, {nearest.Value.gameObject.name}");

GameObject bat = new GameObject("Bat", typeof(Enemy.PhysicsMoveController), typeof(Rigidbody2D));
GameObject perch = new GameObject("Perch");
perch.transform.position = new Vector3(10, 0);
TaskStatus moved = new PhysicsMoveToTarget().Set("target", new SharedTransform { Value = perch.transform }).Set("stopDistance", (SharedFloat)1).Run(bat);
Console.WriteLine($"PhysicsMoveToTarget: from x 0 to 10, stopDistance 1 -> {moved} at x {bat.transform.position.x}");

// Both bounds start where the move left the bat and widen after each of the 20 ticks.
float minX = bat.transform.position.x, maxX = minX;
TaskStatus wander = new PhysicsWander().Set("maxDistance", (SharedFloat)2).Run(bat, 20, () =>
{
    minX = Math.Min(minX, bat.transform.position.x);
    maxX = Math.Max(maxX, bat.transform.position.x);
});
Console.WriteLine($"PhysicsWander: around x 9, maxDistance 2, 20 ticks -> {wander}, between x {minX} and {maxX}");

// activeUnits is static. The alarm holds for any active unit, so it is true even when run on the
// knight, while UpdateEncounterStatus asks the goblin's parent container.
GameObject cave = new GameObject("Cave", typeof(EncounterContainer));
GameObject goblin = new GameObject("Goblin");
goblin.transform.parent = cave.transform;
EncounterContainer.activeUnits.Add(goblin);
SharedBool alarm = new SharedBool();
new UpdateAlarmStatus().Set("alarmStatus", alarm).Run(knight);
Console.WriteLine($"UpdateAlarmStatus: Goblin active -> {alarm.Value}");
SharedBool encounterStatus = new SharedBool();
new UpdateEncounterStatus().Set("status", encounterStatus).Run(goblin);
Console.WriteLine($"UpdateEncounterStatus: Goblin in Cave active -> {encounterStatus.Value}");

// GetComponents keeps the order of adding, so index 1 below is the group 1 tree. With no
// syncTarget, the owner, the knight, is written there.
GameObject brain = new GameObject("Brain");
foreach (int group in new[] { 0, 1 })
{
    BehaviorTree tree = brain.AddComponent<BehaviorTree>();
    tree.Group = group;
    tree.SetVariable("Target", new SharedTransform());
}
SyncTransform sync = Host.Action<SyncTransform>(knight);
sync.behaviorTreeGameObject = new FsmGameObject { Value = brain };
sync.behaviorTreeGroup = 1;
sync.behaviorTreeVariable = "Target";
sync.OnEnter();
Console.WriteLine($"SyncTransform: owner Knight, group 1 -> {((SharedTransform)brain.GetComponents<BehaviorTree>()[1].GetVariable("Target")).Value.gameObject.name}");

GetFirstActiveChild firstChild = Host.Action<GetFirstActiveChild>(knight);
firstChild.storeResult = new FsmGameObject();
firstChild.OnEnter();
Console.WriteLine($"GetFirstActiveChild: Sword inactive, Graphics -> {firstChild.storeResult.Value.name}");

GameObject field = new GameObject("Field", typeof(InputField));
field.GetComponent<InputField>().text = "12.5";
GetInputFloat input = Host.Action<GetInputFloat>(field);
input.target = new FsmGameObject { Value = field };
input.storeFloat = new FsmFloat();
input.OnEnter();
Console.WriteLine($"GetInputFloat: \"12.5\" -> {input.storeFloat.Value}");

// Worked: (1, 1) times 2 is (2, 2), and x times 3 gives (6, 2); multiplyY is IsNone. vector2 keeps
// (1, 1) since storeResult is set.
MultiplyVector2 multiply = Host.Action<MultiplyVector2>(knight);
multiply.vector2 = new FsmVector2 { Value = new Vector2(1, 1) };
multiply.storeResult = new FsmVector2();
multiply.multiply = new FsmFloat { Value = 2 };
multiply.multiplyX = new FsmFloat { Value = 3 };
multiply.multiplyY = new FsmFloat { IsNone = true };
multiply.OnEnter();
Console.WriteLine($"MultiplyVector2: (1, 1) * 2, x * 3 -> {multiply.storeResult.Value}");

// damage is left unset; the label takes it as 1. The knight at x 0 is right of the slime at -2, so
// the force (3, 1) is expected to push the slime to (-3, 1).
ReceiveDamage damage = Host.Action<ReceiveDamage>(knight);
damage.target = new FsmGameObject { Value = slime };
damage.force = new FsmVector2 { Value = new Vector2(3, 1) };
damage.source = new FsmGameObject { Value = knight };
damage.OnEnter();
Console.WriteLine($"ReceiveDamage: 1 to Slime -> health {slime.GetComponent<Stats>().health}, pushed {slime.GetComponent<Rigidbody2D>().velocity}");

// OnEnter copies the bat's position, and because everyFrame is set, OnUpdate copies it again after
// the bat moves, leaving the knight at (20, 5, 0).
SetPositionByGameobject follow = Host.Action<SetPositionByGameobject>(knight);
follow.target = new FsmGameObject { Value = bat };
follow.everyFrame = true;
follow.OnEnter();
bat.transform.position = new Vector3(20, 5);
follow.OnUpdate();
Console.WriteLine($"SetPositionByGameobject: follow Bat every frame -> Knight at {knight.transform.position}");

// EventSystem.current is static and must be set before the action selects through it.
EventSystem.current = new GameObject("EventSystem").AddComponent<EventSystem>();
SetSelection select = Host.Action<SetSelection>(field);
select.target = new FsmGameObject { Value = field };
select.OnEnter();
Console.WriteLine($"SetSelection: Field -> selected {EventSystem.current.currentSelectedGameObject.name}");

GameObject door = new GameObject("Door", typeof(PlayMakerFSM));
GameObject lever = new GameObject("Lever", typeof(PlayMakerSwitchMonitor));
lever.GetComponent<PlayMakerSwitchMonitor>().Set("switchTarget", door.GetComponent<PlayMakerFSM>());
lever.SendMessage("OnSwitchEnter");
lever.SendMessage("OnSwitchExit");
Console.WriteLine($"PlayMakerSwitchMonitor: OnSwitchEnter, OnSwitchExit -> Door FSM got {string.Join(", ", door.GetComponent<PlayMakerFSM>().Fsm.ReceivedEvents)}");

/*
 * Checks the Behavior Designer tasks and provides the At and ChildOf helpers that the other test
 * classes import. Each test sets a task's fields with Set by name and runs it on a unit with Run,
 * some with a tick cap and a callback after each tick. It then asserts on the returned TaskStatus,
 * on the shared variable the task wrote or on the scene.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Advanced.Flip;
using BehaviorDesigner.Runtime.Tasks.Advanced.Math;
using BehaviorDesigner.Runtime.Tasks.Advanced.Npc;
using BehaviorDesigner.Runtime.Tasks.Advanced.PlayerInput;
using BehaviorDesigner.Runtime.Tasks.Advanced.UnityBehaviour;
using BehaviorDesigner.Runtime.Tasks.Advanced.UnityGameObject;
using Rewired;
using UnityEngine;
using Xunit;

// EncounterContainer.activeUnits is shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TaskTests
{
    /// <summary>
    /// Every unit is named Unit and placed at (x, 0), so tests tell units apart by reference and
    /// position.
    /// </summary>
    internal static GameObject At(float x, params System.Type[] components)
    {
        GameObject go = new GameObject("Unit", components);
        go.transform.position = new Vector3(x, 0);
        return go;
    }

    /// <summary>
    /// Children keep the order they were attached in, which the child lookups rely on.
    /// </summary>
    internal static GameObject ChildOf(GameObject parent, string name, params System.Type[] components)
    {
        GameObject child = new GameObject(name, components);
        child.transform.parent = parent.transform;
        return child;
    }

    [Fact]
    public void FloatAbsoluteStoresTheMagnitude()
    {
        SharedFloat store = new SharedFloat();
        new FloatAbsolute().Set("floatTarget", (SharedFloat)(-3.5f)).Set("storeFloat", store).Run(At(0));
        Assert.Equal(3.5f, store.Value);
    }

    [Fact]
    public void GetAxisReadsTheVerticalAxisMadeNonNegative()
    {
        // Horizontal gets a different value, so reading the wrong axis would not give 0.4.
        ReInput.players.GetPlayer(0).SetAxis("Horizontal", 0.9f);
        ReInput.players.GetPlayer(0).SetAxis("Vertical", -0.4f);
        SharedFloat store = new SharedFloat();
        new GetAxis().Set("axis", InputAxis.Y).Set("forceAbsolute", new SharedBool { Value = true }).Set("storeFloat", store).Run(At(0));
        Assert.Equal(0.4f, store.Value);
    }

    [Fact]
    public void FlipperFaceTargetTurnsTowardTheTarget()
    {
        GameObject unit = At(0, typeof(Flipper));
        // Scale x 2 with the target to the left is expected to become -2: the flip keeps the
        // magnitude.
        unit.transform.localScale = new Vector3(2, 1, 1);
        new FlipperFaceTarget().Set("target", new SharedTransform { Value = At(-4).transform }).Run(unit);
        Assert.Equal(-1, unit.GetComponent<Flipper>().GetHeading());
        Assert.Equal(-2, unit.transform.localScale.x);
    }

    [Fact]
    public void UpdateDirectionFollowsTheScaleAndSucceedsWithoutFlipper()
    {
        GameObject unit = At(0, typeof(Flipper));
        unit.transform.localScale = new Vector3(-1, 1, 1);
        Assert.Equal(TaskStatus.Success, new UpdateDirection().Run(unit));
        Assert.Equal(-1, unit.GetComponent<Flipper>().GetHeading());
        // A unit without Flipper still yields Success.
        Assert.Equal(TaskStatus.Success, new UpdateDirection().Run(At(0)));
    }

    [Fact]
    public void NpcAttackBoxSwingsUntilTheStateEndsAndHitsOncePerSwing()
    {
        GameObject unit = At(0, typeof(Flipper), typeof(Rigidbody2D));
        // Heading -1 is set before the task starts, through the scale and UpdateDirection.
        unit.transform.localScale = new Vector3(-1, 1, 1);
        unit.GetComponent<Flipper>().UpdateDirection();
        GameObject sword = ChildOf(unit, "Sword", typeof(HitBox));
        sword.SetActive(false);
        Animator animator = ChildOf(unit, "Graphics", typeof(Animator)).GetComponent<Animator>();
        GameObject victim = At(-1, typeof(Stats), typeof(Collider2D), typeof(Rigidbody2D));
        NpcAttackBox attack = new NpcAttackBox().Set("baseDamage", (SharedInt)3)
            .Set("graphics", new SharedGameObject { Value = animator.gameObject })
            .Set("npcVelocity", new SharedVector2 { Value = new Vector2(4, 2) })
            .Set("hitVelocity", new SharedVector2 { Value = new Vector2(5, 1) })
            .Set("animatorState", new SharedString { Value = "Attack" });
        // The callback plays Idle on every tick, and the test expects it to run twice before the
        // task ends, with 10 as the cap.
        int ticks = 0;
        Assert.Equal(TaskStatus.Success, attack.Run(unit, 10, () =>
        {
            ticks++;
            // Two contacts in one tick hit once: health 10 - 3 = 7.
            sword.SendMessage("OnTriggerEnter2D", victim.GetComponent<Collider2D>());
            sword.SendMessage("OnTriggerEnter2D", victim.GetComponent<Collider2D>());
            animator.Play("Idle", -1, 0);
        }));
        Assert.Equal(2, ticks);
        // Heading -1 mirrors npcVelocity (4, 2) to (-4, 2) and hitVelocity (5, 1) to (-5, 1) for
        // the victim on the left.
        Assert.Equal(new Vector2(-4, 2), unit.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(10 - 3, victim.GetComponent<Stats>().health);
        Assert.Equal(new Vector2(-5, 1), victim.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void SetIsActiveSwitchesTheNamedChild()
    {
        GameObject unit = At(0);
        GameObject shield = ChildOf(unit, "Shield");
        new SetIsActive().Set("childObject", new SharedString { Value = "Shield" }).Set("setEnabled", new SharedBool { Value = false }).Run(unit);
        Assert.False(shield.activeSelf);
    }

    [Fact]
    public void SetIsActiveWithAMissingChildSucceedsDoingNothing()
    {
        GameObject unit = At(0);
        SetIsActive task = new SetIsActive().Set("childObject", new SharedString { Value = "Nothing" }).Set("setEnabled", new SharedBool { Value = false });
        Assert.Equal(TaskStatus.Success, task.Run(unit));
        // A missed lookup changes nothing, not even the unit itself.
        Assert.True(unit.activeSelf);
    }

    static TaskStatus Nearest(string tag, float maxDistance, SharedTransform store)
    {
        return new GetNearestTag().Set("tag", new SharedString { Value = tag }).Set("maxDistance", (SharedFloat)maxDistance).Set("storeTransform", store).Run(At(0));
    }

    [Fact]
    public void GetNearestTagStoresTheNearestTaggedObject()
    {
        GameObject near = At(-3);
        // The tag is unique to this test because tagged objects from other tests stay findable;
        // from x 0, -3 is nearer than 5.
        near.tag = At(5).tag = "Gem";
        SharedTransform store = new SharedTransform();
        Assert.Equal(TaskStatus.Success, Nearest("Gem", 10, store));
        Assert.Same(near.transform, store.Value);
    }

    [Fact]
    public void GetNearestTagFailsWithNothingWithinMaxDistance()
    {
        // At distance 100, beyond maxDistance 10, the task fails and leaves the store null.
        At(100).tag = "Far";
        SharedTransform store = new SharedTransform();
        Assert.Equal(TaskStatus.Failure, Nearest("Far", 10, store));
        Assert.Null(store.Value);
    }

    [Fact]
    public void PhysicsMoveToTargetRunsUntilWithinStopDistance()
    {
        GameObject unit = At(0, typeof(Enemy.PhysicsMoveController), typeof(Rigidbody2D));
        PhysicsMoveToTarget task = new PhysicsMoveToTarget().Set("target", new SharedTransform { Value = At(10).transform }).Set("stopDistance", (SharedFloat)1);
        Assert.Equal(TaskStatus.Success, task.Run(unit));
        // Target 10 with stopDistance 1: expected to stop between 9 and 9.5.
        Assert.InRange(unit.transform.position.x, 9, 9.5f);
        // With no target set and no mover on the unit, the task is expected to succeed.
        Assert.Equal(TaskStatus.Success, new PhysicsMoveToTarget().Run(At(0)));
    }

    [Fact]
    public void PhysicsWanderTurnsAroundAtMaxDistanceOnBothSides()
    {
        GameObject unit = At(4, typeof(Enemy.PhysicsMoveController), typeof(Rigidbody2D));
        float min = 4, max = 4;
        TaskStatus status = new PhysicsWander().Set("maxDistance", (SharedFloat)2).Run(unit, 30, () =>
        {
            min = System.Math.Min(min, unit.transform.position.x);
            max = System.Math.Max(max, unit.transform.position.x);
        });
        // Started at 4 with maxDistance 2, the unit should reach about 6 on the right and 2 on the
        // left. After 30 ticks the task is expected still to report Running.
        Assert.Equal(TaskStatus.Running, status);
        Assert.InRange(max, 6, 6.5f);
        Assert.InRange(min, 1.5f, 2);
    }

    [Fact]
    public void UpdateAlarmStatusTellsWhetherAnyUnitIsActive()
    {
        SharedBool alarm = new SharedBool();
        // activeUnits is static and other tests fill it, so it is cleared first.
        EncounterContainer.activeUnits.Clear();
        new UpdateAlarmStatus().Set("alarmStatus", alarm).Run(At(0));
        Assert.False(alarm.Value);
        // Any active unit raises the alarm, even one outside every container.
        EncounterContainer.activeUnits.Add(At(0));
        new UpdateAlarmStatus().Set("alarmStatus", alarm).Run(At(0));
        Assert.True(alarm.Value);
    }

    [Fact]
    public void UpdateEncounterStatusAsksTheParentEncounter()
    {
        // The goblin's parent holds the EncounterContainer the task asks.
        GameObject unit = ChildOf(At(0, typeof(EncounterContainer)), "Goblin");
        EncounterContainer.activeUnits.Add(unit);
        SharedBool status = new SharedBool();
        new UpdateEncounterStatus().Set("status", status).Run(unit);
        Assert.True(status.Value);
    }
}

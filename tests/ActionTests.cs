/*
 * Checks the PlayMaker actions. Each test builds objects with the At and ChildOf helpers of
 * TaskTests and gets an action bound to an owner from Host.Action. It then fills the action's Fsm
 * fields, calls OnEnter (and OnUpdate for per-frame cases) and asserts on the scene or on
 * Finished. The static helpers below set up the repeated cases, so each test varies one input.
 */
using BehaviorDesigner.Runtime;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Action;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static TaskTests;

public class ActionTests
{
    /// <summary>
    /// Returns the tree's own variable, so a test can check with Assert.Same which tree the action
    /// wrote.
    /// </summary>
    static SharedTransform AddTree(GameObject go, int group)
    {
        BehaviorTree tree = go.AddComponent<BehaviorTree>();
        tree.Group = group;
        SharedTransform variable = new SharedTransform();
        tree.SetVariable("Target", variable);
        return variable;
    }

    /// <summary>
    /// Trees come from a separate object, so the owner and the tree holder can differ.
    /// </summary>
    static SyncTransform Sync(GameObject owner, GameObject trees, int group)
    {
        SyncTransform sync = Host.Action<SyncTransform>(owner);
        sync.behaviorTreeGameObject = new FsmGameObject { Value = trees };
        sync.behaviorTreeGroup = group;
        sync.behaviorTreeVariable = "Target";
        return sync;
    }

    [Fact]
    public void SyncTransformWritesTheOwnerIntoTheTree()
    {
        GameObject owner = At(0);
        SharedTransform target = AddTree(owner, 0);
        SyncTransform sync = Sync(owner, owner, 0);
        sync.OnEnter();
        Assert.Same(owner.transform, target.Value);
        Assert.True(sync.Finished);
    }

    [Fact]
    public void SyncTransformPicksTheTreeOfItsGroupElseTheFirst()
    {
        GameObject trees = At(0), other = At(1);
        SharedTransform first = AddTree(trees, 0), second = AddTree(trees, 2);
        // Group 2 matches the second tree, and syncTarget makes the action write other rather than
        // its owner at x 2.
        SyncTransform sync = Sync(At(2), trees, 2);
        sync.syncTarget = new FsmOwnerDefault { GameObject = other };
        sync.OnEnter();
        Assert.Same(other.transform, second.Value);
        GameObject owner = At(3);
        // No tree has group 7, so the first tree is written, with the owner since syncTarget is
        // unset.
        Sync(owner, trees, 7).OnEnter();
        Assert.Same(owner.transform, first.Value);
    }

    [Fact]
    public void GetFirstActiveChildSkipsInactiveChildren()
    {
        GameObject parent = At(0);
        // The inactive first child is skipped, and the later active child shows the search stops
        // at the first match.
        ChildOf(parent, "Off").SetActive(false);
        GameObject on = ChildOf(parent, "On");
        ChildOf(parent, "Later");
        GetFirstActiveChild action = Host.Action<GetFirstActiveChild>(parent);
        action.storeResult = new FsmGameObject();
        action.OnEnter();
        Assert.Same(on, action.storeResult.Value);
    }

    static FsmFloat ReadInput(string text)
    {
        GameObject field = At(0, typeof(InputField));
        field.GetComponent<InputField>().text = text;
        GetInputFloat action = Host.Action<GetInputFloat>(field);
        action.target = new FsmGameObject { Value = field };
        // Starting at -1 lets the empty-text test tell an untouched value from a parsed one.
        action.storeFloat = new FsmFloat { Value = -1 };
        action.OnEnter();
        return action.storeFloat;
    }

    [Fact]
    public void GetInputFloatParsesTheText()
    {
        Assert.Equal(42f, ReadInput("42").Value);
    }

    [Fact]
    public void GetInputFloatLeavesTheValueForEmptyText()
    {
        Assert.Equal(-1f, ReadInput("").Value);
    }

    static MultiplyVector2 Multiply(FsmVector2 storeResult)
    {
        // Worked: (1, 2) times 2 is (2, 4), x times 3 gives (6, 4), and multiplyY is IsNone, so y
        // stays 4.
        MultiplyVector2 action = Host.Action<MultiplyVector2>(At(0));
        action.vector2 = new FsmVector2 { Value = new Vector2(1, 2) };
        action.storeResult = storeResult;
        action.multiply = new FsmFloat { Value = 2 };
        action.multiplyX = new FsmFloat { Value = 3 };
        action.multiplyY = new FsmFloat { IsNone = true };
        action.OnEnter();
        return action;
    }

    [Fact]
    public void MultiplyVector2StoresTheProduct()
    {
        MultiplyVector2 action = Multiply(new FsmVector2());
        Assert.Equal(new Vector2(6, 4), action.storeResult.Value);
        Assert.Equal(new Vector2(1, 2), action.vector2.Value);
    }

    [Fact]
    public void MultiplyVector2WithoutStoreResultWritesInPlace()
    {
        // With storeResult IsNone, the product is written back into vector2.
        Assert.Equal(new Vector2(6, 4), Multiply(new FsmVector2 { IsNone = true }).vector2.Value);
    }

    [Fact]
    public void ReceiveDamageHurtsTheTargetsStatsOnly()
    {
        // The bystander has neither Stats nor Rigidbody2D, and the action must still finish on it.
        GameObject victim = At(0, typeof(Stats), typeof(Rigidbody2D)), bystander = At(0);
        foreach (GameObject target in new[] { victim, bystander })
        {
            ReceiveDamage action = Host.Action<ReceiveDamage>(target);
            action.target = new FsmGameObject { Value = target };
            action.damage = 4;
            action.force = new FsmVector2 { Value = new Vector2(3, 1) };
            action.source = new FsmGameObject { Value = At(-1) };
            action.OnEnter();
            Assert.True(action.Finished);
        }
        // Health is 10 less damage 4. The source at x -1 is left of the victim at 0, so the force
        // pushes it right, unchanged.
        Assert.Equal(10 - 4, victim.GetComponent<Stats>().health);
        Assert.Equal(new Vector2(3, 1), victim.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void SetPositionByGameobjectMovesOnceOrEveryFrame()
    {
        GameObject self = At(0), target = At(5);
        SetPositionByGameobject once = Host.Action<SetPositionByGameobject>(self);
        once.target = new FsmGameObject { Value = target };
        once.OnEnter();
        Assert.Equal(5, self.transform.position.x);
        Assert.True(once.Finished);

        SetPositionByGameobject follow = Host.Action<SetPositionByGameobject>(self);
        follow.target = once.target;
        follow.everyFrame = true;
        follow.OnEnter();
        target.transform.position = new Vector3(8, 1);
        // everyFrame keeps the action running, and OnUpdate copies the target's new position.
        follow.OnUpdate();
        Assert.Equal(new Vector3(8, 1), self.transform.position);
        Assert.False(follow.Finished);
    }

    [Fact]
    public void SetSelectionSelectsTheTargetAndClearsWithoutOne()
    {
        // EventSystem.current is static, so each test assigns its own before selecting.
        EventSystem.current = At(0).AddComponent<EventSystem>();
        GameObject button = At(0);
        SetSelection select = Host.Action<SetSelection>(button);
        select.target = new FsmGameObject { Value = button };
        select.OnEnter();
        Assert.Same(button, EventSystem.current.currentSelectedGameObject);
        // With no target set, the selection is expected to clear.
        select.target = new FsmGameObject();
        select.OnEnter();
        Assert.Null(EventSystem.current.currentSelectedGameObject);
    }

    [Fact]
    public void PlayMakerSwitchMonitorRelaysSwitchMessages()
    {
        GameObject door = At(0, typeof(PlayMakerFSM)), lever = At(0, typeof(PlayMakerSwitchMonitor));
        lever.GetComponent<PlayMakerSwitchMonitor>().Set("switchTarget", door.GetComponent<PlayMakerFSM>());
        lever.SendMessage("OnSwitchEnter");
        lever.SendMessage("OnSwitchExit");
        // The FSM records the events in the order the messages arrived.
        Assert.Equal(new[] { "OnSwitchEnter", "OnSwitchExit" }, door.GetComponent<PlayMakerFSM>().Fsm.ReceivedEvents);
    }
}

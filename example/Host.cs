using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// Does the hosts' part: sets serialized fields as Unity's serializer does, ticks tasks as Behavior
/// Designer does, enters actions as PlayMaker does and moves bodies as the physics engine does.
/// </summary>
public static class Host
{
    public const float Step = 0.1f;

    /// <summary>Sets a serialized field, private ones included.</summary>
    public static T Set<T>(this T target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }

    /// <summary>
    /// OnAwake, OnStart, then OnUpdate ticks until the task stops returning Running (at most
    /// ticks); after each tick, afterTick runs and the unit's Rigidbody2D moves by its velocity.
    /// </summary>
    public static TaskStatus Run(this Task task, GameObject unit, int ticks = 100, System.Action afterTick = null)
    {
        task.gameObject = unit;
        task.OnAwake();
        task.OnStart();
        TaskStatus status = TaskStatus.Running;
        for (int i = 0; i < ticks && status == TaskStatus.Running; i++)
        {
            status = task.OnUpdate();
            afterTick?.Invoke();
            Rigidbody2D body = unit.GetComponent<Rigidbody2D>();
            if (body != null)
            {
                Vector3 p = unit.transform.position;
                unit.transform.position = new Vector3(p.x + body.velocity.x * Step, p.y + body.velocity.y * Step, p.z);
            }
        }
        return status;
    }

    /// <summary>An action of an FSM on owner, after the editor's Reset; its fields come next.</summary>
    public static T Action<T>(GameObject owner) where T : FsmStateAction, new()
    {
        T action = new T { Fsm = new Fsm { Owner = owner } };
        action.Reset();
        return action;
    }
}

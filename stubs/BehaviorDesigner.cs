// Stand-in for the Behavior Designer runtime: shared variables, the behavior tree component that
// holds them by name, and the task base classes with the calls a host makes (OnAwake, OnStart,
// OnUpdate, OnReset). No tree execution; the host ticks tasks itself.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable { }

    public class SharedVariable<T> : SharedVariable
    {
        public T Value { get; set; }
    }

    public class SharedBool : SharedVariable<bool> { }
    public class SharedString : SharedVariable<string> { }
    public class SharedTransform : SharedVariable<Transform> { }
    public class SharedGameObject : SharedVariable<GameObject> { }
    public class SharedVector2 : SharedVariable<Vector2> { }

    public class SharedInt : SharedVariable<int>
    {
        public static implicit operator SharedInt(int value) => new SharedInt { Value = value };
    }

    public class SharedFloat : SharedVariable<float>
    {
        public static implicit operator SharedFloat(float value) => new SharedFloat { Value = value };
    }

    public class BehaviorTree : MonoBehaviour
    {
        private readonly Dictionary<string, SharedVariable> variables = new Dictionary<string, SharedVariable>();

        public int Group;
        public SharedVariable GetVariable(string name) => variables.GetValueOrDefault(name);
        public void SetVariable(string name, SharedVariable variable) => variables[name] = variable;
    }
}

namespace BehaviorDesigner.Runtime.Tasks
{
    /// <summary>
    /// Behavior Designer's TaskStatus also has Inactive as its first value; this stub has only
    /// Failure, Success and Running, so Failure is the default here.
    /// </summary>
    public enum TaskStatus { Failure, Success, Running }

    public abstract class Task
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public virtual void OnAwake() { }
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() => TaskStatus.Success;
        public virtual void OnReset() { }
    }

    public abstract class Action : Task { }

    public class TaskDescriptionAttribute : Attribute
    {
        public TaskDescriptionAttribute(string description) { }
    }

    public class TaskCategoryAttribute : Attribute
    {
        public TaskCategoryAttribute(string category) { }
    }

    public class RequiredFieldAttribute : Attribute { }
}

// Stand-in for PlayMaker: the state action base class with the calls a host makes (Reset, OnEnter,
// OnUpdate), the FSM that owns it and records the events sent to it, the Fsm variables and the
// attributes the actions carry. No state machine runs; the host drives actions itself.
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; set; }
        public GameObject Owner => Fsm.Owner;
        public bool Finished { get; private set; }
        public void Finish() => Finished = true;

        public virtual void Reset() { }
        public virtual void OnEnter() { }
        public virtual void OnUpdate() { }
    }

    public class Fsm
    {
        public GameObject Owner { get; set; }
        public List<string> ReceivedEvents { get; } = new List<string>();

        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault) => ownerDefault?.GameObject ?? Owner;
        public void Event(string eventName) => ReceivedEvents.Add(eventName);
    }

    /// <summary>Names a GameObject, or none for the FSM's owner.</summary>
    public class FsmOwnerDefault
    {
        public GameObject GameObject { get; set; }
    }

    public class FsmVariable<T>
    {
        public T Value { get; set; }
        public bool IsNone { get; set; }
    }

    public class FsmGameObject : FsmVariable<GameObject> { }
    public class FsmFloat : FsmVariable<float> { }
    public class FsmVector2 : FsmVariable<Vector2> { }

    public class FsmInt : FsmVariable<int>
    {
        public static implicit operator FsmInt(int value) => new FsmInt { Value = value };
    }

    public class FsmBool : FsmVariable<bool>
    {
        public static implicit operator FsmBool(bool value) => new FsmBool { Value = value };
    }

    public enum ActionCategory { GameObject, Transform }
    public enum UIHint { Variable }

    public class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category) { }
        public ActionCategoryAttribute(ActionCategory category) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class UIHintAttribute : Attribute
    {
        public UIHintAttribute(UIHint hint) { }
    }

    public class CheckForComponentAttribute : Attribute
    {
        public CheckForComponentAttribute(Type type) { }
    }

    public class RequiredFieldAttribute : Attribute { }
}

public class PlayMakerFSM : MonoBehaviour
{
    private Fsm fsm;
    public Fsm Fsm => fsm ??= new Fsm { Owner = gameObject };
}

/*
 * Selects which of two input axes a task reads, X or Y.
 */
namespace BehaviorDesigner.Runtime.Tasks.Advanced.PlayerInput
{
    public enum InputAxis
    {
        X,
        Y
    }
}

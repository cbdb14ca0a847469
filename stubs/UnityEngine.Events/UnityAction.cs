// Stand-in for Unity's UnityEngine.Events.UnityAction delegates (this project's engine stand-in; see README).
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);
}

// Stand-in for Unity's script attributes, LayerMask, AndroidJavaClass and
// UnityEngine.Serialization (this project's engine stand-in; see README).
using System;

namespace UnityEngine
{
    // A private field that Instantiate copies and Resources JSON fills.
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public enum RuntimeInitializeLoadType
    {
        AfterSceneLoad = 0,
        BeforeSceneLoad = 1
    }

    // Static methods that EngineHost.Start runs: AfterSceneLoad ones after the first scene is built.
    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType = RuntimeInitializeLoadType.AfterSceneLoad)
        {
            this.loadType = loadType;
        }

        public RuntimeInitializeLoadType loadType { get; private set; }
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) => layerName == "Default" ? 0 : -1;
    }

    // There is no Android runtime here; callers take their non-Android branches first.
    public class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className) => throw new NotSupportedException("no Android runtime (" + className + ")");
        public void CallStatic(string methodName, params object[] args) => throw new NotSupportedException("no Android runtime");
        public T CallStatic<T>(string methodName, params object[] args) => throw new NotSupportedException("no Android runtime");
        public T GetStatic<T>(string fieldName) => throw new NotSupportedException("no Android runtime");

        public void Dispose()
        {
        }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}

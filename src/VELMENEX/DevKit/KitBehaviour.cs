/*
 * Base component that runs OnInit at most once per instance, however often DoInit is called; KBI
 * adds only a self-referencing type parameter.
 */
using UnityEngine;

namespace VELMENEX.DevKit
{
    /// <summary>
    /// Kit behaviour.
    /// </summary>
    public class KitBehaviour : MonoBehaviour
    {
        bool isInit = false;

        public void DoInit()
        {
            if(!isInit)
            {
                isInit = true;
                OnInit();
            }
        }

        public virtual void OnInit() { }
    }

    /// <summary>
    /// Kit behaviour instance.
    /// </summary>
    public class KBI<T> : KitBehaviour where T : KBI<T>
    {

    }
}

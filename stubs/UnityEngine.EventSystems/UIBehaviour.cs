// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour, the base of UI components (this project's engine stand-in; see README).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        // Empty lifecycle messages that UI classes override; the engine finds them by reflection.
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}

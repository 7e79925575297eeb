// Stand-in for Unity's UnityEngine.EventSystems: UIBehaviour, the base of the UI components; no input is read and no ray hits the UI.

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
        protected virtual void OnDidApplyAnimationProperties() { }
    }
}

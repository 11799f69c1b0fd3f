using System;
using UnityEngine;

namespace CyreLor
{
    /// <summary>
    /// A camera rig: rig > pivot > camera. Its events reach the UI hub.
    /// </summary>
    public abstract class CameraBehaviour : SenderBehaviour, ISubscriber
    {
        public static CameraBehaviour instance;

        [SerializeField] private Camera camera;
        public Camera Camera => camera;
        public string Description { get => name; set => name = value; }

        public virtual void SetTarget(Transform target) { }

        protected virtual void Start()
        {
            AddSubscriber(StaticType.UI.Instance());
        }

        protected abstract Ray GetRay();
        public abstract void Reaction(Message type, params object[] parameters);
    }

    [Serializable]
    public class Clamper
    {
        [SerializeField] private float min, max;
        public float current;

        public Clamper(float min, float current, float max)
        {
            this.min = min;
            this.current = current;
            this.max = max;
        }

        /// <summary>
        /// The point at percent of the way from min to max; not clamped.
        /// </summary>
        public float GetPercent(float percent) => min + (max - min) * percent;
    }
}

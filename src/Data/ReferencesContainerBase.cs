/*
 * Hands out its serialized reference lists by ReferenceType through GetRefs, which subclasses may
 * override to add types.
 */
using UnityEngine;

namespace CyreLor
{
    /// <summary>
    /// The scene's references, one collection per type.
    /// </summary>
    public class ReferencesContainerBase : MonoBehaviour
    {
        [SerializeField]
        private ReferenceResources resources;
        [SerializeField]
        private ReferenceRewardCounters rewardsCounters;
        [SerializeField]
        private ReferenceTops tops;

        public virtual T GetRefs<T>(ReferenceType type) where T : class
        {
            // Cards, CardSlots and any T the list cannot be cast to give null; DataCollection.Fill
            // then throws.
            switch (type)
            {
                case ReferenceType.Resources: return resources as T;
                case ReferenceType.RewardsCounter: return rewardsCounters as T;
                case ReferenceType.Tops: return tops as T;
                default: return null;
            }
        }
    }
}

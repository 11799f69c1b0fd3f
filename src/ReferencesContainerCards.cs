/*
 * Adds the card and card-slot collections to the reference lookup of the base container.
 */
using UnityEngine;

namespace CyreLor
{
    /// <summary>
    /// References Containers
    /// </summary>
    public class ReferencesContainerCards : ReferencesContainerBase
    {
        [SerializeField]
        private ReferenceCards cards;
        [SerializeField]
        private ReferenceCardsSlots slots;
        /// <summary>
        /// Get Refs
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="type"></param>
        /// <returns></returns>
        public override T GetRefs<T>(ReferenceType type)
        {

            // Cards and CardSlots return the matching field cast with as, which gives null when T
            // does not fit. Any other type is passed to the base class.
            switch (type)
            {
                case ReferenceType.Cards: return cards as T;
                case ReferenceType.CardSlots: return slots as T;
                default: return base.GetRefs<T>(type);
            }


        }
    }
}

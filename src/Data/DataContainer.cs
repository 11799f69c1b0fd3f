/*
 * Holds one collection per reference type in a dictionary and fills each from the serialized
 * references on Awake, so the references must be wired before Awake runs. Other code reaches it
 * through StaticType.DataContainer, as ExtensionsBase.GetData does.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyreLor
{
    /// <summary>
    /// The data store: one collection per reference type, filled from the scene's references.
    /// </summary>
    public class DataContainer : StaticBehaviour
    {
        [SerializeField]
        private ReferencesContainerBase references;
        private readonly Dictionary<ReferenceType, DataCollection> collections = new Dictionary<ReferenceType, DataCollection>
        {
            [ReferenceType.Resources] = new DataResources(),
            [ReferenceType.RewardsCounter] = new DataRewardCounters(),
            [ReferenceType.Cards] = new DataCards(),
            [ReferenceType.Tops] = new DataTops()
        };

        public override StaticType StaticType => StaticType.DataContainer;
        /// <summary>
        /// CardSlots has no collection, so asking for it throws KeyNotFoundException.
        /// </summary>
        public DataCollection this[ReferenceType type] => collections[type];

        private void Awake()
        {
            foreach (var collection in collections.Values) collection.Fill(references);
        }
    }
}

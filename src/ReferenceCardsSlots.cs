/*
 * Holds the inspector-edited list of card slot references and exposes it as a list of IReference.
 * Items creates the list on first read when it is null, Save replaces it with the converted list,
 * and CreateItem builds slots from dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyreLor
{
    [System.Serializable]
    public class ReferenceCardsSlots : ReferenceCollection
    {
        [SerializeField]
        private List<ReferenceCardSlot> items;

        public override List<IReference> Items
        {
            get
            {
                if (items == null) items = new List<ReferenceCardSlot>();
                return items.Convert<ReferenceCardSlot>();
            }
        }

        public void SetList(List<ReferenceCardSlot> list) => items = list;

        public override void Save(List<IReference> list) => items = list.Convert<ReferenceCardSlot>();
        public override IReference CreateItem(Dictionary<string, object> dictionary) => new ReferenceCardSlot(dictionary);
    }
}

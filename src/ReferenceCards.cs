/*
 * Holds the inspector-edited list of card references and exposes it as a list of IReference. Items
 * creates the list on first read when it is null, Save replaces it with the converted list, and
 * CreateItem builds cards from dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyreLor
{
    [System.Serializable]
    public class ReferenceCards : ReferenceCollection
    {
        [SerializeField]
        private List<ReferenceCard> items;

        public override List<IReference> Items
        {
            get
            {
                if (items == null) items = new List<ReferenceCard>();
                return items.Convert<ReferenceCard>();
            }
        }

        public void SetList(List<ReferenceCard> list) => items = list;

        public override void Save(List<IReference> list) => items = list.Convert<ReferenceCard>();
        public override IReference CreateItem(Dictionary<string, object> dictionary) => new ReferenceCard(dictionary);

    }


}

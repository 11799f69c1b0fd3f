/*
 * Describes one card slot by a house flag and a numeric slot id, both set in the inspector.
 * Serialize and Deserealize extend the base class data with the same two keys, so each key written
 * here must match the one read back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyreLor
{
    [System.Serializable]
    public class ReferenceCardSlot : Reference
    {
        /// <summary>
        /// Is House
        /// </summary>
        [SerializeField]
        private bool isHouse;
        /// <summary>
        /// Is House
        /// </summary>
        public bool IsHouse
        {
            get => isHouse;
            private set => isHouse = value;
        }
        [SerializeField]
        private int slotId;
        /// <summary>
        /// Slot Id
        /// </summary>
        public int SlotId
        {
            get => slotId;
            private set => slotId = value;
        }

        /// <summary>
        /// Serialize
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, object> Serialize()
        {
            var dictionary = base.Serialize();
            dictionary[nameof(isHouse)] = isHouse;
            // The slot id goes under the key "id", not the field name. Deserealize reads "id"
            // back, so both sides must change together.
            dictionary["id"] = slotId;

            return dictionary;
        }
        /// <summary>
        /// Deserealize
        /// </summary>
        /// <param name="dictionary"></param>
        public override void Deserealize(Dictionary<string, object> dictionary)
        {
            base.Deserealize(dictionary);

            isHouse = dictionary.Extract<bool>(nameof(isHouse));
            // Base fields are read first, then the flag and id, matching the order Serialize uses
            // to build the dictionary.
            slotId = dictionary.Extract<int>("id");
        }

        public ReferenceCardSlot(Dictionary<string, object> dictionary) : base(dictionary) { }
    }
}

/*
 * Describes one card by its suit and value, both set in the inspector. Serialize and Deserealize
 * add these two fields to the base dictionary, so the keys written on one side must match the keys
 * read on the other.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyreLor
{
    [System.Serializable]
    public class ReferenceCard : Reference
    {
        /// <summary>
        /// Suit
        /// </summary>
        [SerializeField]
        private int suit;
        /// <summary>
        /// Suit
        /// </summary>
        public int Suit
        {
            get => suit;
            private set => suit = value;
        }
        [SerializeField]
        private int cardValue = 1;
        /// <summary>
        /// Card Value
        /// </summary>
        public int CardValue => cardValue;

        /// <summary>
        /// Serialize
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, object> Serialize()
        {
            var dictionary = base.Serialize();
            dictionary[nameof(suit)] = suit;
            // The value is stored under the key "value" instead of the field name, and Deserealize
            // reads that same key. Renaming it on one side only would lose the card value on load.
            dictionary["value"] = cardValue;
            return dictionary;
        }

        public override void Deserealize(Dictionary<string, object> dictionary)
        {
            base.Deserealize(dictionary);
            suit = dictionary.Extract<int>(nameof(suit));
            cardValue = dictionary.Extract<int>("value");
        }
        

        public ReferenceCard(Dictionary<string, object> dictionary) : base(dictionary)
        {
        }
    }
}

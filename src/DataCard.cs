using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace CyreLor
{
    /// <summary>
    /// Card data
    /// </summary>
    public class DataCard : Data
    {
        /// <summary>
        /// Card open
        /// </summary>
        public bool isOpen { get; private set; }
        /// <summary>
        /// In The House
        /// </summary>
        public bool inHouse { get; private set; }
        /// <summary>
        /// In The Deck
        /// </summary>
        public bool inDeck { get; private set; }
        /// <summary>
        /// Is On The Top
        /// </summary>
        public bool isOnTop { get; private set; }
        /// <summary>
        /// Number Card In Column
        /// </summary>
        public int numberInColmn { get; private set; }
        /// <summary>
        /// Color
        /// </summary>
        public bool color;
        /// <summary>
        /// Read-only view of color, which is true only when the suit index is below 2, so suits 0
        /// and 1 share one colour.
        /// </summary>
        public bool Color => color;

        public DataCard(string id, IReference reference) : base(id, reference)
        {
            // Colour is derived once from the reference suit, so suit 1 gives true and suit 2
            // gives false; a later change of suit does not update it.
            color = ((ReferenceCard)Reference).Suit < 2;
        }
        public DataCard(Dictionary<string, object> data) : base(data) { }
        /// <summary>
        /// Deserealize
        /// </summary>
        /// <param name="data"></param>
        public override void Deserealize(Dictionary<string, object> data)
        {
            base.Deserealize(data);
            // isOpen and color are restored from the saved dictionary, as a card built from it has
            // no reference to derive color from.
            isOpen = data.Extract<bool>(nameof(isOpen));
            color = data.Extract<bool>(nameof(color));
        }
        /// <summary>
        /// Serialize
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, object> Serialize()
        {
            var dictionary = base.Serialize();
            // Serialize writes the same keys that Deserealize reads back, so the two must be
            // renamed together.
            dictionary[nameof(isOpen)] = isOpen;
            dictionary[nameof(color)] = color;
            return dictionary;
        }
    }

}

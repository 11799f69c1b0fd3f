/*
 * Holds card data for the Cards reference type and builds DataCard objects either from a saved
 * dictionary or from a reference. A card built from a reference takes the current item count as
 * its id, so a collection of 2 items gives the next card the id "2".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace CyreLor
{
    /// <summary>
    /// Card Data Collection
    /// </summary>
    public class DataCards : DataCollection
    {
        /// <summary>
        /// Random Card
        /// </summary>
        public DataCard Random
        {
            get => (DataCard)Items.RandomElement();
        }

        protected override ReferenceType ReferenceType { get => ReferenceType.Cards; }

        protected override Data Create(Dictionary<string, object> dictionary)
        {
            return new DataCard(dictionary);
        }

        protected override Data Create(IReference reference)
        {
            return new DataCard(Items.Count.ToString(), reference);
        }
    }

}

/*
 * Defines reference entries read from dictionaries and serialized lists of them. ReferenceList
 * stores a typed list and hands out IReference lists to the rest of the code, while subclasses
 * supply CreateItem for their element type; ReferenceRewardCounter nests a resources list of its
 * own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyreLor
{
    public interface IReference
    {
        string Id { get; }
        Dictionary<string, object> Serialize();
        void Deserealize(Dictionary<string, object> dictionary);
    }

    [Serializable]
    public class Reference : IReference
    {
        [SerializeField]
        private string id;
        public string Id => id;

        public Reference(Dictionary<string, object> dictionary)
        {
            Deserealize(dictionary);
        }

        /// <summary>
        /// The reference's own id goes under "refId": derived references may keep an "id" of their own.
        /// </summary>
        public virtual Dictionary<string, object> Serialize() => new Dictionary<string, object> { ["refId"] = id };

        public virtual void Deserealize(Dictionary<string, object> dictionary)
        {
            // Reads refId only; a missing key leaves the id null.
            id = dictionary.Extract<string>("refId");
        }
    }

    [Serializable]
    public abstract class ReferenceCollection
    {
        public abstract List<IReference> Items { get; }
        public abstract void Save(List<IReference> list);
        public abstract IReference CreateItem(Dictionary<string, object> dictionary);
    }

    /// <summary>
    /// A serialized list of references of one type, as ReferenceCards keeps its cards.
    /// </summary>
    [Serializable]
    public abstract class ReferenceList<T> : ReferenceCollection where T : IReference
    {
        [SerializeField]
        private List<T> items;

        /// <summary>
        /// Creates the list on first read and returns a new IReference list each time, so adding to
        /// Items leaves the stored list unchanged.
        /// </summary>
        public override List<IReference> Items => (items ??= new List<T>()).Convert<T>();
        /// <summary>
        /// Replaces the stored list; an element that is not a T makes the cast throw.
        /// </summary>
        public override void Save(List<IReference> list) => items = list.Convert<T>();
    }

    [Serializable]
    public class ReferenceResources : ReferenceList<Reference>
    {
        public override IReference CreateItem(Dictionary<string, object> dictionary) => new Reference(dictionary);
    }

    [Serializable]
    public class ReferenceRewardCounter : Reference
    {
        /// <summary>
        /// Set as a serialized field, not from the dictionary: the constructor reads only refId.
        /// </summary>
        [SerializeField]
        private ReferenceResources rewards;
        /// <summary>
        /// Rewards
        /// </summary>
        public ReferenceResources Rewards => rewards;

        public ReferenceRewardCounter(Dictionary<string, object> dictionary) : base(dictionary) { }
    }

    [Serializable]
    public class ReferenceRewardCounters : ReferenceList<ReferenceRewardCounter>
    {
        public override IReference CreateItem(Dictionary<string, object> dictionary) => new ReferenceRewardCounter(dictionary);
    }
}

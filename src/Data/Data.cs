/*
 * Keeps runtime values, each linked to its reference by id, and collections that build one value
 * per reference of a given type. A DataCollection asks ReferencesContainerBase for its type's list
 * and calls the subclass's Create for each item; DataResource raises OnChangedItem on every Set.
 */
using System;
using System.Collections.Generic;

namespace CyreLor
{
    public class Data
    {
        public string Id { get; private set; }
        public IReference Reference { get; private set; }
        public event Action OnChangedItem;

        public Data(string id, IReference reference)
        {
            Id = id;
            Reference = reference;
        }

        /// <summary>
        /// Built from a dictionary, only the id is read and Reference stays null, so a subclass's
        /// typed Reference returns null for such data.
        /// </summary>
        public Data(Dictionary<string, object> data)
        {
            Deserealize(data);
        }

        public virtual Dictionary<string, object> Serialize() => new Dictionary<string, object> { ["id"] = Id };

        public virtual void Deserealize(Dictionary<string, object> data)
        {
            Id = data.Extract<string>("id");
        }

        protected void Changed() => OnChangedItem?.Invoke();
    }

    /// <summary>
    /// One item per reference of its type, added in the references' order.
    /// </summary>
    public abstract class DataCollection
    {
        public List<Data> Items { get; } = new List<Data>();
        protected abstract ReferenceType ReferenceType { get; }

        protected abstract Data Create(Dictionary<string, object> dictionary);
        protected abstract Data Create(IReference reference);

        /// <summary>
        /// Appends without clearing, so a second Fill doubles the items; a null from GetRefs, for a
        /// missing list or a type the container does not handle, throws here.
        /// </summary>
        public void Fill(ReferencesContainerBase references)
        {
            foreach (var reference in references.GetRefs<ReferenceCollection>(ReferenceType).Items)
            {
                Items.Add(Create(reference));
            }
        }

        /// <summary>
        /// First item with that id, or null when none matches.
        /// </summary>
        public Data this[string id] => Items.Find(item => item.Id == id);
    }

    public class DataResource : Data
    {
        public long Value { get; private set; }

        public DataResource(string id, IReference reference) : base(id, reference) { }
        public DataResource(Dictionary<string, object> data) : base(data) { }

        public void Set(long value)
        {
            Value = value;
            Changed();
        }

        public override string ToString() => Id + ": " + Value;
    }

    public class DataResources : DataCollection
    {
        protected override ReferenceType ReferenceType => ReferenceType.Resources;
        protected override Data Create(Dictionary<string, object> dictionary) => new DataResource(dictionary);
        protected override Data Create(IReference reference) => new DataResource(reference.Id, reference);
    }

    public class DataRewardCounter : Data
    {
        /// <summary>
        /// A plain property: setting it raises no OnChangedItem, unlike DataResource.Set.
        /// </summary>
        public int Counter { get; set; }
        /// <summary>
        /// Casts the base reference; a reference of another class throws.
        /// </summary>
        public new ReferenceRewardCounter Reference => (ReferenceRewardCounter)base.Reference;

        public DataRewardCounter(string id, IReference reference) : base(id, reference) { }
        public DataRewardCounter(Dictionary<string, object> data) : base(data) { }
    }

    public class DataRewardCounters : DataCollection
    {
        protected override ReferenceType ReferenceType => ReferenceType.RewardsCounter;
        protected override Data Create(Dictionary<string, object> dictionary) => new DataRewardCounter(dictionary);
        protected override Data Create(IReference reference) => new DataRewardCounter(reference.Id, reference);
    }
}

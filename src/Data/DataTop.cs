/*
 * Links a leaderboard top to one of the player's resources and tracks whether the player entered
 * it. Entering looks the resource up in DataContainer by the reference's ResourceId and adds that
 * same object to Members, so later Set calls on the resource show through the members.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyreLor
{
    [Serializable]
    public class ReferenceTop : Reference
    {
        [SerializeField]
        private string resourceId;
        /// <summary>
        /// The player's resource that the top counts
        /// </summary>
        public string ResourceId => resourceId;

        public ReferenceTop(Dictionary<string, object> dictionary) : base(dictionary) { }
    }

    [Serializable]
    public class ReferenceTops : ReferenceList<ReferenceTop>
    {
        public override IReference CreateItem(Dictionary<string, object> dictionary) => new ReferenceTop(dictionary);
    }

    public class DataTop : Data
    {
        public bool Entered { get; private set; }
        /// <summary>
        /// Members starts empty; Enter is what adds to it here, and each Enter adds the resource
        /// again.
        /// </summary>
        public DataCollection Members { get; } = new DataResources();
        public new ReferenceTop Reference => (ReferenceTop)base.Reference;

        public DataTop(string id, IReference reference) : base(id, reference) { }
        public DataTop(Dictionary<string, object> data) : base(data) { }

        /// <summary>
        /// No leaderboard server: entering puts the player's own data that the top counts in the members.
        /// </summary>
        public void Enter()
        {
            Entered = true;
            // A resource id absent from Resources adds null to the members.
            Members.Items.Add(ExtensionsBase.GetData<DataResource>(ReferenceType.Resources, Reference.ResourceId));
        }
    }

    public class DataTops : DataCollection
    {
        protected override ReferenceType ReferenceType => ReferenceType.Tops;
        protected override Data Create(Dictionary<string, object> dictionary) => new DataTop(dictionary);
        protected override Data Create(IReference reference) => new DataTop(reference.Id, reference);
    }
}

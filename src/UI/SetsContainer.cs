/*
 * Holds the serialized cloak sets and exposes them through ISetsContainer. It registers with the
 * UI hub for the object's lifetime and forwards its own events to that hub. Through SaveInstance
 * and DeleteInstance it also places itself in, or clears, the StaticContainer slot for the
 * SetsContainer type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyreLor.UI
{
	public class SetsContainer : MonoBehaviour, ISetsContainer
	{
		[SerializeField] private CloakSet[] sets = default;

		private readonly List<ISubscriber> subscribers = new List<ISubscriber>();
		/// <summary>
		/// Sets returns the serialized CloakSet array itself as ICloakSet[].
		/// </summary>
		public ICloakSet[] Sets { get => sets; }
		public string Description { get => "[SetsContainer] "; set => value = null; }
		public List<ISubscriber> Subscribers => subscribers;

		public void AddSubscriber(ISubscriber subscriber)
		{
			if (subscribers.Contains(subscriber)) return;
			subscribers.Add(subscriber);
		}

		public void RemoveSubscriber(ISubscriber observer)
		{
			subscribers.Remove(observer);
		}

		public void Event(Message type, params object[] parameters)
		{
			for (int i = 0; i < subscribers.Count; ++i)
			{
				subscribers[i].Reaction(type, parameters);
			}
		}

		/// <summary>
		/// Every incoming message is ignored.
		/// </summary>
		public void Reaction(Message type, params object[] parameters)
		{

		}

		protected void Start()
		{
			ExtensionsBase.AddSubscriber(CyreLor.StaticType.UI, this);
			AddSubscriber(ExtensionsBase.Instance(CyreLor.StaticType.UI));
		}

		protected void OnDestroy()
		{
			ExtensionsBase.RemoveSubscriber(CyreLor.StaticType.UI, this);
		}

		#region Static
		/// <summary>
		/// IsEmpty is always false for this container.
		/// </summary>
		public bool IsEmpty => false;
		public CyreLor.StaticType StaticType { get => CyreLor.StaticType.SetsContainer; }

		public void SaveInstance() => StaticContainer.Set(StaticType, this);
		/// <summary>
		/// Clearing sets the SetsContainer slot to null.
		/// </summary>
		public void DeleteInstance() => StaticContainer.Set(StaticType, null);

		#endregion
	}
}

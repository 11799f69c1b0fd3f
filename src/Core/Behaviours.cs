/*
 * Gives behaviours a subscriber list they send events to and a way to register as the one scene
 * instance of their StaticType. SenderBehaviour keeps subscribers and calls each one's Reaction
 * for every Event; StaticBehaviour adds a registry slot that it clears on destroy;
 * StaticContainer.Get looks up that slot and, when it is empty, searches the scene and caches what
 * it finds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CyreLor
{
    /// <summary>
    /// A behaviour whose events reach its subscribers.
    /// </summary>
    public abstract class SenderBehaviour : MonoBehaviour, ISender
    {
        private readonly List<ISubscriber> subscribers = new List<ISubscriber>();
        public List<ISubscriber> Subscribers => subscribers;

        public void AddSubscriber(ISubscriber subscriber)
        {
            // Adding the same subscriber twice leaves one entry, so each Event reaches it once.
            if (subscribers.Contains(subscriber)) return;
            subscribers.Add(subscriber);
        }

        public void RemoveSubscriber(ISubscriber subscriber)
        {
            subscribers.Remove(subscriber);
        }

        public void Event(Message type, params object[] parameters)
        {
            // Count is read on every pass, so a subscriber added during delivery also gets this
            // event.
            for (int i = 0; i < subscribers.Count; ++i)
            {
                subscribers[i].Reaction(type, parameters);
            }
        }
    }

    public abstract class StaticBehaviour : SenderBehaviour, IStatic
    {
        public abstract StaticType StaticType { get; }
        public bool IsEmpty => false;
        public void SaveInstance() => StaticContainer.Set(StaticType, this);
        public void DeleteInstance() => StaticContainer.Set(StaticType, null);

        protected virtual void OnDestroy() => DeleteInstance();
    }

    public static class StaticContainer
    {
        private static readonly Dictionary<StaticType, IStatic> instances = new Dictionary<StaticType, IStatic>();

        public static void Set(StaticType type, IStatic instance) => instances[type] = instance;

        /// <summary>
        /// The saved instance; without one, the scene's static of that type, which is then saved.
        /// </summary>
        public static IStatic Get(StaticType type)
        {
            if (instances.TryGetValue(type, out var instance) && instance is { IsEmpty: false }) return instance;
            instance = Object.FindObjectsOfType<IStatic>().FirstOrDefault(item => item.StaticType == type);
            instance?.SaveInstance();
            return instance;
        }
    }
}

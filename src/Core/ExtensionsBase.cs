/*
 * Shortcuts that turn a StaticType into its registered instance and forward calls to it, plus
 * small helpers for parameters, data lookup, time and lists. Every static call goes through
 * StaticContainer.Get, so a missing instance makes the forwarding calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyreLor
{
    public static class ExtensionsBase
    {
        public static T Instance<T>(this StaticType type) where T : class => StaticContainer.Get(type) as T;

        public static ISubscriber Instance(this StaticType type) => type.Instance<ISubscriber>();

        public static void AddSubscriber(this StaticType type, ISubscriber subscriber) => type.Instance<ISender>()?.AddSubscriber(subscriber);

        public static void RemoveSubscriber(this StaticType type, ISubscriber subscriber) => type.Instance<ISender>()?.RemoveSubscriber(subscriber);

        public static void Reaction(this StaticType type, Message message, params object[] parameters) => type.Instance()?.Reaction(message, parameters);

        /// <summary>
        /// The index-th parameter of type T, or default when there is none.
        /// </summary>
        public static T Get<T>(this object[] parameters, int index = 0) => parameters.OfType<T>().ElementAtOrDefault(index);

        /// <summary>
        /// Throws if no DataContainer is found or the type has no collection; an unknown id gives
        /// null, and an item of another class makes the cast throw.
        /// </summary>
        public static T GetData<T>(ReferenceType type, string id) where T : Data => (T)StaticType.DataContainer.Instance<DataContainer>()[type][id];

        public static long CurrentTime() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        /// <summary>
        /// The value under the key, or default when the key is absent.
        /// </summary>
        public static T Extract<T>(this Dictionary<string, object> dictionary, string key) => dictionary.TryGetValue(key, out var value) ? (T)value : default;

        public static List<IReference> Convert<T>(this List<T> list) where T : IReference => list.Cast<IReference>().ToList();

        public static List<T> Convert<T>(this List<IReference> list) => list.Cast<T>().ToList();

        /// <summary>
        /// Random.Range with ints excludes the upper bound, so any index from 0 to Count - 1 can
        /// come out; an empty list throws.
        /// </summary>
        public static T RandomElement<T>(this IList<T> items) => items[UnityEngine.Random.Range(0, items.Count)];

        /// <summary>
        /// 75 gives 01:15; minutes are not wrapped, so 3600 gives 60:00.
        /// </summary>
        public static string ToTime(this int seconds) => $"{seconds / 60:00}:{seconds % 60:00}";
    }
}

/*
 * Builds UI items and starts scale tweens. Create makes a named object under the parent, adds a
 * Text and then the ItemTop or InteractiveTimer script, and passes the parameters to its Set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CyreLor.UI
{
    public enum UIItemType
    {
        InteractiveTimer,
        ItemTop
    }

    public enum TweenMode
    {
        PingPong
    }

    public abstract class UIItem : UIBase
    {
        public abstract void Set(params object[] parameters);
    }

    public static class ExtensionMethods
    {
        /// <summary>
        /// A new object under parent with a Text and the item's script, set from the parameters.
        /// </summary>
        public static UIItem Create(UIItemType type, Transform parent, params object[] parameters)
        {
            var gameObject = new GameObject(type.ToString());
            gameObject.transform.parent = parent;
            // The Text is added before the item so its Set can already write to
            // GetComponent<Text>(), as ItemTop's does.
            gameObject.AddComponent<Text>();
            // Every type other than ItemTop gets an InteractiveTimer.
            UIItem item = type == UIItemType.ItemTop ? gameObject.AddComponent<ItemTop>() : gameObject.AddComponent<InteractiveTimer>();
            item.Set(parameters);
            return item;
        }

        public static T Create<T>(UIItemType type, Transform parent, params object[] parameters) where T : UIItem => (T)Create(type, parent, parameters);

        /// <summary>
        /// Each call adds its own Tween component, which removes itself when done.
        /// </summary>
        public static void TweenScale(this Transform transform, Action callback, TweenMode mode, float time) => transform.gameObject.AddComponent<Tween>().Play(callback, time);
    }
}

/*
 * Logs the text wrapped in a rich-text color tag, tied to the context object.
 */
using UnityEngine;

namespace CyreLor
{
    public static class ColoredDebug
    {
        public static void Log(string text, Object context, string colour) => Debug.Log($"<color={colour}>{text}</color>", context);
    }
}

/*
 * Enlarges the transform up to 1.2 times its starting scale and back over the given time, then
 * restores the scale, removes the component and calls back.
 */
using System;
using UnityEngine;

namespace CyreLor.UI
{
    /// <summary>
    /// Scales out and back over the time, then removes itself and calls back.
    /// </summary>
    public class Tween : MonoBehaviour
    {
        private Action callback;
        private float time, elapsed;
        private Vector3 scale;

        public void Play(Action callback, float time)
        {
            this.callback = callback;
            this.time = time;
            scale = transform.localScale;
        }

        private void Update()
        {
            elapsed += Time.deltaTime;
            if (elapsed < time)
            {
                // Factor 1 + 0.2 * (1 - |2e/t - 1|): with t = 1, e = 0.25 gives 1.1 and e = 0.5
                // gives 1.2.
                transform.localScale = scale * (1 + 0.2f * (1 - Math.Abs(2 * elapsed / time - 1)));
                return;
            }
            transform.localScale = scale;
            // Destroy takes effect after the frame, so the callback still runs; a null callback
            // throws.
            Destroy(this);
            callback();
        }
    }
}

using System;
using UnityEngine;
using UnityEngine.UI;

namespace CyreLor.UI
{
    /// <summary>
    /// Shows its text and the seconds left, and removes itself at zero.
    /// </summary>
    public class InteractiveTimer : UIItem
    {
        private string text;
        private float time;

        public override void Set(params object[] parameters)
        {
            text = parameters.Get<string>();
            time = parameters.Get<int>();
        }

        private void Update()
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                Destroy(gameObject);
                return;
            }
            GetComponent<Text>().text = text + " " + Math.Ceiling(time);
        }
    }
}

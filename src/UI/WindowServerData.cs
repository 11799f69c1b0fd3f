/*
 * A window offering a choice between server data and local data. Each DataView fills its text
 * fields from a dictionary and plays a scale tween when clicked. When the tween finishes, the
 * window sends ServerClick or LocalClick to the UI hub and closes. AfterShow supplies both
 * dictionaries, server first.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CyreLor.UI
{
    [Serializable]
    public class DataView
	{
        [SerializeField] private List<TextMeshProUGUI> dataTexts;
        [SerializeField] private Button button;

        public Action OnClick { get; set; }

        public void Attach()
		{
            button.onClick.AddListener(OnClickMethod);
		}

        /// <summary>
        /// Texts are filled in the dictionary's enumeration order. If there are more entries than
        /// text fields, the indexer throws.
        /// </summary>
        public void Set(Dictionary<string, object> values)
		{
            var index = 0;

            foreach (var value in values)
			{
                dataTexts[index].text = value.Value.ToString();

                index++;
			}
		}

        private void OnClickMethod()
		{
            // OnClick fires only after the ping-pong scale tween completes, not on the press
            // itself.
            button.transform.TweenScale(AfterTween, TweenMode.PingPong, 1f);
		}

        private void AfterTween()
		{
            OnClick?.Invoke();
		}
    }

    public class WindowServerData : Window
    {
        [SerializeField] private DataView serverView;
        [SerializeField] private DataView localView;

		protected override void Awake()
		{
			base.Awake();

            // Attach wires each button to its tween, and the window then hooks its handlers onto
            // the views' OnClick.
            serverView.Attach();
            localView.Attach();

            serverView.OnClick += OnServerClick;
            localView.OnClick += OnLocalClick;
		}

        private void OnServerClick()
		{
            ExtensionsBase.Reaction(StaticType.UI, Message.ServerClick);
            Close();
		}

        private void OnLocalClick()
		{
            ExtensionsBase.Reaction(StaticType.UI, Message.LocalClick);
            Close();
        }

        protected override void AfterShow(params object[] parameters)
        {
			base.AfterShow(parameters);

            // The first dictionary parameter feeds the server view, and the second feeds the local
            // view.
            serverView.Set(parameters.Get<Dictionary<string, object>>(0));
            localView.Set(parameters.Get<Dictionary<string, object>>(1));
        }

        protected override void AfterHide(params object[] parameters)
        {
			base.AfterHide(parameters);
        }
    }
}

/*
 * A tournament window with one TransformMapper per leaderboard. Every time the window is shown,
 * each mapper reloads its DataTop by reference id and rewires its button. It then shows either an
 * enter tab or the leaderboard, depending on whether the player has entered. Clicking enters the
 * tournament and refreshes the view.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CyreLor.UI
{
    [Serializable]
    public class TransformMapper
    {
        /// <summary>
        /// The reference id is used to look up this mapper's DataTop in the Tops data.
        /// </summary>
        [SerializeField] private string refId = "tops.earnings";
        [SerializeField] private Transform parent;
        [SerializeField] private GameObject enterTab;
        [SerializeField] private GameObject topTab;
        [SerializeField] private Button button;

        private DataTop dataTop;
        private List<ItemTop> items;

        public string RefId => refId;
        public Transform Parent => parent;
        public GameObject EnterTab => enterTab;
        public GameObject TopTab => topTab;
        public Button Button => button;

        public void Init()
        {
            // Init runs on every window show; the listener is removed before it is added, so one
            // click enters once.
            dataTop = ExtensionsBase.GetData<DataTop>(ReferenceType.Tops, RefId);

            button.onClick.RemoveListener(OnClick);
            button.onClick.AddListener(OnClick);

            Update();
        }

        private void OnClick()
        {
            // Update runs straight after Enter so the tabs switch without reopening the window.
            dataTop.Enter();
            Update();
        }

        /// <summary>
        /// The enter tab and the top tab are mutually exclusive and follow dataTop.Entered.
        /// </summary>
        private void Update()
        {
            EnterTab.SetActive(!dataTop.Entered);
            TopTab.SetActive(dataTop.Entered);

            if (dataTop.Entered)
            {
                if (items == null)
                {
                    items = new List<ItemTop>();
                }

                // Rows are rebuilt only when the member count changes. For example, 3 rows and 5
                // members means all 3 rows are destroyed and 5 new ones are created. If the counts
                // match, the existing rows refresh in place instead.
                if (items.Count != dataTop.Members.Items.Count)
                {
                    foreach (var item in items)
					{
                        item.DestroySelf();
					}

                    items.Clear();

                    foreach (Data data in dataTop.Members.Items)
					{
                        items.Add(ExtensionMethods.Create<ItemTop>(UIItemType.ItemTop, Parent, data));
					}
                }
                else
				{
                    foreach (var item in items)
					{
                        item.UpdateInfo();
					}
				}
            }
        }
    }

    public class WindowTournament : Window
    {
        [SerializeField] private List<TransformMapper> placers;

        private DataTops dataTops;

        protected override void Awake()
		{
			base.Awake();
		}

        protected override void AfterShow(params object[] parameters)
        {
			base.AfterShow(parameters);

            UpdateInfo();
        }

        /// <summary>
        /// Each mapper is re-initialized on every show, which reloads its data and rebuilds or
        /// refreshes its rows.
        /// </summary>
        private void UpdateInfo()
		{
			foreach (var placer in placers)
			{
                placer.Init();	
			}
		}
    }
}

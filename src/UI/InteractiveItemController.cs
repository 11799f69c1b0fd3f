/*
 * Shows the grenade and turret counters. It listens to the UI hub for GrenadesUse and TurretUse
 * messages. For each message it reveals the item's icon, optionally spawns a countdown timer over
 * a hit target, and shows the remaining count after the use. The icon turns red once nothing is
 * left. On Start it also adds the UI hub to its own subscriber list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CyreLor.UI
{
    public class InteractiveItemController : MonoBehaviour, ISender, ISubscriber
    {
        [SerializeField] private Image grenadeImage = null;
        [SerializeField] private Text grenadeCount = null;
        [SerializeField] private Image turretImage = null;
        [SerializeField] private Text turretCount = null;

        private List<ISubscriber> subscribers;

        /// <summary>
        /// The setter discards the assigned value, so the description never changes.
        /// </summary>
        public string Description { get => "[InteractiveItemController] "; set => value = null; }

        public List<ISubscriber> Subscribers 
        {
            get
            {
                if (subscribers == null) subscribers = new List<ISubscriber>();
                return subscribers;
            }
        }

        public void AddSubscriber(ISubscriber subscriber)
        {
            if (Subscribers.Contains(subscriber)) return;
            Subscribers.Add(subscriber);
        }

        public void RemoveSubscriber(ISubscriber subscriber)
        {
            Subscribers.Remove(subscriber);
        }

        public void Event(Message type, params object[] parameters)
        {
            for (int i = 0; i < Subscribers.Count; ++i)
            {
                Subscribers[i].Reaction(type, parameters);
            }
        }

        public virtual void Reaction(Message message, params object[] parameters)
        {
            // Get picks the index-th parameter of each type, not the one at that position, so
            // time is the second int.
            int count = parameters.Get<int>(0);
            int time = parameters.Get<int>(1);
            // The text is the first string parameter, and the hit target is the first Transform
            // parameter.
            string text = parameters.Get<string>(0);
            Transform hitTarget = parameters.Get<Transform>(0);

            switch (message)
            {
                case Message.GrenadesUse:
                    // The count is the stock before this use. A timer is spawned only when a hit
                    // target is given. The count is then decremented so the label shows what
                    // remains: 3 shows 2 in white, and 1 shows 0 in red.
                    if (count > 0)
                    {
                        grenadeImage.gameObject.SetActive(true);
                        if (hitTarget != null)
                        {
                            ExtensionMethods.Create(UIItemType.InteractiveTimer, transform, hitTarget, time, text);
                        }
                        count--;

                        grenadeCount.text = count.ToString();

                        if (count <= 0)
                        {
                            grenadeImage.color = Color.red;
                        }
                        else
                        {
                            grenadeImage.color = Color.white;
                        }

                        break;
                    }

                    // When the count is zero or below, no timer is spawned, and the label is
                    // forced to 0 in red.
                    grenadeCount.text = "0";
                    grenadeImage.color = Color.red;

                    break;

                // The turret branch follows the same rules as grenades but updates the turret icon
                // and label.
                case Message.TurretUse:
                    if (count > 0)
					{
                        turretImage.gameObject.SetActive(true);
                        if (hitTarget != null)
                        {
                            ExtensionMethods.Create(UIItemType.InteractiveTimer, transform, hitTarget, time, text);
                        }
                        count--;

                        turretCount.text = count.ToString();

                        if(count <= 0)
						{
                            turretImage.color = Color.red;
						}
						else
						{
                            turretImage.color = Color.white;
						}

                        break;
					}  

                    turretCount.text = "0";
                    turretImage.color = Color.red;

                    break;
            }           
        }

		private void Start()
		{
            ExtensionsBase.AddSubscriber(StaticType.UI, this);
            // Here the hub is added straight to the list, so the duplicate check in AddSubscriber
            // is not applied.
            Subscribers.Add(ExtensionsBase.Instance(StaticType.UI));
        }

        private void OnDestroy()
		{
            ExtensionsBase.RemoveSubscriber(StaticType.UI, this);
		}
	}
}

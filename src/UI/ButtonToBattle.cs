/*
 * A button that asks for a battle to start. It registers with the UI hub in both directions: it
 * listens for page changes and sends its own events to the hub. Clicking disables the button and
 * sends a ToBattle event. A later SignIn or SetPage message for the Base page shows and re-enables
 * the button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CyreLor.UI
{
    public class ButtonToBattle : UIBase, ISender, ISubscriber
    {
		[SerializeField] private Button button = default;
		[SerializeField] private GameMode gameMode = default;
		[SerializeField] private bool hideOnStart = true;

		private readonly List<ISubscriber> subscribers = new List<ISubscriber>();

		public virtual void Reaction(Message type, params object[] parameters)
		{
			// Messages for any page other than Base leave the button as it is.
			if (type == Message.SignIn || type == Message.SetPage)
			{
				if (parameters.Get<Page>(0) == Page.Base)
				{
					gameObject.SetActive(true);
					button.interactable = true;
				}
			}
		}

		public string Description { get => "[ButtonToBattle] " + name; set => name = value; }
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

		private void Start()
		{
			// Registration is skipped outside play mode.
			if (!Application.isPlaying) return;
			if (hideOnStart) gameObject.SetActive(false);
			ExtensionsBase.AddSubscriber(StaticType.UI, this);
			// Adding the UI hub as a subscriber is what lets ToBattle events reach it.
			AddSubscriber(ExtensionsBase.Instance(StaticType.UI));
		}

		private void OnDestroy()
		{
			ExtensionsBase.RemoveSubscriber(StaticType.UI, this);
		}

		public void ToBattle()
		{
			// The button stays disabled until a Base-page message re-enables it, so repeated
			// clicks send only one request.
			button.interactable = false;
			Event(Message.ToBattle, gameMode, true);
		}

		public void ToBattle(int players)
		{
			button.interactable = false;
			// This overload puts the player count ahead of the game mode in the event parameters.
			Event(Message.ToBattle, players, gameMode, true);
		}
	}
}

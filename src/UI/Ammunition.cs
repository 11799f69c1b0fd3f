/*
 * Shows the current unit's ammunition as a text label. On start it subscribes to the game manager
 * and to the current unit's weapons, subscribes to a new controller's weapons whenever a Choose
 * message names one, and rewrites the label on each UpdateAmmo message.
 */
using CyreLor;
using UnityEngine;
using UnityEngine.UI;

namespace CyreLor.UI
{
	public class Ammunition : MonoBehaviour, ISubscriber
	{
		[SerializeField]
		private Text shells = null;

		private void Start()
		{
			ExtensionsBase.Instance<IGameManager>(StaticType.GameManager).AddSubscriber(this);
			SetCurrent(ExtensionsBase.Instance<IGameManager>(StaticType.GameManager).Current);
		}

		private void SetCurrent(IUnitController current)
		{
			if (current != null)
			{
				current.AddSubscriberToWeapons(this);
			}
		}

		public	string Description { get => name; set => name = value; }

		private void UpdateAmmo(Settings settings)
		{
			ColoredDebug.Log(name + " [Update Ammo:] " + settings, this, "yellow");
			// The label shows the Cage current value, a slash, then the Ammunition current value,
			// for example 3/30.
			shells.text = settings[SettingName.Cage].current + "/" + settings[SettingName.Ammunition].current;
		}

		public void Reaction(Message type, params object[] parameters)
		{
			switch (type)
			{
				case Message.Choose:
					SetCurrent(parameters.Get<PController>(0));
					break;
				case Message.UpdateAmmo:
					UpdateAmmo(parameters.Get<Settings>(0));
					break;
			}
		}
	}
}

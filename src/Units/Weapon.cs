using System.Collections.Generic;
using UnityEngine;

namespace CyreLor
{
    public enum SettingName
    {
        Cage,
        Ammunition
    }

    public class Settings : Dictionary<SettingName, Clamper> { }

    /// <summary>
    /// Each shot takes one from the cage and sends UpdateAmmo with the settings.
    /// </summary>
    public class Weapon : SenderBehaviour
    {
        [SerializeField] private Settings settings;

        public void Fire()
        {
            settings[SettingName.Cage].current--;
            Event(Message.UpdateAmmo, settings);
        }
    }
}

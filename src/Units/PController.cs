/*
 * Holds a unit's weapons and can hand one subscriber to each of them, so their ammo events reach
 * it.
 */
using UnityEngine;

namespace CyreLor
{
    public class PController : MonoBehaviour, IUnitController
    {
        [SerializeField] private Weapon[] weapons;

        public void AddSubscriberToWeapons(ISubscriber subscriber)
        {
            foreach (var weapon in weapons) weapon.AddSubscriber(subscriber);
        }
    }
}

using UnityEngine;

namespace CyreLor
{
    /// <summary>
    /// Holds the current unit; choosing one sends Choose with the unit and its transform, to the UI hub too.
    /// </summary>
    public class GameManager : StaticBehaviour, IGameManager
    {
        [SerializeField] private PController current;

        public override StaticType StaticType => StaticType.GameManager;
        public IUnitController Current => current;
        public Transform CurrentTransform => current.transform;

        private void Start()
        {
            AddSubscriber(StaticType.UI.Instance());
        }

        public void Choose(PController unit)
        {
            current = unit;
            Event(Message.Choose, unit, CurrentTransform);
        }
    }
}

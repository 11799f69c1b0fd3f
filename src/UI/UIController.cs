namespace CyreLor.UI
{
    /// <summary>
    /// The UI hub: every message it gets goes on to its subscribers; a page request goes out as
    /// SetPage with the same parameters.
    /// </summary>
    public class UIController : StaticBehaviour, ISubscriber
    {
        public override StaticType StaticType => StaticType.UI;
        public string Description { get => name; set => name = value; }
        public Page Page { get; private set; }

        public void Reaction(Message type, params object[] parameters)
        {
            if (type == Message.RequestPage)
            {
                Page = parameters.Get<Page>();
                type = Message.SetPage;
            }
            Event(type, parameters);
        }

        private void Start()
        {
            // Queued, so the scripts that subscribe in their own Start see the first page.
            StaticType.EventsQueue.Instance<IEventsQueue>().AddToQueue(StaticType.UI, Message.RequestPage, Page.Base);
        }
    }
}

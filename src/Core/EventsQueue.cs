using System.Collections.Generic;

namespace CyreLor
{
    /// <summary>
    /// Hands one queued message a frame to the named static, in order, from the frame after it was queued.
    /// </summary>
    public class EventsQueue : StaticBehaviour, IEventsQueue
    {
        private int ready;
        private readonly Queue<(StaticType type, Message message, object[] parameters)> queue = new Queue<(StaticType, Message, object[])>();

        public override StaticType StaticType => StaticType.EventsQueue;

        public void AddToQueue(StaticType type, Message message, params object[] parameters) => queue.Enqueue((type, message, parameters));

        private void Update()
        {
            if (ready > 0)
            {
                var (type, message, parameters) = queue.Dequeue();
                type.Reaction(message, parameters);
            }
            ready = queue.Count;
        }
    }
}

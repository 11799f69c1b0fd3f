/*
 * Contracts the behaviours and data share: subscribers receive messages, senders hold and notify
 * subscribers, and statics report the StaticType under which StaticContainer keeps them. IsEmpty
 * lets StaticContainer.Get treat a kept entry as absent and search again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyreLor
{
    public interface ISubscriber
    {
        string Description { get; set; }
        void Reaction(Message message, params object[] parameters);
    }

    public interface ISender
    {
        List<ISubscriber> Subscribers { get; }
        void AddSubscriber(ISubscriber subscriber);
        void RemoveSubscriber(ISubscriber subscriber);
        void Event(Message type, params object[] parameters);
    }

    public interface IStatic
    {
        bool IsEmpty { get; }
        StaticType StaticType { get; }
        void SaveInstance();
        void DeleteInstance();
    }

    public interface ICloakSet { }

    public interface ISetsContainer : IStatic, ISender, ISubscriber
    {
        ICloakSet[] Sets { get; }
    }

    public interface IEventsQueue
    {
        void AddToQueue(StaticType type, Message message, params object[] parameters);
    }

    public interface IUnitController
    {
        /// <summary>
        /// Lets a listener subscribe to all of a unit's weapons in one call.
        /// </summary>
        void AddSubscriberToWeapons(ISubscriber subscriber);
    }

    public interface IGameManager : ISender
    {
        IUnitController Current { get; }
        Transform CurrentTransform { get; }
    }
}

/*
 * Shows the battle timer and per-team scores. The component subscribes to the UI hub on Start and
 * unsubscribes on destroy. It also acts as a sender: each Timer message is formatted, shown and
 * relayed to its own subscribers as BattleTime. SetTeamScore messages are routed to the matching
 * TeamScore entry by team number.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace CyreLor.UI
{
    [Serializable]
    public class TeamScore
	{
        [SerializeField] private int team;
        [SerializeField] private TextMeshProUGUI text;
        public int Team => team;

        public void SetScore(int score)
		{
            text.text = score.ToString();
		}
	}

    public class BattleInfo : MonoBehaviour, ISubscriber, ISender
    {
		[SerializeField] private TextMeshProUGUI timer;
		[SerializeField] private TeamScore[] teamScores;

		private Dictionary<int, TeamScore> dictionary;

		private List<ISubscriber> subscribers = new List<ISubscriber>();
		public List<ISubscriber> Subscribers
		{
			get
			{
				if (subscribers == null) subscribers = new List<ISubscriber>();
				return subscribers;
			}
		}

		/// <summary>
		/// Built once, on first use, from teamScores. If two entries share a team number, the later
		/// one wins.
		/// </summary>
		Dictionary<int, TeamScore> Dictionary
		{
			get
			{
				if (dictionary == null)
				{
					dictionary = new Dictionary<int, TeamScore>();

					foreach (TeamScore score in teamScores)
					{
						dictionary[score.Team] = score;
					}
				}

				return dictionary;						
			}
		}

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

		public string Description { get => "BattleInfo"; set => name = value; }

		public void Reaction(Message type, params object[] parameters)
		{
			switch (type)
			{
				case Message.Timer:
					// Negative seconds are clamped to zero before formatting. The formatted time
					// and the message's first GamePhase are then relayed as BattleTime.
					string time = Mathf.Max(0, parameters.Get<int>(0)).ToTime();
					timer.text = time;
					Event(Message.BattleTime, time, parameters.Get<GamePhase>(0));
					break;

				case Message.SetTeamScore:
					int team = parameters.Get<int>(0);
					int score = parameters.Get<int>(1);

					// The Dictionary indexer throws if no configured TeamScore has this team
					// number.
					Dictionary[team].SetScore(score);
					break;
			}
		}

		private void Start()
		{
			ExtensionsBase.AddSubscriber(StaticType.UI, this);

			// Every score label starts at 0 until the first SetTeamScore message arrives.
			for (int i = 0; i < teamScores.Length; i++)
			{
				teamScores[i].SetScore(0);
			}
		}

		private void OnDestroy()
		{
			ExtensionsBase.RemoveSubscriber(StaticType.UI, this);
		}
	}
}

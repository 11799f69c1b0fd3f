/*
 * Opens the daily bonus page when the player returns to the base page and enough time has passed.
 * Start registers the component as a UI subscriber. Reaction runs CheckDaily on a SetPage message
 * for Page.Base. CheckDaily compares the stored time with the current time, and ShowReward queues
 * the page request one frame later.
 */
using System.Collections;
using UnityEngine;

namespace CyreLor
{
    public class DailyBonusController : MonoBehaviour, ISubscriber
    {
        /// <summary>
        ///  Описание
        /// </summary>
        public string Description { get; set; }
        [SerializeField]
        private string dataCounterId = "rewards.counter.daily";
        [SerializeField]
        private string dataTimeId = "resources.time.daily";
        private DataResource dataTimeDaily;
        private DataRewardCounter dataDaily;

        private void Start()
        {
            ExtensionsBase.AddSubscriber(StaticType.UI, this);
        }

        public void Reaction(Message message, params object[] parameters)
        {
            if (message == Message.SetPage)
            {
                var page = parameters.Get<Page>(0);
                if (page == Page.Base)
                {
                    CheckDaily();
                }
            }
        }
        private void OnDestroy()
        {
            if (dataDaily != null) dataDaily.OnChangedItem -= OnChangeDaily;
            ExtensionsBase.RemoveSubscriber(StaticType.UI, this);
        }

        private void CheckDaily()
        {
            dataDaily = ExtensionsBase.GetData<DataRewardCounter>(ReferenceType.RewardsCounter, dataCounterId);
            dataTimeDaily = ExtensionsBase.GetData<DataResource>(ReferenceType.Resources, dataTimeId);

            bool rewardDue = false;
            var dt = ExtensionsBase.CurrentTime() - dataTimeDaily.Value;
            // Once the counter has reached the number of rewards, no bonus is shown and the stored
            // time is left as it is.
            if (dataDaily.Counter >= dataDaily.Reference.Rewards.Items.Count)
                return;

            // An elapsed time from 86400 to 172800 inclusive keeps the counter and restarts the
            // timer: dt = 100000 qualifies, while dt = 50000 falls through with nothing changed.
            if (dt >= 60 * 60 * 24 && dt <= 60 * 60 * 24 * 2)
            {
                dataTimeDaily.Set(ExtensionsBase.CurrentTime());
                rewardDue = true;
            }
            else if (dt > 60 * 60 * 24 * 2)
            {
                dataTimeDaily.Set(ExtensionsBase.CurrentTime());
                // A gap above 172800, such as 200000, resets the counter to 0 before the bonus is
                // shown.
                dataDaily.Counter = 0;
                rewardDue = true;
            }


            if (rewardDue) OnChangeDaily();
        }

        private void OnChangeDaily()
        {
            StartCoroutine(ShowReward());
        }

        private IEnumerator ShowReward()
        {
            yield return null;
            ExtensionsBase.Instance<IEventsQueue>(StaticType.EventsQueue).AddToQueue(StaticType.UI, Message.RequestPage, true, Page.DailyBonus);
        }
    }
}

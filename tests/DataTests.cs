/*
 * Tests the data layer. The daily bonus check compares the stored daily time with the current time
 * in seconds, and from that resets the time, restarts the reward counter and requests the bonus
 * page. Card and slot references and stores are built from fields, serialized and restored, and
 * the references container answers by reference type.
 */
using System.Collections.Generic;
using System.Linq;
using CyreLor.Example;
using Xunit;

namespace CyreLor.Tests
{
    public class DataTests : SceneTest
    {
        /// <summary>
        /// One day in seconds, the unit of the stored times.
        /// </summary>
        private const long Day = 24 * 60 * 60;
        private DataResource daily => ExtensionsBase.GetData<DataResource>(ReferenceType.Resources, "resources.time.daily");
        private DataRewardCounter counter => ExtensionsBase.GetData<DataRewardCounter>(ReferenceType.RewardsCounter, "rewards.counter.daily");

        /// <summary>
        /// Sets the daily time that long ago as a new second starts, and lets the base page come.
        /// </summary>
        private long CheckDailyAfter(long seconds, int counterBefore = 1)
        {
            counter.Counter = counterBefore;
            Frames(1);
            long now = SetDailyAgo(seconds);
            Frames(1);
            return now;
        }

        private long SetDailyAgo(long seconds)
        {
            long now = ExtensionsBase.CurrentTime();
            // Busy-waits until the clock turns to a new second, so now + 1 holds as the current
            // time for nearly a whole second and the expected values are not off by one.
            while (ExtensionsBase.CurrentTime() == now) { }
            // Example: with seconds = Day * 3 / 2 = 129600, the stored time is 129600 seconds
            // before now + 1.
            daily.Set(now + 1 - seconds);
            return now + 1;
        }

        [Fact]
        public void DailyBonusRequestsItsPageAfterADay()
        {
            // After a day and a half, the daily time is reset to now and the counter stays 1. The
            // page stays Base for two frames before turning to DailyBonus, so that request also
            // goes through the queue.
            Assert.Equal(CheckDailyAfter(Day * 3 / 2), daily.Value);
            Assert.Equal(1, counter.Counter);
            Frames(2);
            Assert.Equal(Page.Base, game.ui.Page);
            Frames(2);
            Assert.Equal(Page.DailyBonus, game.ui.Page);
        }

        [Fact]
        public void DailyBonusRestartsTheCounterAfterTwoDays()
        {
            // Past two days the time is reset as before, but the counter goes back to 0.
            Assert.Equal(CheckDailyAfter(Day * 3), daily.Value);
            Assert.Equal(0, counter.Counter);
        }

        [Theory]
        [InlineData(Day - 1, 1)]
        [InlineData(Day * 3, 3)]
        public void DailyBonusDoesNothingUnderADayOrWhenAllRewardsAreTaken(long ago, int counterBefore)
        {
            // One second short of a day, or with the counter at 3, nothing changes: the stored
            // time, the counter and the Base page all stay.
            long now = CheckDailyAfter(ago, counterBefore);
            Frames(4);
            Assert.Equal(now - ago, daily.Value);
            Assert.Equal(counterBefore, counter.Counter);
            Assert.Equal(Page.Base, game.ui.Page);
        }

        [Fact]
        public void DailyThresholdsAtExactlyOneAndTwoDays()
        {
            // Exactly one day counts as due, so the time is reset to now.
            Assert.Equal(CheckDailyAfter(Day), daily.Value);
            long now = SetDailyAgo(2 * Day);
            // A Base page request also runs the check; at exactly two days it only resets the time
            // and keeps the counter at 1, so a restart needs more than two days.
            StaticType.UI.Reaction(Message.RequestPage, Page.Base);
            Assert.Equal(now, daily.Value);
            Assert.Equal(1, counter.Counter);
        }

        [Fact]
        public void StoreHoldsOneCardPerReference()
        {
            var cards = (DataCards)game.data[ReferenceType.Cards];
            Assert.Equal(new[] { "0", "1", "2", "3" }, cards.Items.Select(card => card.Id));
            Assert.Equal(new[] { true, true, false, false }, cards.Items.Cast<DataCard>().Select(card => card.Color));
            Assert.Contains(cards.Random, cards.Items);
            // Serialize followed by the constructor is a round trip: isOpen and Color come back as
            // they were.
            var open = new DataCard(Game.Fields("id", "7", "isOpen", true));
            Assert.True(new DataCard(open.Serialize()).isOpen);
            Assert.True(new DataCard(cards.Items[0].Serialize()).Color);
        }

        [Fact]
        public void CardReferencesSerializeAndRestore()
        {
            // Each reference is built, serialized and built again from the result, so the checks
            // cover both directions.
            var card = new ReferenceCard(new ReferenceCard(Game.Fields("refId", "cards.9", "suit", 3, "value", 12)).Serialize());
            Assert.Equal(("cards.9", 3, 12), (card.Id, card.Suit, card.CardValue));
            var slot = new ReferenceCardSlot(new ReferenceCardSlot(Game.Fields("refId", "slots.9", "id", 5, "isHouse", true)).Serialize());
            Assert.Equal(("slots.9", 5, true), (slot.Id, slot.SlotId, slot.IsHouse));

            var cards = new ReferenceCards();
            cards.Save(new List<IReference> { card });
            // Save keeps the very objects given, checked with Assert.Same, while CreateItem builds
            // a new one from serialized data.
            Assert.Same(card, cards.Items.Single());
            Assert.Equal(3, ((ReferenceCard)cards.CreateItem(card.Serialize())).Suit);
            var slots = new ReferenceCardsSlots();
            slots.Save(new List<IReference> { slot });
            Assert.Same(slot, slots.Items.Single());
            Assert.True(((ReferenceCardSlot)slots.CreateItem(slot.Serialize())).IsHouse);
        }

        [Fact]
        public void ContainerAnswersCardsAndSlotsAndLeavesTheRestToTheBase()
        {
            // Cards and slots come from this container: four cards, with slot 1 a house. Resources
            // come from the base part, whose first item is the daily time.
            Assert.Equal(4, game.references.GetRefs<ReferenceCards>(ReferenceType.Cards).Items.Count);
            Assert.True(((ReferenceCardSlot)game.references.GetRefs<ReferenceCardsSlots>(ReferenceType.CardSlots).Items[1]).IsHouse);
            Assert.Equal("resources.time.daily", game.references.GetRefs<ReferenceResources>(ReferenceType.Resources).Items[0].Id);
        }

        [Fact]
        public void ExtractGivesDefaultForAMissingKey()
        {
            // A missing key gives default(int), 0, both on a bare dictionary and for a card built
            // without a value.
            Assert.Equal(0, new Dictionary<string, object>().Extract<int>("value"));
            Assert.Equal(0, new ReferenceCard(Game.Fields("suit", 1)).CardValue);
        }
    }
}

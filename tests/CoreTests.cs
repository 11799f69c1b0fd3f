/*
 * Provides a shared test base and the core tests. SceneTest builds a fresh game scene for each
 * test. On dispose it clears the scene and every static slot, and these statics are shared, so the
 * assembly attribute turns off parallel tests. The core tests cover battle info texts and events,
 * the to-battle button, the sets container lookup, the Get parameter reader, the hub's page
 * request and the queue.
 */
using System;
using CyreLor;
using CyreLor.Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyreLor.Tests
{
    /// <summary>
    /// A new scene as the start places it; the scene and the statics are cleared after each test.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        /// <summary>
        /// xUnit creates a new test class instance per test, so each test gets its own freshly
        /// placed game.
        /// </summary>
        protected readonly Game game = new Game();

        protected static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Scene.Frame();
        }

        public void Dispose()
        {
            Scene.Clear();
            // Clears each StaticType slot so the next test's scene does not find this test's
            // statics.
            foreach (var type in Enum.GetValues<StaticType>()) StaticContainer.Set(type, null);
        }
    }

    public class CoreTests : SceneTest
    {
        [Fact]
        public void BattleInfoShowsTimerAndTeamScores()
        {
            var recorder = new Recorder();
            game.battleInfo.AddSubscriber(recorder);
            Frames(1);
            Assert.Equal("0", game.team1.text);
            Assert.Equal("0", game.team2.text);

            StaticType.UI.Reaction(Message.Timer, 75, GamePhase.Battle);
            Assert.Equal(75.ToTime(), game.timer.text);
            Assert.Equal(Message.BattleTime, recorder.messages[0].message);
            Assert.Equal(new object[] { 75.ToTime(), GamePhase.Battle }, recorder.messages[0].parameters);
            // A negative time shows as zero: -5 gives the same text as 0.
            StaticType.UI.Reaction(Message.Timer, -5, GamePhase.Battle);
            Assert.Equal(0.ToTime(), game.timer.text);

            // SetTeamScore takes team, then score: team 2 gets 7 and team 1 keeps 0.
            StaticType.UI.Reaction(Message.SetTeamScore, 2, 7);
            Assert.Equal("7", game.team2.text);
            Assert.Equal("0", game.team1.text);
        }

        [Fact]
        public void ButtonToBattleShowsOnBaseAndSendsTheMode()
        {
            var hub = new Recorder();
            StaticType.UI.AddSubscriber(hub);
            Frames(1);
            // Hidden after one frame and shown after two, since the Base page reaches the button
            // through the queue rather than at once.
            Assert.False(game.buttonToBattle.gameObject.activeSelf);
            Frames(1);
            Assert.True(game.buttonToBattle.gameObject.activeSelf);
            Assert.True(game.toBattle.interactable);

            // A click disables the button and sends ToBattle with the mode and a true flag. The
            // shop page keeps it disabled, and returning to Base enables it again.
            game.toBattle.onClick.Invoke();
            Assert.False(game.toBattle.interactable);
            Assert.Equal(Message.ToBattle, hub.messages[^1].message);
            Assert.Equal(new object[] { GameMode.Battle, true }, hub.messages[^1].parameters);
            StaticType.UI.Reaction(Message.RequestPage, Page.Shop);
            Assert.False(game.toBattle.interactable);
            StaticType.UI.Reaction(Message.RequestPage, Page.Base);
            Assert.True(game.toBattle.interactable);

            // An argument given to ToBattle goes first, ahead of the mode and flag.
            game.buttonToBattle.ToBattle(4);
            Assert.Equal(new object[] { 4, GameMode.Battle, true }, hub.messages[^1].parameters);
        }

        [Fact]
        public void SetsContainerIsFoundAsItsStatic()
        {
            Frames(1);
            Assert.Equal(game.cloakSets, StaticType.SetsContainer.Instance<ISetsContainer>().Sets);
        }

        [Fact]
        public void GetReadsByTypeAndIndex()
        {
            // Get<T>(n) takes the n-th value of type T, counting from 0 and skipping other types.
            // The ints are 3 and 5, so index 1 gives 5, and index 2, past the last int, gives the
            // default 0.
            var parameters = new object[] { Page.Shop, "text", 3, GamePhase.Battle, 5 };
            Assert.Equal(5, parameters.Get<int>(1));
            Assert.Equal(0, parameters.Get<int>(2));
            Assert.Equal(Page.Shop, parameters.Get<Page>());
            Assert.Equal(0, new object[] { Page.Shop }.Get<int>());
        }

        [Fact]
        public void PageRequestGoesOutAsSetPage()
        {
            var hub = new Recorder();
            StaticType.UI.AddSubscriber(hub);
            // The hub passes every parameter on unchanged: true stays first, and Page is still
            // found among them.
            StaticType.UI.Reaction(Message.RequestPage, true, Page.Shop);
            Assert.Equal(Message.SetPage, hub.messages[0].message);
            Assert.Equal(new object[] { true, Page.Shop }, hub.messages[0].parameters);
            Assert.Equal(Page.Shop, game.ui.Page);
        }

        [Fact]
        public void QueueDeliversOneMessageAFrameInOrder()
        {
            var hub = new Recorder();
            StaticType.UI.AddSubscriber(hub);
            // Queued messages wait a frame: nothing arrives after the first frame, then one per
            // frame in the order added.
            game.queue.AddToQueue(StaticType.UI, Message.Timer, 1);
            game.queue.AddToQueue(StaticType.UI, Message.Timer, 2);
            Frames(1);
            Assert.Empty(hub.messages);
            Frames(1);
            Assert.Equal(new object[] { 1 }, hub.messages[0].parameters);
            Frames(1);
            Assert.Equal(new object[] { 2 }, hub.messages[1].parameters);
        }
    }
}

/*
 * Drives the UI through scene tests: each test sends messages with StaticType.UI.Reaction,
 * advances the scene with Frames, then checks the objects exposed by game. The tests cover grenade
 * and turret stock with timers, the server-data page with a tweened button, and tournament entry
 * and refresh.
 */
using System.Linq;
using CyreLor.Example;
using CyreLor.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace CyreLor.Tests
{
    public class WindowTests : SceneTest
    {
        /// <summary>
        /// Searches the whole scene on every read, so each assertion sees the timers alive at that
        /// moment.
        /// </summary>
        private static InteractiveTimer[] Timers => UnityEngine.Object.FindObjectsOfType<InteractiveTimer>();

        [Fact]
        public void GrenadesAndTurretsShowTheStockAndATimer()
        {
            var target = new GameObject("Target").transform;
            Frames(1);
            StaticType.UI.Reaction(Message.GrenadesUse, 3, 5, "Grenade", target);
            // A stock argument of 3 is shown as "2", so the count is one less than the value
            // passed.
            Assert.Equal(("2", Color.white), (game.grenadeCount.text, game.grenadeImage.color));
            Assert.Same(game.items.transform, Timers.Single().transform.parent);
            Frames(1);
            Assert.Equal("Grenade 5", Timers.Single().GetComponent<Text>().text);
            // With one frame already run, the timer is still alive after 299 frames and gone after
            // 301.
            Frames(298);
            Assert.Single(Timers);
            Frames(2);
            Assert.Empty(Timers);

            // No target is passed here, and no timer appears even though stock remains.
            StaticType.UI.Reaction(Message.GrenadesUse, 1, 5, "Grenade");
            Assert.Equal(("0", Color.red), (game.grenadeCount.text, game.grenadeImage.color));
            Assert.Empty(Timers);
            // A stock of 0 shows "0" in red and creates no timer, even with a target.
            StaticType.UI.Reaction(Message.TurretUse, 0, 5, "Turret", target);
            Assert.Equal(("0", Color.red), (game.turretCount.text, game.turretImage.color));
            Assert.Empty(Timers);
            StaticType.UI.Reaction(Message.TurretUse, 2, 5, "Turret", target);
            Assert.Equal(("1", Color.white), (game.turretCount.text, game.turretImage.color));
            Assert.Single(Timers);
        }

        [Fact]
        public void ServerDataShowsBothDictionariesAndSendsTheClickAfterTheTween()
        {
            var hub = new Recorder();
            StaticType.UI.AddSubscriber(hub);
            Assert.False(game.serverData.gameObject.activeSelf);
            // The first field set fills serverTexts and the second fills localTexts, in key order.
            StaticType.UI.Reaction(Message.RequestPage, Page.ServerData, Game.Fields("level", 12, "coins", 300, "saved", "today"), Game.Fields("level", 9, "coins", 120, "saved", "later"));
            Assert.True(game.serverData.gameObject.activeSelf);
            Assert.Equal(new[] { "12", "300", "today" }, game.serverTexts.Select(text => text.text));
            Assert.Equal(new[] { "9", "120", "later" }, game.localTexts.Select(text => text.text));

            game.serverButton.onClick.Invoke();
            // Thirty frames into the click tween the button is enlarged, and ServerClick has not
            // been sent yet.
            Frames(30);
            Assert.True(game.serverButton.transform.localScale.x > 1.1f);
            Assert.DoesNotContain(hub.messages, m => m.message == Message.ServerClick);
            // After 61 frames in total, the scale is back to 1, the click has been sent and the
            // page is hidden.
            Frames(31);
            Assert.Equal(1f, game.serverButton.transform.localScale.x);
            Assert.Equal(Message.ServerClick, hub.messages[^1].message);
            Assert.False(game.serverData.gameObject.activeSelf);
        }

        [Fact]
        public void TournamentEntersOnceAndRefreshesItsMembers()
        {
            var earnings = ExtensionsBase.GetData<DataResource>(ReferenceType.Resources, "resources.earnings");
            earnings.Set(250);
            // Requesting the page three times before entering still leaves only the enter tab
            // shown.
            for (int show = 0; show < 3; show++) StaticType.UI.Reaction(Message.RequestPage, Page.Tournament);
            Assert.Equal((true, false), (game.enterTab.activeSelf, game.topTab.activeSelf));

            game.enterButton.onClick.Invoke();
            var top = ExtensionsBase.GetData<DataTop>(ReferenceType.Tops, "tops.earnings");
            Assert.Same(earnings, top.Members.Items.Single());
            Assert.Equal((false, true), (game.enterTab.activeSelf, game.topTab.activeSelf));
            var item = UnityEngine.Object.FindObjectsOfType<ItemTop>().Single();
            Assert.Equal(earnings.ToString(), item.GetComponent<Text>().text);

            earnings.Set(400);
            StaticType.UI.Reaction(Message.RequestPage, Page.Tournament);
            // A second request reuses the same ItemTop and refreshes its text to the new value.
            Assert.Same(item, UnityEngine.Object.FindObjectsOfType<ItemTop>().Single());
            Assert.Equal("resources.earnings: 400", item.GetComponent<Text>().text);
        }
    }
}

/*
 * Builds a small scene in code and drives it frame by frame from a console entry point, printing
 * what the UI, data and camera objects show after each step. Game creates every object through
 * Scene.Place and Scene.Wire, passing serialized field values as name/value pairs, so references
 * and data exist before the windows that read them. Main then talks to the scene mostly through
 * StaticType.UI.Reaction, lets Update code run by calling Frames, and reads back texts, transforms
 * and flags. A Recorder subscribed to the UI static keeps every message the UI sends, so the
 * printed lines show what went out as well as what changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyreLor;
using CyreLor.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CyreLor.Example
{
    /// <summary>
    /// Unity's part: places the scene's objects and wires their serialized fields as a scene would.
    /// </summary>
    public class Game
    {
        public readonly UIController ui = Scene.Place<UIController>("UI");
        public readonly EventsQueue queue = Scene.Place<EventsQueue>("EventsQueue");
        /// <summary>
        /// Two empty cloak sets; Main later prints how many sets the sets container reports.
        /// </summary>
        public readonly CloakSet[] cloakSets = { new CloakSet(), new CloakSet() };
        public readonly TextMeshProUGUI timer = Scene.Place<TextMeshProUGUI>("Timer");
        public readonly TextMeshProUGUI team1 = Scene.Place<TextMeshProUGUI>("Team1");
        public readonly TextMeshProUGUI team2 = Scene.Place<TextMeshProUGUI>("Team2");
        public readonly BattleInfo battleInfo;
        public readonly Button toBattle = Scene.Place<Button>("ToBattle");
        public readonly ButtonToBattle buttonToBattle;
        public readonly ReferencesContainerCards references;
        public readonly DataContainer data;
        public readonly Camera camera = Scene.Place<Camera>("Camera");
        public readonly TopDownCamera rig;
        public readonly Weapon[] weapons = { Gun("Gun1"), Gun("Gun2") };
        public readonly PController[] units;
        public readonly GameManager gameManager;
        public readonly Text shells = Scene.Place<Text>("Shells");
        public readonly Image grenadeImage = Scene.Place<Image>("GrenadeImage");
        public readonly Image turretImage = Scene.Place<Image>("TurretImage");
        public readonly Text grenadeCount = Scene.Place<Text>("GrenadeCount");
        public readonly Text turretCount = Scene.Place<Text>("TurretCount");
        public readonly InteractiveItemController items;
        /// <summary>
        /// Three texts for each side of the server-data window; each call to Texts places new
        /// objects.
        /// </summary>
        public readonly TextMeshProUGUI[] serverTexts = Texts(3), localTexts = Texts(3);
        public readonly Button serverButton = Scene.Place<Button>("Server"), localButton = Scene.Place<Button>("Local");
        public readonly WindowServerData serverData;
        /// <summary>
        /// Plain GameObjects handed to the tournament's mapper as its tabs; Main reads their
        /// activeSelf.
        /// </summary>
        public readonly GameObject enterTab = new GameObject("EnterTab"), topTab = new GameObject("TopTab");
        public readonly Button enterButton = Scene.Place<Button>("Enter");

        public Game()
        {
            // The sets container gets no field here because Main reaches it through
            // StaticType.SetsContainer.
            Scene.Place<SetsContainer>("Sets", "sets", cloakSets);
            // Each TeamScore pairs a team number with the text it writes to; Main later sends a
            // score for team 2 and reads both texts.
            battleInfo = Scene.Place<BattleInfo>("BattleInfo", "timer", timer, "teamScores", new[] { Score(1, team1), Score(2, team2) });
            buttonToBattle = Scene.Place<ButtonToBattle>("ButtonToBattle", "button", toBattle);
            // The click is routed to ButtonToBattle.ToBattle, so invoking toBattle.onClick in Main
            // runs the same path as a tap.
            toBattle.onClick.AddListener(buttonToBattle.ToBattle);

            var cards = new ReferenceCards();
            // Four cards, suits 0 to 3, each with value suit + 1: cards.0 has suit 0 and value 1,
            // cards.3 has suit 3 and value 4.
            cards.SetList(new List<ReferenceCard>(Enumerable.Range(0, 4).Select(suit => new ReferenceCard(Fields("refId", "cards." + suit, "suit", suit, "value", suit + 1)))));
            var slots = new ReferenceCardsSlots();
            // Two slots with ids 0 and 1; only the second sets isHouse.
            slots.SetList(new List<ReferenceCardSlot> { new ReferenceCardSlot(Fields("refId", "slots.0", "id", 0)), new ReferenceCardSlot(Fields("refId", "slots.house", "id", 1, "isHouse", true)) });
            var counters = new ReferenceRewardCounters();
            // One reward counter whose rewards field holds three daily rewards; Main prints this
            // count of 3 next to the counter.
            counters.Save(new List<IReference> { Scene.Wire(new ReferenceRewardCounter(Fields("refId", "rewards.counter.daily")), "rewards", Resources("rewards.daily.1", "rewards.daily.2", "rewards.daily.3")) });
            var tops = new ReferenceTops();
            // The earnings top points at resources.earnings, the same id the resources list below
            // declares, so DataTop.Enter can find that resource.
            tops.Save(new List<IReference> { Scene.Wire(new ReferenceTop(Fields("refId", "tops.earnings")), "resourceId", "resources.earnings") });
            // The references are placed before the data container because DataContainer.Awake
            // fills every collection from the references field handed to it here.
            references = Scene.Place<ReferencesContainerCards>("References", "cards", cards, "slots", slots, "resources", Resources("resources.time.daily", "resources.earnings"), "rewardsCounters", counters, "tops", tops);
            data = Scene.Place<DataContainer>("Data", "references", references);
            Scene.Place<DailyBonusController>("DailyBonus");

            // One unit per gun: each unit's weapons array holds only the gun at the same index.
            units = weapons.Select(weapon => Scene.Place<PController>("Unit", "weapons", new[] { weapon })).ToArray();
            units[1].transform.position = new Vector3(10, 0, 5);
            // The first unit starts as the current one; Main switches to units[1] later with
            // Choose.
            gameManager = Scene.Place<GameManager>("GameManager", "current", units[0]);
            // The mask 32 has only bit 5 set, so it selects layer 5 alone.
            rig = Scene.Place<TopDownCamera>("Rig", "camera", camera, "shopCullingMask", (LayerMask)32);
            // The camera hangs under a pivot that hangs under the rig; ShowCamera reads yaw from
            // the rig and pitch from the pivot.
            camera.transform.parent = new GameObject("Pivot").transform;
            camera.transform.parent.parent = rig.transform;
            Scene.Place<Ammunition>("Ammunition", "shells", shells);

            items = Scene.Place<InteractiveItemController>("Items", "grenadeImage", grenadeImage, "grenadeCount", grenadeCount, "turretImage", turretImage, "turretCount", turretCount);
            // Each view gets its own three texts and button; Main clicks localButton and reads
            // both text arrays.
            serverData = Scene.Place<WindowServerData>("WindowServerData", "page", Page.ServerData, "serverView", View(serverTexts, serverButton), "localView", View(localTexts, localButton));
            var mapper = Scene.Wire(new TransformMapper(), "parent", topTab.transform, "enterTab", enterTab, "topTab", topTab, "button", enterButton);
            Scene.Place<WindowTournament>("WindowTournament", "page", Page.Tournament, "placers", new List<TransformMapper> { mapper });
        }

        /// <summary>
        /// Turns alternating key/value arguments into a dictionary: Fields("refId", "x", "id", 0)
        /// gives {refId: "x", id: 0}. Keys must be strings or the cast throws, a repeated key makes
        /// ToDictionary throw, and with an odd count the last argument is dropped because
        /// pairs.Length / 2 rounds down.
        /// </summary>
        public static Dictionary<string, object> Fields(params object[] pairs) => Enumerable.Range(0, pairs.Length / 2).ToDictionary(i => (string)pairs[2 * i], i => pairs[2 * i + 1]);

        /// <summary>
        /// A resources list with one plain Reference per id, each id stored under refId.
        /// </summary>
        private static ReferenceResources Resources(params string[] ids)
        {
            var resources = new ReferenceResources();
            resources.Save(ids.Select(id => (IReference)new Reference(Fields("refId", id))).ToList());
            return resources;
        }

        /// <summary>
        /// Places count separate text objects, all named Text.
        /// </summary>
        private static TextMeshProUGUI[] Texts(int count) => Enumerable.Range(0, count).Select(i => Scene.Place<TextMeshProUGUI>("Text")).ToArray();

        /// <summary>
        /// The view gets a new list, but the TextMeshProUGUI objects in it are the same ones, so
        /// Main can read what the view writes.
        /// </summary>
        private static DataView View(TextMeshProUGUI[] texts, Button button) => Scene.Wire(new DataView(), "dataTexts", texts.ToList(), "button", button);

        /// <summary>
        /// Each gun gets its own new Settings with a cage and an ammunition clamper, so the two
        /// guns share no Clamper objects.
        /// </summary>
        private static Weapon Gun(string name) => Scene.Place<Weapon>(name, "settings", new Settings { [SettingName.Cage] = new Clamper(0, 30, 30), [SettingName.Ammunition] = new Clamper(0, 90, 90) });

        private static TeamScore Score(int team, TextMeshProUGUI text) => Scene.Wire(new TeamScore(), "team", team, "text", text);
    }

    /// <summary>
    /// Keeps the messages it gets, as a listener of a sender.
    /// </summary>
    public class Recorder : ISubscriber
    {
        /// <summary>
        /// Each entry keeps the message with the exact parameter array it came with, in arrival
        /// order; Main reads the last entry and filters by message.
        /// </summary>
        public readonly List<(Message message, object[] parameters)> messages = new List<(Message, object[])>();
        public string Description { get; set; } = "Recorder";

        public void Reaction(Message message, params object[] parameters) => messages.Add((message, parameters));

        /// <summary>
        /// Prints entries as Message(p1, p2) joined by "; ", for example Timer(75, Battle).
        /// </summary>
        public override string ToString() => string.Join("; ", messages.Select(m => m.message + "(" + string.Join(", ", m.parameters) + ")"));
    }

    public static class Program
    {
        public static void Main()
        {
            var game = new Game();
            var hub = new Recorder();
            // Subscribes through StaticContainer: if no UI static is found the call does nothing
            // and the hub stays empty.
            StaticType.UI.AddSubscriber(hub);
            var daily = ExtensionsBase.GetData<DataResource>(ReferenceType.Resources, "resources.time.daily");
            var counter = ExtensionsBase.GetData<DataRewardCounter>(ReferenceType.RewardsCounter, "rewards.counter.daily");
            // Puts the daily time 36 * 60 * 60 = 129600 Unix seconds before now, with one reward
            // already counted, so the next frames run with a daily time a day and a half old.
            daily.Set(ExtensionsBase.CurrentTime() - 36 * 60 * 60);
            counter.Counter = 1;
            Console.WriteLine($"Daily time {daily.Value}, counter {counter.Counter} of {counter.Reference.Rewards.Items.Count}");

            // Nothing in the scene reacts until frames run; the state is read after two, then
            // again after four more for the daily check.
            Frames(2);
            Console.WriteLine($"Page {game.ui.Page}; to battle shown {game.buttonToBattle.gameObject.activeSelf}, interactable {game.toBattle.interactable}");
            Frames(4);
            Console.WriteLine($"Daily check: time {daily.Value}, counter {counter.Counter}, page {game.ui.Page}");
            // Each card item is cast to DataCard and its reference to ReferenceCard; an item of
            // another class would make the cast throw.
            foreach (DataCard card in game.data[ReferenceType.Cards].Items)
                Console.WriteLine($"Card {card.Id}: suit {((ReferenceCard)card.Reference).Suit}, value {((ReferenceCard)card.Reference).CardValue}, color {card.Color}");

            StaticType.UI.Reaction(Message.RequestPage, Page.Base);
            game.toBattle.onClick.Invoke();
            Console.WriteLine($"Clicked to battle: interactable {game.toBattle.interactable}; the hub sent {hub}");
            StaticType.UI.Reaction(Message.Timer, 75, GamePhase.Battle);
            StaticType.UI.Reaction(Message.SetTeamScore, 2, 7);
            Console.WriteLine($"Battle info: {game.timer.text}, team 1 {game.team1.text}, team 2 {game.team2.text}");
            Console.WriteLine($"Cloak sets: {StaticType.SetsContainer.Instance<ISetsContainer>().Sets.Length}");

            game.weapons[0].Fire();
            Console.WriteLine($"Fired: ammunition {game.shells.text}");
            // Axis values come as a dictionary from axis index to value, here both axes at 1.
            StaticType.UI.Reaction(Message.Axis, new Dictionary<int, float> { [0] = 1, [1] = 1 });
            Frames(60);
            ShowCamera(game, "Left stick (1, 1)");
            StaticType.UI.Reaction(Message.Zoom, 0.8f);
            Frames(120);
            ShowCamera(game, "Zoom 0.8");
            StaticType.UI.Reaction(Message.SwitchCamera);
            ShowCamera(game, "Switch camera");
            StaticType.UI.Reaction(Message.SwitchCamera);
            StaticType.UI.Reaction(Message.RequestPage, Page.Shop);
            // A single touch at (100, 900) that moved 20 units right since the last frame, held
            // for six frames.
            Input.touches = new[] { new Touch { position = new Vector2(100, 900), deltaPosition = new Vector2(20, 0) } };
            Frames(6);
            // Touches are cleared so later frames do not keep reading the same drag.
            Input.touches = new Touch[0];
            ShowCamera(game, "Shop, touch moved right");
            StaticType.UI.Reaction(Message.RequestPage, Page.Battle);
            // After Choose, units[1] is current and only its gun fires twice before the camera is
            // printed again.
            game.gameManager.Choose(game.units[1]);
            game.weapons[1].Fire();
            game.weapons[1].Fire();
            Frames(60);
            ShowCamera(game, "Chose the other unit, fired twice");
            StaticType.UI.Reaction(Message.GrenadesUse, 3, 5, "Grenade", game.units[1].transform);
            StaticType.UI.Reaction(Message.TurretUse, 1, 5, "Turret", game.units[1].transform);
            Frames(60);
            // Takes the first InteractiveTimer in the scene; indexing throws if none exists after
            // the grenade and turret messages.
            var timer = UnityEngine.Object.FindObjectsOfType<InteractiveTimer>()[0];
            Console.WriteLine($"Grenades {game.grenadeCount.text} ({game.grenadeImage.color}), turrets {game.turretCount.text} ({game.turretImage.color}); timer under {timer.transform.parent.name}: {timer.GetComponent<Text>().text}");
            // After 300 more frames any timer that counted to zero has destroyed its own object,
            // which the count shows.
            Frames(300);
            Console.WriteLine($"Timers left after 5 s: {UnityEngine.Object.FindObjectsOfType<InteractiveTimer>().Length}");

            // The two dictionaries carry server and local values: level, coins and saved for each.
            StaticType.UI.Reaction(Message.RequestPage, Page.ServerData, Game.Fields("level", 12, "coins", 300, "saved", "today"), Game.Fields("level", 9, "coins", 120, "saved", "yesterday"));
            Console.WriteLine($"Server data shown {game.serverData.gameObject.activeSelf}: server {string.Join(", ", game.serverTexts.Select(t => t.text))}; local {string.Join(", ", game.localTexts.Select(t => t.text))}");
            game.localButton.onClick.Invoke();
            Frames(61);
            // messages[^1] is the last recorded message; it throws if the hub received nothing.
            Console.WriteLine($"Clicked local: shown {game.serverData.gameObject.activeSelf}; the hub's last message {hub.messages[^1].message}");

            var earnings = ExtensionsBase.GetData<DataResource>(ReferenceType.Resources, "resources.earnings");
            earnings.Set(250);
            // The tournament page is requested twice in a row before the tabs are read.
            for (int show = 0; show < 2; show++) StaticType.UI.Reaction(Message.RequestPage, Page.Tournament);
            Console.WriteLine($"Tournament: enter tab {game.enterTab.activeSelf}, top tab {game.topTab.activeSelf}");
            game.enterButton.onClick.Invoke();
            // DataTop.Enter adds this same DataResource to the top's members rather than a copy,
            // so a value set after entering is what a member shows: an ItemTop built from it reads
            // resources.earnings: 400.
            earnings.Set(400);
            StaticType.UI.Reaction(Message.RequestPage, Page.Tournament);
            Console.WriteLine($"Entered: top tab {game.topTab.activeSelf}, members {string.Join(", ", UnityEngine.Object.FindObjectsOfType<ItemTop>().Select(item => item.GetComponent<Text>().text))}");
            // Lists the first parameter of every ZoomPercent message the UI sent, in order.
            Console.WriteLine($"The hub sent ZoomPercent {string.Join(", ", hub.messages.FindAll(m => m.message == Message.ZoomPercent).Select(m => m.parameters[0]))}");
        }

        /// <summary>
        /// Prints the rig's position and yaw, the pivot's pitch, then either the orthographic size
        /// to two decimals or the camera's local position, plus the ammunition text.
        /// </summary>
        private static void ShowCamera(Game game, string what)
        {
            var camera = game.camera;
            Console.WriteLine($"{what}: rig at {game.rig.transform.position}, yaw {game.rig.transform.eulerAngles.y}, pitch {camera.transform.parent.localEulerAngles.x}, "
                + (camera.orthographic ? $"orthographic size {camera.orthographicSize:F2}" : $"perspective, camera at {camera.transform.localPosition}") + $"; ammunition {game.shells.text}");
        }

        /// <summary>
        /// Zero or a negative count runs no frame.
        /// </summary>
        private static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Scene.Frame();
        }
    }
}

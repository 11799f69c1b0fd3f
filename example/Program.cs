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
        public readonly CloakSet[] cloakSets = { new CloakSet(), new CloakSet() };
        public readonly SetsContainer sets;
        public readonly TextMeshProUGUI timer = Scene.Place<TextMeshProUGUI>("Timer");
        public readonly TextMeshProUGUI team1 = Scene.Place<TextMeshProUGUI>("Team1");
        public readonly TextMeshProUGUI team2 = Scene.Place<TextMeshProUGUI>("Team2");
        public readonly BattleInfo battleInfo;
        public readonly Button toBattle = Scene.Place<Button>("ToBattle");
        public readonly ButtonToBattle buttonToBattle;

        public Game()
        {
            sets = Scene.Place<SetsContainer>("Sets", "sets", cloakSets);
            battleInfo = Scene.Place<BattleInfo>("BattleInfo", "timer", timer, "teamScores", new[] { Score(1, team1), Score(2, team2) });
            buttonToBattle = Scene.Place<ButtonToBattle>("ButtonToBattle", "button", toBattle);
            toBattle.onClick.AddListener(buttonToBattle.ToBattle);
        }

        private static TeamScore Score(int team, TextMeshProUGUI text) => Scene.Wire(new TeamScore(), "team", team, "text", text);
    }

    /// <summary>
    /// Keeps the messages it gets, as a listener of a sender.
    /// </summary>
    public class Recorder : ISubscriber
    {
        public readonly List<(Message message, object[] parameters)> messages = new List<(Message, object[])>();
        public string Description { get; set; } = "Recorder";

        public void Reaction(Message message, params object[] parameters) => messages.Add((message, parameters));

        public override string ToString() => string.Join("; ", messages.Select(m => m.message + "(" + string.Join(", ", m.parameters) + ")"));
    }

    public static class Program
    {
        public static void Main()
        {
            var game = new Game();
            var hub = new Recorder();
            StaticType.UI.AddSubscriber(hub);
            Frames(3);
            Console.WriteLine($"Page {game.ui.Page}; to battle shown {game.buttonToBattle.gameObject.activeSelf}, interactable {game.toBattle.interactable}");
            game.toBattle.onClick.Invoke();
            Console.WriteLine($"Clicked to battle: interactable {game.toBattle.interactable}; the hub sent {hub}");
            StaticType.UI.Reaction(Message.Timer, 75, GamePhase.Battle);
            StaticType.UI.Reaction(Message.SetTeamScore, 2, 7);
            Console.WriteLine($"Battle info: {game.timer.text}, team 1 {game.team1.text}, team 2 {game.team2.text}");
            Console.WriteLine($"Cloak sets: {StaticType.SetsContainer.Instance<ISetsContainer>().Sets.Length}");
        }

        private static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Scene.Frame();
        }
    }
}

// The start: does the host's part that Unity would do. Starts the game server stand-in on loopback, loads the
// menu scene and reads typed commands from standard input.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // The first command-line argument replaces the server address before the server is built
        // and before any request reads ServerURL.
        if (args.Length > 0) ServerCallHandler.ServerURL = args[0];
        var server = new GameServer(ServerCallHandler.ServerURL);
        server.Start();
        Scenes.Register();
        Engine.Load(Scenes.Menu);
        // Each command is followed by the same call that wait makes with its own number, so the
        // scene moves on before the next prompt.
        Engine.Run(1);
        Console.WriteLine("Commands: MESSAGE | OBJECT MESSAGE [ARG] | back | fire | wait SECONDS | show | menu | quit");
        string line;
        // The loop ends when the game asks to quit, when input ends and ReadLine returns null, or
        // when the line is quit.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "back": Engine.Press(KeyCode.Escape); break;
                case "fire": tempEvent.GuidedFirePressed(); break;
                // wait and show use continue, so they skip the Engine.Run(1) at the end of the
                // loop; a bare wait has no number to parse.
                case "wait": Engine.Run(float.Parse(words[1])); continue;
                case "show": Show(); continue;
                case "menu":
                    // Setting this flag before the menu reloads lets
                    // Tank3DMenuTutorialManager.Start choose the post-play tutorial.
                    Constants.isComingFromGameplay = true;
                    Application.LoadLevel(Scenes.Menu);
                    break;
                default: Send(words); break;
            }
            Engine.Run(1);
        }
        server.Stop();
    }

    static void Send(string[] words)
    {
        // With one word, the word is a message for the MainMenu object; with more, the first word
        // is an exact object name and the first match is used.
        GameObject target = words.Length == 1 ? UnityEngine.Object.FindObjectOfType<MainMenu>()?.gameObject : Engine.Objects.FirstOrDefault(g => g.name == words[0]);
        if (target == null)
        {
            Console.WriteLine("No object " + (words.Length == 1 ? "MainMenu" : words[0]) + " in scene " + Engine.Scene);
            return;
        }
        object arg = null;
        // The third word is tried as an int, then as a bool, else kept as text: "a b 7" passes 7,
        // "a b true" passes true, "a b x" passes "x"; any later words are ignored.
        if (words.Length > 2) arg = int.TryParse(words[2], out int n) ? n : bool.TryParse(words[2], out bool b) ? b : words[2];
        target.SendMessage(words[words.Length == 1 ? 0 : 1], arg);
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Engine.Scene);
        MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
        if (menu) Console.WriteLine("view: " + menu.currentView);
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            TextMesh text = g.GetComponent<TextMesh>();
            if (text && text.text != "") Console.WriteLine("text " + g.name + ": " + text.text.Replace("\n", " / "));
        }
        var panels = Engine.Objects.Select(g => g.GetComponent<AnimateTweenUsingPositionArray>())
            .Where(p => p && p.gameObject.activeInHierarchy && Vector3.Distance(p.transform.localPosition, p.positions[0]) < 1);
        Console.WriteLine("panels on screen: " + string.Join(", ", panels.Select(p => p.name)));
        Console.WriteLine("gold: " + Constants.getPlayerCoins() + "  cash: " + Constants.getPlayerCash() + "  energy: " + EnergyManager.EnergyValue + "/" + EnergyManager.MaxEnergy);
    }
}

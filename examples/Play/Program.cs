// The start: Unity's part and no more. Points the game's site and PlayerPrefs at this machine, starts the
// web-server stand-in, builds the scenes' objects as the scenes would hold them, runs frames and reads
// commands from standard input (README.md lists them).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

var site = Directory.GetCurrentDirectory();
while (!Directory.Exists(Path.Combine(site, "site")) && Path.GetDirectoryName(site) != null) site = Path.GetDirectoryName(site);
site = Path.Combine(site, "site");
Scenes.Register(site);
// The game scene needs the Loader that scene "1" starts and keeps, and a room as the menu sets it up.
var game = args.FirstOrDefault() == Map.gameScene;
if (args.Length == 0 || game) SceneManager.LoadScene("1");
if (game)
{
    // Opened as a level opens it, its room hosted (offline, as the Host window's Start before a connection),
    // with objects to try the jobs on.
    bs._Loader.InitRoom();
    bs._Loader.StartCoroutine(bs.room.Map.LoadingScreen());
    PhotonNetwork.offlineMode = true;
    bs._Loader.HostGameRoom();
    Scenes.Trial();
}
else if (args.Length > 0) SceneManager.LoadScene(args[0]);
var shown = 0;
for (string line; (line = Console.ReadLine()) != null;)
{
    var cmd = line.Trim().Split(' ', 2);
    var arg = cmd.Length > 1 ? cmd[1] : "";
    // A command that throws is logged as Unity logs an exception, and the start goes on.
    try
    {
        switch (cmd[0])
        {
            case "frames":
                for (var i = int.Parse(arg); i > 0; i--) Engine.RunFrame();
                break;
            case "key":
                Engine.KeyDown(Enum.Parse<KeyCode>(arg));
                Engine.RunFrame();
                Engine.KeyUp(Enum.Parse<KeyCode>(arg));
                Engine.RunFrame();
                break;
            case "hold":
                Engine.KeyDown(Enum.Parse<KeyCode>(arg));
                break;
            case "release":
                Engine.KeyUp(Enum.Parse<KeyCode>(arg));
                break;
            case "mouse":
                var delta = arg.Split(' ');
                Input.axes["Mouse X"] = float.Parse(delta[0]);
                Input.axes["Mouse Y"] = float.Parse(delta[1]);
                Engine.RunFrame();
                Input.axes.Clear();
                break;
            case "scroll":
                Input.mouseScrollDelta = new Vector2(0, float.Parse(arg));
                Engine.RunFrame();
                Input.mouseScrollDelta = Vector2.zero;
                break;
            case "type":
                Engine.Type(arg.Replace("\\b", "\b").Replace("\\n", "\n"));
                Engine.RunFrame();
                break;
            case "click":
                Engine.Click(arg);
                Engine.RunFrame();
                break;
            case "call":
                var words = arg.Split(' ');
                var name = words[0].Split('.');
                var target = UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).FirstOrDefault(a => a.GetType().Name == name[0]);
                var method = target?.GetType().GetMethods().FirstOrDefault(m => m.Name == name[1] && m.GetParameters().Length == words.Length - 1);
                if (method == null) Debug.LogError("no method " + words[0] + " with " + (words.Length - 1) + " arguments");
                method?.Invoke(target, method.GetParameters().Select((p, i) => Arg(words[i + 1], p.ParameterType)).ToArray());
                Engine.RunFrame();
                break;
            case "file":
                OpenFileDialog.path = Path.GetFullPath(arg);
                break;
            case "join":
                var join = arg.Split(' ', 2);
                // A room made for that player is set up as a host sets one up: a map of site/maps/ and a player limit.
                var sets = new RoomSettings { map = bs.Proxy<WebApplication4.IController>.server.GetMaps(WebApplication4.OrderBy.Date, 0, (GameType)(-1), AccessLevel.Dev).First(m => m.uid.StartsWith("maps")) };
                PhotonNetwork.JoinFakePlayer(join[0], join.Length > 1 ? join[1] : null, new RoomOptions
                    { MaxPlayers = (byte)sets.maxPlayers, CustomRoomProperties = new() { ["sets"] = sets }, CustomRoomPropertiesForLobby = new[] { "sets" } });
                Engine.RunFrame();
                break;
            case "show":
                foreach (var d in Engine.drawn) Console.WriteLine("gui  " + d);
                foreach (var t in UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.UI.Text)).Cast<UnityEngine.UI.Text>())
                    if (!string.IsNullOrEmpty(t.text)) Console.WriteLine("text " + t.name + ": " + t.text);
                foreach (var t in UnityEngine.Object.FindObjectsOfType(typeof(GUIText)).Cast<GUIText>())
                    if (!string.IsNullOrEmpty(t.text)) Console.WriteLine("text " + t.name + ": " + t.text);
                if (bs._Game && bs._Game.objectItems.Count > 0) Console.WriteLine("items " + string.Join(", ", bs._Game.objectItems.Select(a => a.name)));
                if (bs._Game) foreach (var pl in bs._Game.players) Console.WriteLine($"player {pl.name} pos {pl.pos} life {pl.life} {(pl.dead ? "dead" : "gun " + pl.curGun.name)}");
                if (bs._Game) Console.WriteLine("glasses " + bs._Game.glasses.Count);
                if (UnityEngine.Object.FindObjectsOfType(typeof(Renderer)).Length is > 0 and var n) Console.WriteLine("renderers " + n);
                foreach (var l in Engine.log.Skip(shown)) Console.WriteLine(l);
                shown = Engine.log.Count;
                break;
        }
    }
    catch (Exception e)
    {
        Debug.LogException(e is System.Reflection.TargetInvocationException t ? t.InnerException : e);
    }
}

// A word as a parameter's type: an enum's name, a comma-separated array, or what Convert takes.
static object Arg(string word, Type type)
{
    if (type.IsEnum) return Enum.Parse(type, word);
    if (!type.IsArray) return Convert.ChangeType(word, type);
    var items = word.Split(',', StringSplitOptions.RemoveEmptyEntries);
    var array = Array.CreateInstance(type.GetElementType(), items.Length);
    for (var i = 0; i < items.Length; i++) array.SetValue(Arg(items[i], type.GetElementType()), i);
    return array;
}

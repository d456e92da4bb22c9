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
SceneManager.LoadScene(args.Length > 0 ? args[0] : "1");
var shown = 0;
for (string line; (line = Console.ReadLine()) != null;)
{
    var cmd = line.Trim().Split(' ', 2);
    var arg = cmd.Length > 1 ? cmd[1] : "";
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
        case "type":
            Engine.Type(arg);
            Engine.RunFrame();
            break;
        case "click":
            Engine.Click(arg);
            Engine.RunFrame();
            break;
        case "call":
            var name = arg.Split('.');
            var target = UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).FirstOrDefault(a => a.GetType().Name == name[0]);
            try
            {
                target?.GetType().GetMethod(name[1], Type.EmptyTypes)?.Invoke(target, null);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            Engine.RunFrame();
            break;
        case "file":
            OpenFileDialog.path = Path.GetFullPath(arg);
            break;
        case "join":
            PhotonNetwork.JoinFakePlayer(arg);
            Engine.RunFrame();
            break;
        case "show":
            foreach (var d in Engine.drawn) Console.WriteLine("gui  " + d);
            foreach (var t in UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.UI.Text)).Cast<UnityEngine.UI.Text>())
                if (!string.IsNullOrEmpty(t.text)) Console.WriteLine("text " + t.name + ": " + t.text);
            foreach (var t in UnityEngine.Object.FindObjectsOfType(typeof(GUIText)).Cast<GUIText>())
                if (!string.IsNullOrEmpty(t.text)) Console.WriteLine("text " + t.name + ": " + t.text);
            foreach (var l in Engine.log.Skip(shown)) Console.WriteLine(l);
            shown = Engine.log.Count;
            break;
    }
}

using UnityEngine;
using UnityEngine.UI;

// The scenes' objects as the scenes hold them; missing art is left empty.
static class Scenes
{
    public static void Register(string site)
    {
        Base.mainSite = new System.Uri(site + "/").AbsoluteUri;
        bs.Proxy<WebApplication4.IController>.server = new WebApplication4.Controller(site);
        Engine.scenes["1"] = Scene1;
    }

    // Builds an object inactive, sets its fields, then wakes it, as a scene's serialized object is.
    static T Make<T>(string name, System.Action<T> set = null) where T : Component
    {
        var g = new GameObject(name);
        g.SetActive(false);
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        g.SetActive(true);
        return c;
    }

    static void Scene1()
    {
        var settings = Make<Settings>("Settings", s => s.version = 1);
        var input = Make<Input2>("Input2");
        Make<GameConsole>("GameConsole");
        Make<Window>("Window");
        Make<Loader>("Loader", l =>
        {
            l.settingsPrefab = settings;
            l.Input2 = input;
            l.logGuiText = l.gameObject.AddComponent<GUIText>();
        });
        Make<Menu>("Menu", m =>
        {
            m.versionText = new GameObject("versionText").AddComponent<Text>();
            m.browserServers = Button(m.MultiplayerWindow);
            m.hostGame = Button(m.ShowHostGameWindow);
            m.settingsButton = Button(bs._Loader.ShowSettingsWindow);
        });
    }

    static Button Button(UnityEngine.Events.UnityAction onClick)
    {
        var b = new GameObject(onClick.Method.Name).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }
}

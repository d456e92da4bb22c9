/*
 * Maps named actions to one or more KeyCodes and answers key queries for the game. Awake fills
 * keys with the defaults. On first use, alternatives copies those defaults to keysOrg, loads saved
 * bindings from PlayerPrefs outside the editor, and indexes each binding by its main KeyCode in a
 * static array. A query looks up the queried key's binding and tests every bound key, while
 * unbound keys are read directly. A GUI window lets the player rebind slots, saving the JSON to
 * PlayerPrefs after each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using KeyAction = Player.KeyAction;

[Serializable]
public class Input2 : bs
{
    public bool bot;

    public class Axis
    {
        public string s;
        public float min;
    }

    public struct DR
    {
        public KeyCode key;
        public Func<KeyCode, bool> func;

        public DR(KeyCode key, Func<KeyCode, bool> func)
        {
            this.key = key;
            this.func = func;
        }
    }

    /// <summary>
    /// Size of both lookup arrays, so any KeyCode used as an index must be below 500.
    /// </summary>
    const int maxKeys = 500;

    List<SaveKeyCode> keys = new List<SaveKeyCode>();
    List<SaveKeyCode> keysOrg;
    /// <summary>
    /// Static, so every instance shares one index. It holds the same SaveKeyCode objects as keys,
    /// which makes in-place edits take effect without a Refresh.
    /// </summary>
    static SaveKeyCode[] m_alternatives;
    public bool secondPlayer = false;
    /// <summary>
    /// Clearing first stops the defaults being added twice. Add order sets row order in the
    /// settings window, and each action's first key becomes its main lookup key.
    /// </summary>
    void Awake()
    {
        keys.Clear();
        Add("Menu", KeyCode.Escape);
        Add("Map", KeyCode.M);
        Add("Up", KeyCode.W, KeyCode.UpArrow);
        Add("Down", KeyCode.S, KeyCode.DownArrow);
        Add("Left", KeyCode.A, KeyCode.LeftArrow);
        Add("Right", KeyCode.D, KeyCode.RightArrow);
        Add("Drop weapon", KeyCode.G);
        Add("Action", KeyCode.F);
        Add("Jump", KeyCode.Space);
        Add("Crouch", KeyCode.X, KeyCode.C);
        Add("Sprint", KeyCode.LeftShift);
        Add("aim",KeyCode.Mouse2);
    }

    public bool disable
    {
        get
        {
            // Bots, and typing into a text control in an open window, suppress all key queries.
            return bot || (Window.textControlActive && GuiClasses.win.active);
        }
    }


    public bool GetMouseButtonDown(int mousebutton)
    {
        return GetKeyDown(KeyCode.Mouse0 + mousebutton);
    }
    internal bool GetMouseButton(int v)
    {
        return GetKey(KeyCode.Mouse0 + v);
    }
    public Vector2 GetMouse()
    {
        // On desktop, mouse movement reads as zero while the cursor is unlocked.
        Vector2 s = Vector2.Scale(mouseDelta, userSettings.sensivity);
        if (!lockCursor && !AndroidIOS)
            return Vector2.zero;
        return s;
    }
    internal SaveKeyCode[] alternatives
    {
        get
        {
            // Lazy initialisation, run again if the array was never built or is empty.
            if (m_alternatives == null || m_alternatives.Length == 0)
                InitDict();
            return m_alternatives;
        }
    }

   public void InitDict()
    {
        // Captured only once and before any saved bindings load, so keysOrg holds the Awake
        // defaults that Reset Keyboard restores.
        if (keysOrg == null || keysOrg.Count == 0)
            keysOrg = Serializer.DeepClone(keys);
        m_alternatives = new SaveKeyCode[maxKeys];
        if (!Application.isEditor)
        {
            string json = PlayerPrefs.GetString("keys");
            if (!string.IsNullOrEmpty(json))
            {
                try
                {
                    keys = fastJSON.JSON.ToObject<List<SaveKeyCode>>(json);
                }
                catch (Exception e)
                {
                    if (Application.isEditor) throw;
                    // A corrupt saved string is logged and the defaults stay in use.
                    Debug.LogError(e);
                }
            }
        }


        Refresh();
    }



    /// <summary>
    /// key must hold at least one KeyCode, because key[0] becomes the main lookup key.
    /// </summary>
    public void Add(string descr, params KeyCode[] key)
    {
        SaveKeyCode k = new SaveKeyCode()
        {
            descr = descr,
            keyCodeAlt = new List<KeyCode>(key),
            main = key[0]
        };
        keys.Add(k);
    }

    public void Refresh()
    {
        // Slots are overwritten, never cleared. If two bindings share a main key, the later one
        // wins.
        foreach (SaveKeyCode k in keys)
            m_alternatives[(int)k.main] = k;
    }


    public void Save()
    {
        PlayerPrefs.SetString("keys", fastJSON.JSON.ToJSON(keys));
    }

    public bool GetKey(KeyCode key)
    {
        if (disable) return false;
        return GetKey(key, KeyAction.Key,false);
    }
    public bool GetKeyDown(KeyCode key)
    {
        return GetKeyDown(key, false);
    }

    public bool GetKeyDown(KeyCode key, string s)
    {
        _Hud.CenterText(string.Format(s, key));
        return GetKeyDown(key);
    }

    public bool GetKeyDown(KeyCode key, bool force)
    {
        if (disable) return false;
        return GetKey(key, KeyAction.KeyDown, force);
    }
    public bool GetKeyUp(KeyCode key)
    {
        if (disable) return false;
        // Also returns true when the last GUI event was a KeyUp for this key.
        if (ext.lastEvent != null && ext.lastEvent.type == EventType.KeyUp && ext.lastEvent.keyCode == key) return true;
        return GetKey(key, KeyAction.KeyUp, false);
    }
    public bool GetKey(KeyCode key, KeyAction GetKey, bool force = false)
    {
        // An open window blocks input unless force is set.
        if (GuiClasses.win.active && !force) return false;
        // Lookup uses the queried key as the action's main key. GetKey(KeyCode.W) tests every key
        // in the Up binding, so W itself counts only while it still sits in keyCodeAlt.
        SaveKeyCode s = alternatives[(int)key];
        if (s == null)
            return ParseAction(GetKey, key);
        var k = s.keyCodeAlt;
        for (int i = 0; i < k.Count; i++)
        {
            KeyCode keyCode = k[i];
            if (ParseAction(GetKey, keyCode))
                return true;
        }
        return false;
    }

    private bool ParseAction(KeyAction GetKey, KeyCode key)
    {
        if (GetKey == KeyAction.KeyUp && Input.GetKeyUp(key))
            return true;
        if (GetKey == KeyAction.KeyDown && Input.GetKeyDown(key))
            return true;
        if (GetKey == KeyAction.Key && InputGetKey(key))
            return true;
        return false;
    }
    public bool InputGetKey(KeyCode key)
    {

        return Input.GetKey(key);
    }



    static Axis[] m_buttons;

    /// <summary>
    /// Built lazily. It maps KeyCode indices to an axis name and a signed threshold. Each pair of
    /// indices shares an axis name with opposite signs of 0.3, and the scroll-wheel pair uses
    /// 0.001.
    /// </summary>
    public static Axis[] Buttons
    {
        get
        {
            if (m_buttons == null)
            {
                m_buttons = new Axis[maxKeys];
                float f = 0.3f;
                SetAxis(97, "1x", -f);
                SetAxis(100, "1x", f);
                SetAxis(119, "1y", -f);
                SetAxis(115, "1y", f);

                SetAxis(461, "13", f);
                SetAxis(462, "13", -f);
                SetAxis(463, "14", f);
                SetAxis(464, "14", -f);
                SetAxis(465, "15", f);
                SetAxis(466, "15", -f);
                SetAxis(467, "16", f);
                SetAxis(468, "16", -f);
                SetAxis(469, "17", f);
                SetAxis(470, "17", -f);

                SetAxis(276, "2x", -f);
                SetAxis(275, "2x", f);
                SetAxis(273, "2y", -f);
                SetAxis(274, "2y", f);

                SetAxis(481, "23", f);
                SetAxis(482, "23", -f);
                SetAxis(483, "24", f);
                SetAxis(484, "24", -f);
                SetAxis(485, "25", f);
                SetAxis(486, "25", -f);
                SetAxis(487, "26", f);
                SetAxis(488, "26", -f);
                SetAxis(489, "27", f);
                SetAxis(490, "27", -f);

                SetAxis(122, "Mouse ScrollWheel", -0.001f);
                SetAxis(120, "Mouse ScrollWheel", 0.001f);
            }
            return m_buttons;
        }
    }

    private static void SetAxis(int c, string s, float min)
    {
        m_buttons[c] = new Axis() { min = min, s = s };
    }

    /// <summary>
    /// Draws a description column plus five slot columns whose headers alternate between Player 1
    /// and Player 2. Clicking a slot rebinds it.
    /// </summary>
    public void SetupKeyboardWindow()
    {
        GuiClasses.win.SetupWindow(1400, 600);
        using (GuiClasses.BeginScrollView(null, true, true, false, 0, 0))
        {
            GUILayoutOption h = GUILayout.Height(32);
            GUIStyle style = GuiClasses.GetStyle("InputManagerKey");

            if (GuiClasses.Button("Reset Keyboard"))
            {
                // A deep copy keeps later edits from changing the defaults. Refresh then reindexes
                // the new objects.
                keys = fastJSON.JSON.DeepCopy(keysOrg);
                Refresh();
                Save();
            }
            GUILayout.BeginHorizontal();
            GUILayout.BeginVertical();
            GUILayout.Label("", style, h);
            foreach (SaveKeyCode k in keys)
                GUILayout.Label(Tr(k.descr) + ":", style, h);
            GUILayout.EndVertical();
            for(int i=0; i < 5; i++)
            {
                GUILayout.BeginVertical();
                GUILayout.Label("Player " + (i%2+1), style, h);
                foreach (SaveKeyCode k in keys)
                {
                    if(i < k.keyCodeAlt.Count)
                    {
                        // A slot holding 0 is shown as empty.
                        if (GUILayout.Button((k.keyCodeAlt[i] == 0 ? "" : k.keyCodeAlt[i]+""), style, h))
                            FetchKey(k, i);
                    }
                    else
                    {
                        if (GUILayout.Button(" ", style, h))
                        {
                            // Pads with empty slots up to column i. With 2 keys and a click in
                            // column 4, three zeros are added and slot 4 is fetched.
                            k.keyCodeAlt.AddRange(Enumerable.Repeat<KeyCode>(0, i - k.keyCodeAlt.Count + 1));
                            FetchKey(k, k.keyCodeAlt.Count-1);
                        }
                    }
                }
                GUILayout.EndVertical();
            }
            GUILayout.EndHorizontal();
        }
    }

    /// <summary>
    /// Shows a modal prompt and waits until FetchKey sees a held key. Escape cancels. Otherwise the
    /// key is stored in slot i and saved, and in debug builds Backspace clears the slot to 0.
    /// </summary>
    void FetchKey(SaveKeyCode a, int i)
    {
        print("fetch key "+ a);
        GuiClasses.win.ShowWindow(()=> { GuiClasses.Label("Press Any Key"); GuiClasses.win.showBackButton = false; } , true);
        _Loader.StartCoroutine(AddMethod(()=>FetchKey() != 0, () =>
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                GuiClasses.win.Back();
                return;
            }
            KeyCode key = FetchKey();
            a.keyCodeAlt[i] = key == KeyCode.Backspace && isDebug ? 0 : key;
            Save();
            GuiClasses.Back();
        }));
    }

    /// <summary>
    /// Returns the lowest held KeyCode from two scanned ranges, or 0 if none is held.
    /// </summary>
    KeyCode FetchKey()
    {
        for (int i = 0; i < 330; i++)
        {
            if (InputGetKey((KeyCode)i))
                return (KeyCode)i;
        }
        for (int i = 350; i < maxKeys; i++)
        {
            if (InputGetKey((KeyCode)i))
                return (KeyCode)i;
        }
        return 0;
    }
}

/// <summary>
/// Serialized binding record. main is the lookup index and keyCodeAlt holds the bound keys, with 0
/// marking an empty slot.
/// </summary>
[Serializable]
public class SaveKeyCode
{
    public string descr;
    public KeyCode main;
    public List<KeyCode> keyCodeAlt = new List<KeyCode>();
}

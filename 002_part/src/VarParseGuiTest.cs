/*
 * Test component that builds a sample Session object graph, hands it with the string "asd2" to
 * VarParse2, and draws that object's GUI each OnGUI call. The nested User, Symbol and Session
 * classes are sample data, with fields marked by FieldAtr and FieldAtrStart attributes. The
 * drawing sits inside a fixed screen area and a scroll view.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using VarSerialization;

public class VarParseGuiTest : MonoBehaviour {
    public class User {
        [FieldAtr(save = true, recursive = true)]
        public List<Symbol> symbols = new List<Symbol>();
        public float life = 5;
        public string name = "";

        public override string ToString() {
            return name;
        }
    }
    public class Symbol {
        public ObscuredFloat a;
        [FieldAtr(save = true, readOnly = true)]
        public Vector3 pos;
        [FieldAtrStart(save = true, recursive = true)]
        public TeamEnum myEnum = TeamEnum.Erik;
        public string asd = "";
    }

    public enum TestEnum {
        Value1,
        Value2,
        Value3
    }
    public class Session {
        [FieldAtr(recursive = true)]
        public string asd;
        public TestEnum testenum;
        public User user;
        public List<int> intlist;
        public Dictionary<string, string> stringDict;
        public Dictionary<string, User> users;
        public List<User> users2;
        public static List<User> users3;

        public SubsetList<User> sub;

        public Session() {
            asd = "";
            testenum = TestEnum.Value1;
            user = new User();
            intlist = new List<int>() { 1, 2, 3 };
            stringDict = new Dictionary<string, string>();
            users = new Dictionary<string, User>();
            users2 = new List<User>();
            // The lambda reads users3 each time it runs, so a later reassignment of the static
            // list is seen.
            sub = new SubsetList<User>(() => users3);
        }
        /// <summary>
        /// Runs once, before the first Session is created, so users3 already holds "one" and "two"
        /// when sub is built.
        /// </summary>
        static Session() {
            var list = new List<User>();
            list.Add(new User() { name = "one" });
            list.Add(new User() { name = "two" });
            users3 = list;
        }
    }
    public GUISkin skin;
    /// <summary>
    /// The initializer adds to the list the constructor created, giving users2 one User with life
    /// 30 and one default Symbol.
    /// </summary>
    public VarParse2 test = new VarParse2(new Session() { users2 = { new User() { life = 30, symbols = { new Symbol() } } } }, "asd2");
    
    void OnGUI() {
        Serializer.InvokeConstructor();
        GUI.skin = skin;
        // Area at (100,100), 400 by 200 pixels; it must be closed by the EndArea below.
        GUILayout.BeginArea(new Rect(100, 100, 400, 200), skin.window);
        // Disposing at the end of the using block ends the scroll view before FlexibleSpace and
        // EndArea run.
        using (GuiClasses.BeginScrollView()) {
            test.DrawGui();
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndArea();
    }
}

/*
 * Drives the in-game HUD from a center-text buffer that PreUpdate clears, Update and other callers
 * append to, and LateUpdate copies into the label, so appended text lasts one frame unless it is
 * re-added. Update also shows the observed player's life, money, ammo, armor, bomb indicator and
 * match time. Write keeps up to five short-lived lines in the kill and chat boxes. Typed chat is
 * gathered in UpdateChat or a touch keyboard and sent through CallRPC to TeamChat, which filters
 * it by team and mute before writing it.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Linq;

using static ext;
using static Base;
using NetworkPlayer = System.Int32;
using static GuiClasses;

public class Hud : bsNetwork
{
    /// <summary>
    /// Turning the HUD off also turns off its camera.
    /// </summary>
    public new bool enabled
    {
        get
        {
            return base.enabled;
        }
        set
        {
            bool en = value;
            camera.enabled = en;
            base.enabled = en;
        }
    }
    public Camera camera;
    public Transform damage;
    internal Animation damageAnim;
    int damageDealt;
    float damageDealtTime;
    public Text KillText;
    public Text chatOutput;
    public Text chatInput;
    public Text time;
    public Text life;
    public Text bullets;
    public Text money;
    public Text armor;
    public Image bomb;

    public Text centerText;
    public string centerTextText;

    /// <summary>
    /// Damage is accumulated and shown in the center text while less than 1 second has passed since
    /// the last hit. After that, Update resets it to zero.
    /// </summary>
    public void DamageDeal(int dmg)
    {
        damageDealt += dmg;
        damageDealtTime = Time.time;

    }

    public override void  Awake()
    {
        base.Awake();
        Singleton<Hud>.i = this;
        damageAnim = damage.GetComponentInChildren<Animation>();
        KillText.text = chatOutput.text = chatInput.text = "";
    }

    void OnEnable()
    {
        GLDebug.RegisterPreUpdate(PreUpdate);
    }

    /// <summary>
    /// A line identical to one already shown is ignored. More than five lines drop the oldest one,
    /// and each added line is scheduled for removal through AddMethod with a delay argument of 16.
    /// </summary>
    public void Write(Text text, string s2)
    {
        string s = s2 + "\r\n";
         if (text.text.Contains(s)) return;

        text.text += s;

        if(text.text.SplitToLines().Length>5)
            text.text = RemoveFirstLine(text.text);
        _Game.StartCoroutine(AddMethod(16, () => { text.text = text.text.Replace(s, ""); }));
    }

    /// <summary>
    /// Calls from Write always have a trailing CRLF, so the index found is at least 2 and only the
    /// first line is cut.
    /// </summary>
    public string RemoveFirstLine(string s)
    {
        int firstNewLine = s.IndexOf("\r\n", StringComparison.Ordinal) + 2;
        string restOfText = s.Substring(firstNewLine, s.Length - firstNewLine);
        return restOfText;
    }

    /// <summary>
    /// The buffer is cleared every frame, so the text is re-appended repeatedly for the given time
    /// to stay visible.
    /// </summary>
    public void CenterText(string text, float time)
    {
        this.StartCoroutine(AddMethodRepeat(time, () => CenterText(text)));
    }

    public void CenterText(string text)
    {
        centerTextText += text + "\n";
    }
    public void RpcKillText(string txt)
    {
        Write(_Hud.KillText, txt);
    }

    public void SetProgress(float Tm1)
    {
        // Tm1 is a fraction; for example, 0.456 becomes "Progress: 45%".
        CenterText(ConcatTr("Progress: ", (int)(Tm1 * 100), "%"));

    }

    void LateUpdate()
    {
        centerText.text = centerTextText;

        
    }

    void Update()
    {
        if (Time.time - damageDealtTime < 1)
            CenterText(damageDealt.ToStringC());
        else
            damageDealt = 0;
        if (_Game.gameState == Game.GameState.waitPls)
            CenterText("Waiting for players");
        else if (_Game.gameState == Game.GameState.finnish)
            CenterText("Game is over, next round starts in " + (int)_Game.matchTime);
        else if (_Game.gameState == Game.GameState.PreMatch)
            CenterText("Game starts in " + (int)_Game.matchTime);
        UpdateChat();
        Player p = _ObsPlayer;
        // Stats refresh only when an observed player exists and its money check passes.
        if (p && p.money)
        {
            life.text = Mathf.RoundToInt(p.life).ToStringC();
            money.text = p.inGameMoney < 0 ? "" : p.inGameMoney + "$";

            GunBase g = p.curGun;
            Weapon w = g as Weapon;
            // Full magazine and total counts are shown only for the local player's own weapon. A
            // knife shows count minus one, or nothing when count is 1 or less.
            if (w && p.IsMine)
                bullets.text = w.bullets + " /" + w.totalBullets;



            
            else if (g is Knife)
                bullets.text = g.count <= 1 ? "" : (g.count - 1).ToStringC();
            else
                bullets.text = g.count.ToStringC();
            float a = 0;
            // Armor shown is the sum of life over every owned Armor item.
            foreach (GunBase gun in p.guns)
                if (gun is Armor && gun.haveGun)
                    a += (gun as Armor).life;
            armor.text = a.ToStringC();


            _Hud.bomb.enabled = _Game.BombPlace != null && _ObsPlayer.c4.haveGun;

            // Refreshed at most once per TimeElapsed(1) interval. Seconds are not zero-padded, so
            // 65 seconds shows as "1:5".
            if (TimeElapsed(1))
            {
                var ts = TimeSpan.FromSeconds((double)_Game.matchTime);
                time.text = ts.Minutes + ":" + ts.Seconds;
            }


            if (_Hud.bomb.enabled)
                _Hud.bomb.color = Time.time % 0.4 < 0.2f && _ObsPlayer.bombIsNear ? Color.red : Color.green;


        }
    }

    void PreUpdate()
    {
        centerTextText = "";
    }


    void UpdateChat()
    {
        // Typed characters are read only while chat entry is active and no GUI window is open.
        if (win.active || !chatInputEnabled) return;
        foreach(char c in Input.inputString)
        {
            // Character code 8 removes the last character. On an empty line it closes chat entry
            // instead and relocks the cursor.
            if (c == 8)
            {
                if (chatInputText == "")
                {
                    chatInputEnabled = false;
                    lockCursor = true;
                }
                else
                    chatInputText = chatInputText.Substring(0, chatInputText.Length - 1);
            }
            else if (c == '\n' || c == '\r')
            {
                // Enter sends only a non-empty message, and always closes entry and clears the
                // text.
                if (chatInputText != "")
                    this.CallRPC(TeamChat, chatInputText, _photonPlayer, teamChat);
                chatInputText = "";
                chatInputEnabled = false;
                lockCursor = true;

            }
            else
                chatInputText += c;
        }

        chatInput.text = !chatInputEnabled ? "" : (teamChat ? "Team:" : "Chat:") + chatInputText; 
    }

    string chatInputText = "";
    bool teamChat;


    /// <summary>
    /// On mobile a touch keyboard is opened and the message is sent only if it was confirmed and is
    /// non-empty. On desktop the cursor is unlocked and UpdateChat collects the keystrokes.
    /// </summary>
    public void ShowChat(bool _teamchat)
    {
        if (AndroidIOS)
        {
            print("Android Chat");
            var t = TouchScreenKeyboard.Open("");
            StartCoroutine2(AddMethod(() => t.done || t.wasCanceled, () =>
            {
                if (t.done && t.text.Length > 0)
                    this.CallRPC(TeamChat, t.text, _photonPlayer, _teamchat);
            }));
        }
        else
        {
            Base.lockCursor = false;
            chatInputEnabled = true;
            teamChat = _teamchat;
            chatInput.text = teamChat ? "Team:" : "Chat:";
        }

    }

    [PunRPC]
    void TeamChat(string s, PhotonPlayer pv, bool team)
    {
        // Runs on receiving clients. A team message is shown only to players on the sender's team,
        // and muted senders are dropped.
        if (pv.pl.team == _photonPlayer.pl.team || !team)
            if (!pv.mute)
                Write(chatOutput, pv.playerName + ": " + s);
    }
}

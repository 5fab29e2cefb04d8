using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Starts the program as the console Player does and drives it with the Player's commands.</summary>
static class GameRun
{
    public static string NewDataFolder()
    {
        return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    }

    /// <summary>
    /// Ends the running game as a closed app does. The game keeps its singletons, events, the
    /// Messenger's listeners and the guide's built flag in statics, which a new process would start
    /// without, so they are forgotten too.
    /// </summary>
    public static void Restart()
    {
        EngineHost.Shutdown();
        const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        foreach (Type type in typeof(Client).Assembly.GetTypes())
            foreach (FieldInfo field in type.GetFields(statics))
                if (!field.IsInitOnly && !type.IsValueType && (field.FieldType == type || typeof(Delegate).IsAssignableFrom(field.FieldType)))
                    field.SetValue(null, null);
        foreach (FieldInfo field in typeof(Messenger).GetFields(statics))
            if (field.GetValue(null) is System.Collections.IDictionary listeners) listeners.Clear();
        GuideMgr.IsCreate = false;
    }

    /// <summary>Boots on the data folder (with the gift codes its server accepts) and taps through the start screen into the hall.</summary>
    public static PlayerHost.Player ToMainMenu(string data, System.Collections.Generic.Dictionary<string, string> cdkeys = null)
    {
        Restart();
        var player = new PlayerHost.Player(data, cdkeys);
        player.Start();
        player.Frames(200);
        Run(player, "click Client/UI Root/Warning/UserAgreement/BtnYes");
        player.Frames(30);
        Run(player, "click Client/UI Root/Warning/btn_enter/Enter");
        player.Frames(30);
        return player;
    }

    /// <summary>
    /// Follows the guide as a new player does: waits for the widget that the guide's step has put
    /// beside its finger on its mask, taps it and gives the game a few frames.
    /// </summary>
    public static void TapGuide(PlayerHost.Player player, string widget)
    {
        string path = "Client/UI Root/Guide/bg/" + widget;
        for (int i = 0; i < 120 && PlayerHost.Player.Find(path) == null; i++) player.Frames(1);
        Xunit.Assert.Equal("", Run(player, "click " + path));
        player.Frames(5);
    }

    /// <summary>
    /// Plays the next story levels from the main menu as a player does, auto-fire on: the swipe
    /// stick turns the view toward the strongest enemy left (a pixel turns it about 0.37 degrees at
    /// the default sensitivity), the gun offered when first hurt is taken and changed back for the
    /// rifle, and the cure is used when low. Each win leads back to the main menu; an award it
    /// opens is closed before the next level. The guide is followed where it leads: a button it
    /// has moved beside its finger (the cure's too) is tapped there, and its fire step, with
    /// auto-fire off, is played with the fire button held; after it the switch turns auto-fire
    /// back on.
    /// </summary>
    public static void PlayStory(PlayerHost.Player player, int levels)
    {
        const string Root = "Client/UI Root/", Swipe = Root + "Battle/RockerCrossScreen";
        for (int level = 0; level < levels; level++)
        {
            if (PlayerHost.Player.Find(Root + "Award") != null) Run(player, "click " + Root + "Award/btnClose");
            Tap(player, "MainMenu/Container/btn_story");
            player.Frames(10);
            Tap(player, "StoryCommon/btnStart");
            player.Frames(5);
            for (int i = 0; i < 5 && PlayerHost.Player.Find(Root + "Story") != null; i++) Run(player, "click " + Root + "Story/sprBg");
            player.Frames(30);
            for (int i = 0; i < 300 && PlayerHost.Player.Find(Root + "Battle/sprMissionSuccess") == null; i++)
            {
                Agent hero = LevelSys.Instance.GetHero();
                if (PlayerHost.Player.Find(Root + "PushGun") != null)
                {
                    Run(player, "click " + Root + "PushGun/blackbg/clickUse");
                    for (int k = 0; k < 30 && hero.WeaponComponent.GetCurrentWeapon().WeaponID != 1101; k++)
                    {
                        Run(player, "click " + Root + "Battle/inputpanel/btn_change");
                        player.Frames(1);
                    }
                }
                if (PlayerHost.Player.Find(Root + "Battle/RockerFire") != null)
                {
                    bool guided = GuideMgr.Instance.guideStartType == GuideMgr.GuideStartType.Game;
                    Run(player, "press " + Root + "Battle/RockerFire" + (guided ? "" : " up"));
                    if (!guided) Run(player, "click " + Root + "Battle/view_option");
                }
                if (hero.BlackBoard.Health < 200 || PlayerHost.Player.Find(Root + "Guide/bg/btn_props2") != null) Tap(player, "Battle/inputpanel/btn_props2");
                if (hero.WeaponComponent.GetCurrentWeapon().ClipAmmo == 0) Run(player, "click " + Root + "Battle/inputpanel/btn_reload");
                Agent target = LevelSys.Instance.GetAllAliveNPC().OrderByDescending(a => a.BlackBoard.BaseSetup.MaxHealth).FirstOrDefault();
                if (target != null)
                {
                    Vector3 to = target.Transform.position - hero.Transform.position;
                    float turn = Mathf.DeltaAngle(hero.BlackBoard.Desires.Rotation.eulerAngles.y, Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg);
                    Run(player, "press " + Swipe);
                    Run(player, "drag " + Swipe + " " + Mathf.RoundToInt(turn / 0.37f) + " 0");
                    Run(player, "press " + Swipe + " up");
                }
                player.Frames(8);
            }
            player.Frames(150);
            Run(player, "click " + Root + "LevelClearance/success/btns/exit");
            player.Frames(30);
            Run(player, "click " + Root + "Level/Top/return");
            player.Frames(60);
        }
    }

    /// <summary>Taps the widget at the path under the UI root, or where the guide has moved it.</summary>
    static void Tap(PlayerHost.Player player, string path)
    {
        string guided = "Client/UI Root/Guide/bg/" + path.Substring(path.LastIndexOf('/') + 1);
        Run(player, "click " + (PlayerHost.Player.Find(guided) != null ? guided : "Client/UI Root/" + path));
    }

    public static string Run(PlayerHost.Player player, string command)
    {
        var output = new StringWriter();
        player.Execute(command, output);
        return output.ToString();
    }

    public static T Get<T>(string path) where T : Component
    {
        GameObject go = PlayerHost.Player.Find(path);
        return go == null ? null : go.GetComponent<T>();
    }
}

using System;
using System.IO;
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
    /// Ends the running game as a closed app does. The game keeps its singletons, events and the
    /// Messenger's listeners in statics, which a new process would start without, so they are
    /// forgotten too.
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

// The console Player: stands in for the Unity player and the phone. It builds the boot scene,
// runs the frame loop and takes one command a line on standard input. --arg NAME=VALUE gives a
// launcher setting, --cdkey CODE=type:id:num[,...] a gift code its game server accepts.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PlayerHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = null;
            var cdkeys = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                // The phone launcher's settings, which the activity's androidArgs answers (e.g. mno=1).
                else if (args[i] == "--arg" && i + 1 < args.Length && args[i + 1].Contains("=")) { i++; AndroidJavaObject.Args[args[i].Split('=')[0]] = args[i].Split('=')[1]; }
                // Gift codes for the game server, as its own --cdkey takes them.
                else if (args[i] == "--cdkey" && i + 1 < args.Length && args[i + 1].Contains("=")) { i++; cdkeys[args[i].Split('=')[0]] = args[i].Split('=')[1]; }
            }
            var player = new Player(data, cdkeys);
            player.Start();
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                if (!player.Execute(line, Console.Out)) break;
            }
            player.Quit();
            return 0;
        }
    }
}

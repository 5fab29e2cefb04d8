// The console Player: stands in for the Unity player and the phone. It builds the boot scene,
// runs the frame loop and takes one command a line on standard input.
using System;
using System.IO;

namespace PlayerHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = null;
            for (int i = 0; i < args.Length; i++)
                if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            var player = new Player(data);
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

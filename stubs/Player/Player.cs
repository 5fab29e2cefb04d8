// The Player's engine side: the scene list, the boot scene, and the commands it reads
// (frames, click, press, drag, type, key, show, quit). Tests drive the game through this class as the console does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace PlayerHost
{
    public class Player
    {
        public const string BootScene = "Launch";
        /// <summary>The scenes in build order after the boot scene: the hall, then the battle scenes.</summary>
        static readonly string[] GameScenes =
        {
            "Main", "scene_suburb", "scene_street", "scene_factory", "scene_port", "scene_stronghold", "scene_endless",
            "scene_crossroads", "scene_corridor", "scene_freighter", "scene_subway", "scene_pool", "scene_boss",
        };
        /// <summary>The models that the boot scene's "PreLoad" pool holds (Resources paths), as the
        /// game spawns them for its screens: heroes, bosses and guns.</summary>
        static readonly string[] PreLoadModels =
        {
            "Prefabs/Role/hero_10001", "Prefabs/Role/hero_10002", "Prefabs/Role/police_1", "Prefabs/Role/bandit_1",
            "Prefabs/Enemy/boss_20004", "Prefabs/Enemy/boss_20005", "Weapon/gun_1101", "Weapon/gun_1102",
            "Weapon/gun_1201", "Weapon/gun_1301", "Weapon/gun_1401", "Weapon/gun_9901",
        };
        static string serverPort;
        static GameServer.Server server;

        /// <summary>cdkeys: the gift codes the server accepts, as its --cdkey gives them (code to goods).</summary>
        public Player(string dataFolder, Dictionary<string, string> cdkeys = null)
        {
            if (!string.IsNullOrEmpty(dataFolder)) Application.persistentDataPath = Path.GetFullPath(dataFolder);
            StartServer();
            // A new server on the state file beside the saves, as a new process starts it.
            server = new GameServer.Server(cdkeys ?? new Dictionary<string, string>(), false, Path.Combine(Application.persistentDataPath, "GameServer.json"));
            EngineHost.Scenes.Clear();
            EngineHost.Scenes.Add(BootScene);
            EngineHost.Scenes.AddRange(GameScenes);
            EngineHost.SceneSetup = BuildScene;
        }

        /// <summary>Starts listening for the stand-in game server once per process, on a free loopback
        /// port, and points the game at it (HttpConfig reads GAME_SERVER_PORT).</summary>
        static void StartServer()
        {
            if (serverPort != null) return;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            serverPort = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://{0}:{1}/", IPAddress.Loopback, serverPort));
            listener.Start();
            new Thread(() => GameServer.Program.Listen(() => server, listener)) { IsBackground = true }.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", serverPort);
        }

        /// <summary>Loads the boot scene, as the player does when the app opens.</summary>
        public void Start() { EngineHost.Boot(BootScene); }

        /// <summary>What each scene holds: the boot scene its objects, the hall nothing extra,
        /// a battle scene its GameAppInstaller.</summary>
        static void BuildScene(string scene)
        {
            if (scene == BootScene) BuildBootScene();
            else if (scene != "Main") new GameObject("GameAppInstaller").AddComponent<GameAppInstaller>();
        }

        /// <summary>
        /// The boot scene as the player deserializes it: the Client object with the config
        /// database and the UI root under it (with the UI camera), and the "PreLoad" pool of
        /// models; fields bound before anything wakes.
        /// </summary>
        static void BuildBootScene()
        {
            var client = new GameObject("Client");
            client.SetActive(false);
            var sqlite = client.AddComponent<SimpleSQL.SimpleSQLManager>();
            client.AddComponent<Client>().sqlite = sqlite;
            var uiRoot = new GameObject("UI Root") { layer = LayerMask.NameToLayer("UI") };
            uiRoot.transform.SetParent(client.transform, false);
            var camera = new GameObject("Camera") { layer = uiRoot.layer };
            camera.transform.SetParent(uiRoot.transform, false);
            Camera cam = camera.AddComponent<Camera>();
            cam.orthographic = true;
            cam.orthographicSize = 1f;
            camera.AddComponent<UICamera>();
            var preLoad = new GameObject("PreLoad");
            preLoad.transform.SetParent(client.transform, false);
            var pool = preLoad.AddComponent<PathologicalGames.SpawnPool>();
            foreach (string path in PreLoadModels)
                pool._perPrefabPoolOptions.Add(new PathologicalGames.PrefabPool(Resources.Load<Transform>(path)));
            client.SetActive(true);
        }

        public void Frames(int count) { for (int i = 0; i < count; i++) EngineHost.Frame(); }

        /// <summary>Runs one command line; false once the Player should stop.</summary>
        public bool Execute(string line, TextWriter output)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "": return true;
                case "frames": Frames(int.Parse(arg)); return true;
                case "click":
                    // A touch also reads as the mouse button going down and up on the next frame.
                    Input.SetKey("Mouse0", true);
                    Input.SetKey("Mouse0", false);
                    if (!NguiInput.Click(arg)) output.WriteLine("no click: " + arg);
                    return true;
                case "press":
                    // "press PATH" puts a finger down on the object, "press PATH up" lifts it.
                    bool lift = arg.EndsWith(" up");
                    string pressPath = lift ? arg.Substring(0, arg.Length - 3) : arg;
                    Input.SetKey("Mouse0", !lift);
                    if (!NguiInput.Press(pressPath, !lift)) output.WriteLine("no press: " + pressPath);
                    return true;
                case "drag":
                    // "drag PATH DX DY" moves the finger held on the object by DX, DY screen pixels.
                    string[] move = arg.Split(' ');
                    int n = move.Length;
                    if (n < 3 || !NguiInput.Drag(string.Join(" ", move, 0, n - 2), new Vector2(int.Parse(move[n - 2]), int.Parse(move[n - 1])))) output.WriteLine("no drag: " + arg);
                    return true;
                case "type":
                    // Paths may hold spaces ("UI Root"): the path is the longest prefix that names an object.
                    int cut = arg.Length;
                    while (cut > 0 && Find(arg.Substring(0, cut)) == null) cut = arg.LastIndexOf(' ', cut - 1);
                    if (cut <= 0 || !NguiInput.Type(arg.Substring(0, cut), arg.Substring(Math.Min(cut + 1, arg.Length)))) output.WriteLine("no input: " + arg);
                    return true;
                case "key":
                    string[] keyState = arg.Split(' ');
                    Input.SetKey(keyState[0], keyState.Length < 2 || keyState[1] != "up");
                    return true;
                case "show": output.Write(Show(arg)); return true;
                case "quit": return false;
                default: output.WriteLine("unknown command: " + parts[0]); return true;
            }
        }

        public void Quit() { EngineHost.Shutdown(); }

        /// <summary>The active hierarchy under a path (all roots when empty), one object a line.</summary>
        public static string Show(string path)
        {
            var sb = new StringBuilder();
            if (string.IsNullOrEmpty(path))
            {
                foreach (GameObject root in EngineHost.Roots()) if (root.activeInHierarchy) Append(sb, root.transform, 0);
                return sb.ToString();
            }
            GameObject go = Find(path);
            if (go == null) return "not found: " + path + "\n";
            Append(sb, go.transform, 0);
            return sb.ToString();
        }

        /// <summary>The active object at a slash path of names from a root.</summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Trim('/').Split(new[] { '/' }, 2);
            foreach (GameObject root in EngineHost.Roots())
            {
                if (root.name != names[0] || !root.activeInHierarchy) continue;
                if (names.Length == 1) return root;
                Transform t = FindActive(root.transform, names[1].Split('/'), 0);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        static Transform FindActive(Transform from, string[] names, int index)
        {
            if (index == names.Length) return from;
            // "name#n" takes the n-th active child of that name (clones of one template share it).
            int hash = names[index].LastIndexOf('#'), nth = 0;
            string name = hash > 0 && int.TryParse(names[index].Substring(hash + 1), out nth) ? names[index].Substring(0, hash) : names[index];
            foreach (Transform child in from)
            {
                if (child.name != name || !child.gameObject.activeInHierarchy || --nth > 0) continue;
                Transform t = FindActive(child, names, index + 1);
                if (t != null) return t;
            }
            return null;
        }

        static void Append(StringBuilder sb, Transform t, int depth)
        {
            sb.Append(' ', depth * 2).Append(t.name);
            var kinds = new StringBuilder();
            foreach (Component c in t.GetComponents<Component>())
                if (!(c is Transform)) kinds.Append(kinds.Length == 0 ? "" : ",").Append(c.GetType().Name);
            if (kinds.Length > 0) sb.Append(" [").Append(kinds).Append(']');
            string state = NguiInput.Describe(t.gameObject);
            if (!string.IsNullOrEmpty(state)) sb.Append(' ').Append(state);
            sb.Append('\n');
            foreach (Transform child in t)
                if (child.gameObject.activeSelf) Append(sb, child, depth + 1);
        }
    }
}

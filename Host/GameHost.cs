using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// The engine's part: starts the game server stand-in, points the settings at it, loads the scenes from the
    /// host's lists, runs frames and presses what a user would press.
    /// </summary>
    public static class GameHost
    {
        /// <summary>The version the scenes give GameCommonProperties, which the server reports as supported.</summary>
        public const string GameVersion = "1";

        /// <summary>
        /// The GameServer stand-in, started by the first Start or Resume and kept for the process; it keeps its
        /// players in a file beside the saved data.
        /// </summary>
        public static GameServer.Server Server { get; private set; }

        /// <summary>
        /// A fresh device: resets the engine, the saved data and the server's players, registers the scene and
        /// prefab lists and points every server address the game names at the server stand-in. The server supports
        /// the given versions, or <see cref="GameVersion"/> when none are given.
        /// </summary>
        public static void Start(params string[] serverVersions)
        {
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            StartServer();
            Server.Clear();
            Prepare(serverVersions);
        }

        /// <summary>
        /// The program's start on this device: like <see cref="Start"/>, but the saved data and the server's
        /// players (kept in a file beside the saved data, as the server's database keeps them) stay from the
        /// runs before.
        /// </summary>
        public static void Resume(params string[] serverVersions)
        {
            Engine.Reset();
            StartServer();
            Prepare(serverVersions);
        }

        private static string ServerDataFile
        {
            get { return Path.Combine(Application.persistentDataPath, "GameServer.json"); }
        }

        private static void StartServer()
        {
            if (Server == null)
            {
                Server = new GameServer.Server();
                Server.Start();
                Server.KeepIn(ServerDataFile);
            }
        }

        private static void Prepare(string[] serverVersions)
        {
            SceneBuilder.Reset();
            // The project's layer collision matrix: the fire control's search sphere (layer 10) meets only the core
            // triggers (24); a human's action trigger (13) only the ground and items (0), car bodies (11) and core
            // triggers; bullets, rockets and grenades (14) only the ground, car bodies and human bodies (23); deep water
            // (4) only core triggers; shallow water (12) only car bodies and the cars' spray triggers.
            MeetOnly(10, 24);
            MeetOnly(13, 0, 11, 24);
            MeetOnly(14, 0, 11, 23);
            MeetOnly(4, 24);
            MeetOnly(12, 11, 12);
            SceneManager.SceneLoader = SceneBuilder.LoadScene;
            Resources.Loader = SceneBuilder.LoadPrefab;
            Server.LimitID = int.MaxValue;
            // The server's clock is the simulated one, from the real time when the program starts.
            DateTime started = DateTime.Now;
            Server.Clock = () => started.AddSeconds(Time.realtimeSinceStartup);
            Server.GameVersions = serverVersions != null && serverVersions.Length > 0 ? serverVersions : new[] { GameVersion };
            PlayerInformation.DefaultServerIPs = "127.0.0.1|" + Server.Port + "|" + Server.Address;
            PlayerInformation.ServerIPs = PlayerInformation.DefaultServerIPs;
            GameNetwork.DatabaseURL = Server.Address;
            GameNetwork.USServerURL = Server.Address;
            IxvatixInternalADAndNotice.NoticeURL = Server.Address;
        }

        private static void MeetOnly(int layer, params int[] others)
        {
            for (int other = 0; other < 32; other++)
            {
                Physics.IgnoreLayerCollision(layer, other, Array.IndexOf(others, other) < 0);
            }
        }

        /// <summary>Loads a scene from the host's list and runs the frame that builds it (Awake done, Start next frame).</summary>
        public static void LoadScene(string name)
        {
            SceneManager.LoadScene(name);
            Engine.RunFrame();
        }

        /// <summary>Runs the given seconds of frames.</summary>
        public static void Wait(float seconds)
        {
            Engine.RunSeconds(seconds);
        }

        /// <summary>Runs the given number of frames.</summary>
        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Engine.RunFrame();
            }
        }

        /// <summary>
        /// Makes a root object with the given components as a scene would: its empty serialized fields are filled
        /// (game objects from the active scene, new children for UI parts), then it becomes active.
        /// </summary>
        public static GameObject CreateObject(string name, params Type[] componentTypes)
        {
            return SceneBuilder.CreateObject(name, componentTypes);
        }

        /// <summary>The active component of the type named (a game class or a stand-in), or null.</summary>
        public static Component Find(string typeName)
        {
            Type type = SceneBuilder.FindType(typeName);
            return type == null ? null : Find(type, null);
        }

        private static Component Find(Type type, string objectName)
        {
            return SceneBuilder.FindAll(type).OfType<Component>()
                .FirstOrDefault(c => c != null && c.gameObject.activeInHierarchy && (objectName == null || c.gameObject.name == objectName));
        }

        /// <summary>The event handlers NGUI sends to a control, which a press may call though they are not public.</summary>
        private static readonly string[] NguiEvents =
        {
            "OnHover", "OnPress", "OnSelect", "OnClick", "OnDoubleClick", "OnDragStart", "OnDrag", "OnDragOver", "OnDragOut",
            "OnDragEnd", "OnDrop", "OnKey", "OnTooltip", "OnScroll",
        };

        /// <summary>
        /// What a tap on a button does: calls the public method, or the NGUI event handler of that name (OnClick,
        /// OnPress, OnDrag...), of the active component of that type (or, when none is active, of the scene's closed
        /// one); "Type@name" picks the object of that name among several. The argument is split at spaces over the
        /// method's parameters, the last taking the rest, each as text or converted to its parameter's type.
        /// </summary>
        public static void Press(string typeName, string method, string argument = null)
        {
            string objectName = null;
            int at = typeName.IndexOf('@');
            if (at >= 0)
            {
                objectName = typeName.Substring(at + 1);
                typeName = typeName.Substring(0, at);
            }
            Type type = SceneBuilder.FindType(typeName);
            if (type == null)
            {
                throw new InvalidOperationException("no type " + typeName);
            }
            // A button may call a closed menu's method (OpenMenu), as a scene's button delegates do.
            Component target = Find(type, objectName) ?? SceneBuilder.FindInScene(type, objectName);
            if (target == null)
            {
                throw new InvalidOperationException("no " + typeName + (objectName == null ? string.Empty : " named " + objectName) + " in the scene");
            }
            var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == method).ToList();
            for (Type t = type; methods.Count == 0 && t != null && NguiEvents.Contains(method); t = t.BaseType)
            {
                methods.AddRange(t.GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(m => m.Name == method));
            }
            MethodInfo chosen = argument == null ? methods.FirstOrDefault(m => m.GetParameters().Length == 0) : null;
            object[] arguments = new object[0];
            foreach (MethodInfo candidate in methods.Where(m => m.GetParameters().Length > 0).OrderByDescending(m => m.GetParameters().Length))
            {
                if (chosen != null)
                {
                    break;
                }
                arguments = Arguments(candidate.GetParameters(), argument ?? string.Empty);
                chosen = arguments != null ? candidate : null;
            }
            if (chosen == null)
            {
                throw new InvalidOperationException("no public method " + typeName + "." + method + " taking " + (argument == null ? "nothing" : "\"" + argument + "\""));
            }
            try
            {
                chosen.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>The text split at spaces into one value a parameter (the last takes the rest), or null when it does not fit.</summary>
        private static object[] Arguments(ParameterInfo[] parameters, string text)
        {
            string[] parts = text.Split(new[] { ' ' }, parameters.Length);
            if (parts.Length != parameters.Length)
            {
                return null;
            }
            try
            {
                return parameters.Select((p, i) => Convert(parts[i], p.ParameterType)).ToArray();
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                return null;
            }
        }

        /// <summary>A finger on the screen at the point, in the phase given (began, moved, ended); the Input stand-in holds it until changed.</summary>
        public static void Touch(TouchPhase phase, float x, float y)
        {
            Touch[] held = Input.touches;
            var position = new Vector2(x, y);
            Input.touches = new[]
            {
                new Touch
                {
                    fingerId = 0,
                    position = position,
                    deltaPosition = held.Length > 0 ? position - held[0].position : Vector2.zero,
                    tapCount = 1,
                    phase = phase,
                },
            };
        }

        /// <summary>
        /// What the screen shows: the active labels with text, then the active input fields with a value, then the texts
        /// over the world (damage numbers, chat bubbles), one a line: "Owner/field_UILabel: text"; then what the game
        /// camera draws (<see cref="Drawn"/>).
        /// </summary>
        public static List<string> Screen()
        {
            var lines = new List<string>();
            foreach (UILabel label in SceneBuilder.FindAll(typeof(UILabel)).OfType<UILabel>())
            {
                if (label != null && label.gameObject.activeInHierarchy && label.enabled && !string.IsNullOrEmpty(label.text))
                {
                    lines.Add(Shown(label, label.text));
                }
            }
            foreach (UIInput input in SceneBuilder.FindAll(typeof(UIInput)).OfType<UIInput>())
            {
                if (input != null && input.gameObject.activeInHierarchy && input.enabled && !string.IsNullOrEmpty(input.value))
                {
                    lines.Add(Shown(input, input.value));
                }
            }
            foreach (TMPro.TextMeshPro text in SceneBuilder.FindAll(typeof(TMPro.TextMeshPro)).OfType<TMPro.TextMeshPro>())
            {
                if (text != null && text.gameObject.activeInHierarchy && text.enabled && !string.IsNullOrEmpty(text.text))
                {
                    lines.Add(Shown(text, text.text));
                }
            }
            Drawn(lines);
            return lines;
        }

        /// <summary>The minimap's circles (the gas, the safe area, the bombing zone) are 100 units in radius at scale 1, as the scripts scale them.</summary>
        private const float CircleRadius = 100f;

        /// <summary>
        /// What the game camera's picture holds that a user acts on, at its screen point as `touch` takes it: items on
        /// the ground, cars, air-drop crates, water and other humans ("seen AK47 at 700 420"); then the marks the
        /// minimap's cameras look at, also outside the picture, a circle with its radius in pixels ("map safe area at
        /// 900 1500 radius 2000").
        /// </summary>
        private static void Drawn(List<string> lines)
        {
            GameCamera gameCamera = Object.FindObjectOfType<GameCamera>();
            Camera camera = gameCamera == null ? null : gameCamera.CameraMode == GameCamera.groundMode ? gameCamera.myCamera : gameCamera.parachutingCamera;
            if (camera == null)
            {
                return;
            }
            foreach (GameItem item in Object.FindObjectsOfType<GameItem>())
            {
                Seen(lines, camera, item.gameItemName.ToString(), item.transform.position);
            }
            foreach (Car car in Object.FindObjectsOfType<Car>())
            {
                if (Member<GameObject>(car, "node").activeInHierarchy)
                {
                    Seen(lines, camera, "car " + Member<CarType>(car, "carType"), car.transform.position);
                }
            }
            foreach (AirDrop airDrop in Object.FindObjectsOfType<AirDrop>())
            {
                Transform crate = Member<Transform>(airDrop, "airDropObj");
                if (crate.gameObject.activeInHierarchy)
                {
                    Seen(lines, camera, "air drop", crate.position);
                }
            }
            foreach (Water water in Object.FindObjectsOfType<Water>())
            {
                // At its point nearest the picture's centre.
                BoxCollider box = water.GetComponent<BoxCollider>();
                Vector3 a = water.transform.TransformPoint(box.center - box.size * 0.5f);
                Vector3 b = water.transform.TransformPoint(box.center + box.size * 0.5f);
                Vector3 centre = camera.transform.position;
                Seen(lines, camera, "water", new Vector3(Mathf.Clamp(centre.x, Mathf.Min(a.x, b.x), Mathf.Max(a.x, b.x)), Mathf.Max(a.y, b.y),
                    Mathf.Clamp(centre.z, Mathf.Min(a.z, b.z), Mathf.Max(a.z, b.z))));
            }
            foreach (Human human in Object.FindObjectsOfType<Human>())
            {
                if (human.transform != gameCamera.player)
                {
                    Seen(lines, camera, "human " + (string.IsNullOrEmpty(human.playerName) ? human.name : human.playerName), human.transform.position);
                }
            }
            Human player = gameCamera.player == null ? null : gameCamera.player.GetComponent<Human>();
            foreach (MiniMap_Sign sign in Object.FindObjectsOfType<MiniMap_Sign>())
            {
                Mark(lines, camera, player != null && player.miniMap_Sign_Player == sign.transform ? "player" : "sign", sign.transform, false);
            }
            foreach (PoisonGas gas in Object.FindObjectsOfType<PoisonGas>())
            {
                Mark(lines, camera, "safe area", Member<Transform>(gas, "poisonGas_SafeTexture"), true);
                Mark(lines, camera, "poison gas", gas.transform, true);
            }
            foreach (AirDrop airDrop in Object.FindObjectsOfType<AirDrop>())
            {
                Mark(lines, camera, "air drop", Member<Transform>(airDrop, "airDropSign"), false);
            }
            foreach (BombingSystem bombing in Object.FindObjectsOfType<BombingSystem>())
            {
                Mark(lines, camera, "bombing zone", Member<Transform>(bombing, "bombingZone_Sign"), true);
            }
        }

        /// <summary>"seen name at X Y" where the point lies in the camera's picture.</summary>
        private static void Seen(List<string> lines, Camera camera, string name, Vector3 position)
        {
            Vector3 point = camera.WorldToScreenPoint(position);
            if (point.x >= 0f && point.x <= camera.pixelWidth && point.y >= 0f && point.y <= camera.pixelHeight)
            {
                lines.Add("seen " + name + " at " + Mathf.RoundToInt(point.x) + " " + Mathf.RoundToInt(point.y));
            }
        }

        /// <summary>"map name at X Y [radius R]" for an active mark, wherever it lies.</summary>
        private static void Mark(List<string> lines, Camera camera, string name, Transform mark, bool circle)
        {
            if (mark == null || !mark.gameObject.activeInHierarchy)
            {
                return;
            }
            Vector3 point = camera.WorldToScreenPoint(mark.position);
            string line = "map " + name + " at " + Mathf.RoundToInt(point.x) + " " + Mathf.RoundToInt(point.y);
            if (circle)
            {
                Vector3 edge = camera.WorldToScreenPoint(mark.position + camera.transform.right * CircleRadius * mark.lossyScale.x);
                line += " radius " + Mathf.RoundToInt((edge - point).magnitude);
            }
            lines.Add(line);
        }

        private static T Member<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        private static string Shown(Component part, string text)
        {
            Transform parent = part.transform.parent;
            string name = (parent != null ? parent.name + "/" : string.Empty) + part.gameObject.name;
            return name + ": " + text.Replace("\r", string.Empty).Replace("\n", "\\n");
        }

        /// <summary>
        /// Starts with the saved data of the runs before (<see cref="Resume"/>), loads "Login", runs a second of frames, then reads typed lines until "quit" or the end of input:
        /// "press Type[@name].Method [arguments]" and "touch began|moved|ended X Y" (then one frame runs), "wait N",
        /// "screen", "quit". Quitting, or the end of input, saves PlayerPrefs as Unity does when an app quits.
        /// </summary>
        public static void Run(TextReader input, TextWriter output, params string[] serverVersions)
        {
            Resume(serverVersions);
            LoadScene("Login");
            Wait(1f);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                int space = line.IndexOf(' ');
                string command = space < 0 ? line : line.Substring(0, space);
                string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
                try
                {
                    switch (command)
                    {
                        case "press":
                            {
                                int argAt = rest.IndexOf(' ');
                                string target = argAt < 0 ? rest : rest.Substring(0, argAt);
                                string argument = argAt < 0 ? null : rest.Substring(argAt + 1);
                                int dot = target.LastIndexOf('.');
                                if (dot <= 0)
                                {
                                    throw new InvalidOperationException("usage: press Type[@name].Method [arguments]");
                                }
                                Press(target.Substring(0, dot), target.Substring(dot + 1), argument);
                                Engine.RunFrame();
                                break;
                            }
                        case "touch":
                            {
                                string[] parts = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                if (parts.Length != 3 || !new[] { "began", "moved", "ended" }.Contains(parts[0]))
                                {
                                    throw new InvalidOperationException("usage: touch began|moved|ended X Y");
                                }
                                Touch((TouchPhase)Enum.Parse(typeof(TouchPhase), parts[0], true),
                                    float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
                                Engine.RunFrame();
                                break;
                            }
                        case "wait":
                            Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                            break;
                        case "screen":
                            foreach (string shown in Screen())
                            {
                                output.WriteLine(shown);
                            }
                            break;
                        case "quit":
                            PlayerPrefs.Save();
                            output.Flush();
                            return;
                        default:
                            output.WriteLine("unknown command: " + line);
                            break;
                    }
                }
                catch (Exception e)
                {
                    output.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
                }
                output.Flush();
            }
            PlayerPrefs.Save();
            output.Flush();
        }

        private static object Convert(string text, Type type)
        {
            if (type == typeof(string) || type == typeof(object))
            {
                return text;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text, true);
            }
            if (type == typeof(Vector2) || type == typeof(Vector3))
            {
                // "x y" or "x y z" (a drag's delta).
                float[] n = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(t => float.Parse(t, CultureInfo.InvariantCulture)).ToArray();
                return type == typeof(Vector2) ? (object)new Vector2(n[0], n[1]) : new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
            }
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}

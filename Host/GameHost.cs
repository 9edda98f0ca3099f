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
            if (type == null)
            {
                return null;
            }
            return SceneBuilder.FindAll(type).OfType<Component>().FirstOrDefault(c => c != null && c.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// What a tap on a button does: calls the public method of the active component of that type (or, when none
        /// is active, of the scene's closed one), with the argument as text or converted to the method's parameter type.
        /// </summary>
        public static void Press(string typeName, string method, string argument = null)
        {
            Type type = SceneBuilder.FindType(typeName);
            if (type == null)
            {
                throw new InvalidOperationException("no type " + typeName);
            }
            // A button may call a closed menu's method (OpenMenu), as a scene's button delegates do.
            Component target = Find(typeName) ?? SceneBuilder.FindInScene(type);
            if (target == null)
            {
                throw new InvalidOperationException("no " + typeName + " in the scene");
            }
            MethodInfo[] methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == method).ToArray();
            MethodInfo chosen = methods.FirstOrDefault(m => m.GetParameters().Length == (argument == null ? 0 : 1))
                ?? methods.FirstOrDefault(m => m.GetParameters().Length == 1);
            if (chosen == null)
            {
                throw new InvalidOperationException("no public method " + typeName + "." + method);
            }
            object[] arguments = chosen.GetParameters().Length == 0
                ? new object[0]
                : new[] { Convert(argument ?? string.Empty, chosen.GetParameters()[0].ParameterType) };
            try
            {
                chosen.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>The active labels with text, one line each: "Owner/field_UILabel: text".</summary>
        public static List<string> Screen()
        {
            var lines = new List<string>();
            foreach (UILabel label in SceneBuilder.FindAll(typeof(UILabel)).OfType<UILabel>())
            {
                if (label == null || !label.gameObject.activeInHierarchy || !label.enabled || string.IsNullOrEmpty(label.text))
                {
                    continue;
                }
                Transform parent = label.transform.parent;
                string name = (parent != null ? parent.name + "/" : string.Empty) + label.gameObject.name;
                lines.Add(name + ": " + label.text.Replace("\r", string.Empty).Replace("\n", "\\n"));
            }
            return lines;
        }

        /// <summary>
        /// Starts with the saved data of the runs before (<see cref="Resume"/>), loads "Login", runs a second of frames, then reads typed lines until "quit" or the end of input:
        /// "press Type.Method [argument]" (then one frame runs), "wait N", "screen", "quit".
        /// </summary>
        public static void Run(TextReader input, TextWriter output)
        {
            Resume();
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
                                    throw new InvalidOperationException("usage: press Type.Method [argument]");
                                }
                                Press(target.Substring(0, dot), target.Substring(dot + 1), argument);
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
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}

// Stand-in of the Unity engine (not the engine): the host's side of it. The example calls it to run frames
// (Start, Update, OnGUI), press keys, type, click GUI lines, send network events and read what was sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public struct Rpc { public NetworkPlayer sender; public NetworkViewID view; public string name; public object[] args; }

        public static Action<string> Build;                       // builds a level once LoadLevel has cleared the old
        public static readonly List<string> Drawn = new List<string>();  // GUILayout lines of the last frame
        public static readonly List<HostData> MasterList = new List<HostData>();
        public static readonly List<Rpc> Sent = new List<Rpc>();
        public static readonly List<NetworkPlayer> Players = new List<NetworkPlayer>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static string typed = "";
        internal static int clicked = -1;

        public static void Frame()
        {
            List<GameObject> objects = GameObject.Active().ToList();
            foreach (MonoBehaviour mb in Behaviours(objects))
                if (!mb.started && mb.enabled) { mb.started = true; Call(mb, "Start", new object[0]); }
            foreach (MonoBehaviour mb in Behaviours(objects))
                if (mb.started && mb.enabled) Call(mb, "Update", new object[0]);
            Drawn.Clear();
            foreach (MonoBehaviour mb in Behaviours(objects))
                if (mb.started && mb.enabled) Call(mb, "OnGUI", new object[0]);
            keys.Clear();
            typed = "";
            clicked = -1;
        }

        static IEnumerable<MonoBehaviour> Behaviours(List<GameObject> objects)
        {
            return objects.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());
        }

        // Input for the next frame.
        public static void Press(KeyCode key) { keys.Add(key); }
        public static void Type(string text) { typed += text; }
        public static void Click(int drawnLine) { clicked = drawnLine; }

        public static void SendAll(string message, object arg = null)
        {
            foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))
                go.SendMessage(message, arg);
        }

        public static NetworkPlayer Join()
        {
            var player = new NetworkPlayer(Players.Count + 1);
            Players.Add(player);
            SendAll("OnPlayerConnected", player);
            return player;
        }

        public static void Leave(NetworkPlayer player)
        {
            Players.Remove(player);
            SendAll("OnPlayerDisconnected", player);
        }

        // An RPC that another peer sent to this view.
        public static void Receive(NetworkView view, string name, params object[] args) { view.Invoke(name, args); }

        // Another peer's copy of a networked prefab.
        public static GameObject Remote(GameObject prefab, NetworkPlayer owner)
        {
            return (GameObject)Network.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation, owner);
        }

        // Takes a built object out of the scene, to be instantiated.
        public static T Prefab<T>(T built) where T : Object
        {
            (built as GameObject ?? (built as Component).gameObject).Remove(false);
            return built;
        }

        public static void Reset()
        {
            foreach (GameObject go in GameObject.scene.ToList()) go.Remove();
            PlayerPrefs.values.Clear();
            MasterList.Clear();
            Sent.Clear();
            Players.Clear();
            MasterServer.ClearHostList();
            MasterServer.registered = null;
            Network.Disconnect(0);
            Network.useProxy = false;
            Application.loadedLevelName = "";
            Build = null;
        }

        // Calls the named method as the engine does; an exception in a script is printed and the frame goes on.
        internal static void Call(object target, string name, object[] args, bool rpc = false)
        {
            for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args.Length && (!rpc || m.IsDefined(typeof(RPC))))
                    {
                        try { m.Invoke(target, args); }
                        catch (TargetInvocationException e) { Console.WriteLine("Exception in " + t.Name + "." + name + ": " + e.InnerException); }
                        return;
                    }
        }
    }
}

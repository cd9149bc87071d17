// Stand-in of the Unity engine's legacy networking (not the engine): one process, no sockets. RPCs sent to All
// run at once on this peer and are logged in Host.Sent; the master server is an in-process host list. Nothing is dialled.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum NetworkPeerType { Disconnected, Server, Client }
    public enum RPCMode { All, Others }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPC : Attribute { }

    public struct NetworkPlayer
    {
        internal int index; // 0 is this machine; the host's part makes the others
        internal NetworkPlayer(int index) { this.index = index; }
        /// <summary>
        /// Every player reports the loopback address in this stub; Unity gives the peer's real
        /// address.
        /// </summary>
        public string ipAddress { get { return "127.0.0.1"; } }
        public string externalIP { get { return ipAddress; } }
        public int port { get { return index == 0 ? Network.listenPort : 50000 + index; } }
    }

    public struct NetworkViewID
    {
        internal int id;
        public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id; }
        public static bool operator !=(NetworkViewID a, NetworkViewID b) { return a.id != b.id; }
        public override bool Equals(object o) { return o is NetworkViewID && ((NetworkViewID)o).id == id; }
        public override int GetHashCode() { return id; }
    }

    public class NetworkView : Behaviour
    {
        public NetworkViewID viewID = new NetworkViewID { id = ++Network.lastViewID };
        internal NetworkPlayer owner;
        public bool isMine { get { return owner.index == 0; } }

        public void RPC(string name, RPCMode mode, params object[] args)
        {
            Host.Sent.Add(new Host.Rpc { sender = owner, view = viewID, name = name, args = args });
            if (mode == RPCMode.All) Invoke(name, args);
        }

        // Runs the [RPC] methods of that name on the view's object.
        internal void Invoke(string name, object[] args)
        {
            foreach (MonoBehaviour mb in gameObject.components.OfType<MonoBehaviour>().ToList())
                Host.Call(mb, name, args, true);
        }

        public static NetworkView Find(NetworkViewID id)
        {
            return FindObjectsOfType(typeof(NetworkView)).Cast<NetworkView>().FirstOrDefault(v => v.viewID == id);
        }
    }

    public static class Network
    {
        internal static int lastViewID;
        internal static bool useNat;
        public static int listenPort, maxConnections;
        public static NetworkPeerType peerType;
        public static bool useProxy;
        public static string natFacilitatorIP, proxyIP, connectedTo;
        public static int natFacilitatorPort, proxyPort;

        public static NetworkPlayer player { get { return new NetworkPlayer(0); } }

        public static void InitializeServer(int connections, int port, bool useNat)
        {
            maxConnections = connections;
            listenPort = port;
            Network.useNat = useNat;
            peerType = NetworkPeerType.Server;
        }

        public static void Connect(string ip, int port) { Connect(ip + ":" + port); }

        /// <summary>
        /// This stub sets Client and sends OnConnectedToServer at once without dialling; Unity
        /// connects asynchronously, and the attempt can fail.
        /// </summary>
        public static void Connect(string address)
        {
            connectedTo = address;
            peerType = NetworkPeerType.Client;
            Host.SendAll("OnConnectedToServer");
        }

        /// <summary>
        /// The timeout is ignored and no OnDisconnectedFromServer message is sent, unlike Unity.
        /// </summary>
        public static void Disconnect(int timeout) { peerType = NetworkPeerType.Disconnected; connectedTo = null; }

        /// <summary>
        /// The group argument is ignored in this stub.
        /// </summary>
        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
        {
            return Instantiate(prefab, position, rotation, player);
        }

        // Every NetworkView of the clone gets a new ID and the owner.
        internal static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, NetworkPlayer owner)
        {
            Object o = Object.Clone(prefab, position, rotation);
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            foreach (NetworkView v in go.Tree().SelectMany(g => g.components.OfType<NetworkView>()))
            {
                v.viewID = new NetworkViewID { id = ++lastViewID };
                v.owner = owner;
            }
            return o;
        }

        public static void Destroy(GameObject go) { Object.Destroy(go); }

        public static void RemoveRPCs(NetworkPlayer player, int group)
        {
            // The group is ignored and every logged RPC of the player is removed; Unity removes
            // only that player's buffered RPCs in the given group.
            Host.Sent.RemoveAll(r => r.sender.index == player.index);
        }

        public static void DestroyPlayerObjects(NetworkPlayer player)
        {
            foreach (NetworkView v in Object.FindObjectsOfType(typeof(NetworkView)))
                if (v.owner.index == player.index) Object.Destroy(v.gameObject);
        }
    }

    public sealed class HostData
    {
        public string gameType, gameName, comment, guid;
        public string[] ip;
        public int port, connectedPlayers, playerLimit;
        public bool useNat;
    }

    public static class MasterServer
    {
        public static string ipAddress;
        public static int port;
        public static bool dedicatedServer;
        internal static HostData registered;
        static HostData[] polled = new HostData[0];

        // Lists this server; a dedicated server does not count itself among the players.
        public static void RegisterHost(string gameType, string gameName, string comment)
        {
            UnregisterHost();
            registered = new HostData
            {
                gameType = gameType, gameName = gameName, comment = comment, guid = "127.0.0.1:" + Network.listenPort,
                ip = new[] { Network.player.ipAddress }, port = Network.listenPort, useNat = Network.useNat,
                connectedPlayers = Host.Players.Count + (dedicatedServer ? 0 : 1), playerLimit = Network.maxConnections
            };
            Host.MasterList.Add(registered);
        }

        public static void UnregisterHost() { Host.MasterList.Remove(registered); registered = null; }

        public static void RequestHostList(string gameType)
        {
            // The list is filled at once from the in-process hosts; Unity requests it
            // asynchronously from the master server.
            polled = Host.MasterList.Where(h => h.gameType == gameType).ToArray();
        }

        public static HostData[] PollHostList() { return polled; }
        public static void ClearHostList() { polled = new HostData[0]; }
    }
}

// Stand-in for the Unity engine (not Unity): its legacy networking, the members the scripts call.
using System;

namespace UnityEngine {
	public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
	public enum NetworkConnectionError { NoError, CreateSocketOrThreadFailure, ConnectionFailed }
	public enum RPCMode { Server, Others, All }

	[AttributeUsage(AttributeTargets.Method)]
	public class RPC : Attribute { }

	public struct NetworkMessageInfo { }

	public struct NetworkPlayer {
		public string ipAddress;
		public override string ToString() { return ipAddress; }
	}

	public class Network {
		public static string address = "127.0.1.1";
		public static string incomingPassword = "";
		public static NetworkPlayer player { get { return new NetworkPlayer { ipAddress = address }; } }
		public static NetworkPeerType peerType { get { return NetworkPeerType.Disconnected; } }
		public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
		public static NetworkConnectionError InitializeServer(int connections, int port, bool useNat) { return NetworkConnectionError.CreateSocketOrThreadFailure; }
		public static NetworkConnectionError Connect(string ip, int port, string password) { return NetworkConnectionError.ConnectionFailed; }
		public static void Disconnect(int timeout = 200) { }
		internal static void poll() { }
	}

	public class NetworkView : Behaviour {
		public void RPC(string name, RPCMode mode, params object[] args) { }
	}
}

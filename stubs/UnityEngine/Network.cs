// Stand-in for the Unity engine (not Unity): its legacy networking, the members the scripts call,
// over TCP between processes on this machine (127.x addresses only). One line a message: the
// client's first line is the password, the host answers "ok"; then each line is an RPC, its name
// and its arguments escaped, tab-separated. The socket threads queue the lines; poll (each frame)
// calls the [RPC] methods on the main thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace UnityEngine {
	public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
	public enum NetworkConnectionError { NoError, CreateSocketOrThreadFailure, ConnectionFailed }
	public enum RPCMode { Server, Others }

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
		public static NetworkPeerType peerType { get; private set; }
		static TcpListener listener;
		static Link server;
		static readonly List<Link> links = new List<Link>();
		static readonly ConcurrentQueue<(Link, string)> inbox = new ConcurrentQueue<(Link, string)>();

		public static NetworkPlayer[] connections {
			get { lock (links) return links.ConvertAll(l => l.player).ToArray(); }
		}

		public static NetworkConnectionError InitializeServer(int connections, int port, bool useNat) {
			if (peerType != NetworkPeerType.Disconnected || !local(address)) return NetworkConnectionError.CreateSocketOrThreadFailure;
			TcpListener ls = new TcpListener(IPAddress.Parse(address), port);
			try { ls.Start(); } catch (SocketException) { return NetworkConnectionError.CreateSocketOrThreadFailure; }
			listener = ls;
			peerType = NetworkPeerType.Server;
			thread(() => {
				try {
					while (true) {
						TcpClient c = ls.AcceptTcpClient();
						thread(() => {
							Link l = new Link();
							bool ok = false;
							try {
								l.start(c);
								ok = l.r.ReadLine() == incomingPassword;
							} catch (Exception e) when (e is IOException || e is SocketException) { }
							lock (links) {
								ok = ok && listener == ls && links.Count < connections;
								if (ok) {
									l.send("ok");
									links.Add(l);
								}
							}
							l.read(ok);
						});
					}
				} catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { }
			});
			return NetworkConnectionError.NoError;
		}

		// Returns at once as Unity's does: Connecting, then Client once the host took the password,
		// or Disconnected when it did not.
		public static NetworkConnectionError Connect(string ip, int port, string password) {
			if (peerType != NetworkPeerType.Disconnected) return NetworkConnectionError.ConnectionFailed;
			peerType = NetworkPeerType.Connecting;
			Link l = server = new Link();
			thread(() => {
				bool ok = false;
				try {
					if (local(ip) && local(address)) {
						TcpClient c = l.tcp = new TcpClient(new IPEndPoint(IPAddress.Parse(address), 0));
						c.Connect(IPAddress.Parse(ip), port);
						l.start(c);
						l.send(password);
						ok = l.r.ReadLine() == "ok";
					}
				} catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
				lock (links) {
					if (server != l) ok = false;
					else if (ok) links.Add(l);
					if (server == l) peerType = ok ? NetworkPeerType.Client : NetworkPeerType.Disconnected;
				}
				l.read(ok);
			});
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect(int timeout = 200) {
			lock (links) {
				listener?.Stop();
				listener = null;
				server?.close();
				server = null;
				foreach (Link l in links) l.close();
				links.Clear();
				peerType = NetworkPeerType.Disconnected;
			}
			inbox.Clear();
		}

		static bool local(string ip) {
			return IPAddress.TryParse(ip, out IPAddress a) && a.AddressFamily == AddressFamily.InterNetwork && a.GetAddressBytes()[0] == 127;
		}

		static void thread(ThreadStart run) {
			new Thread(run) { IsBackground = true }.Start();
		}

		// A link ended by the peer: gone from the connections; for a client, Disconnected.
		static void lost(Link l) {
			lock (links) {
				links.Remove(l);
				if (server == l) {
					server = null;
					peerType = NetworkPeerType.Disconnected;
				}
			}
		}

		internal static void send(string line) {
			Link[] to;
			lock (links) to = links.ToArray();
			foreach (Link l in to) l.send(line);
		}

		// Each frame: the queued RPCs, to the active objects with a NetworkView and that method.
		internal static void poll() {
			while (inbox.TryDequeue(out var item)) {
				if (item.Item1.closed) continue;
				string[] w = item.Item2.Split('\t');
				foreach (GameObject g in Engine.objects.ToArray()) {
					if (!g.activeInHierarchy || g.GetComponent<NetworkView>() == null) continue;
					foreach (Component c in g.comps.ToArray()) {
						MethodInfo m = c.GetType().GetMethod(w[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						if (m == null || m.GetCustomAttribute<RPC>() == null) continue;
						ParameterInfo[] ps = m.GetParameters();
						object[] args = new object[ps.Length];
						for (int i = 0; i < ps.Length; i++) {
							if (ps[i].ParameterType == typeof(NetworkMessageInfo)) args[i] = new NetworkMessageInfo();
							else args[i] = Convert.ChangeType(Uri.UnescapeDataString(w[i + 1]), ps[i].ParameterType, CultureInfo.InvariantCulture);
						}
						try { m.Invoke(c, args); } catch (TargetInvocationException e) {
							Engine.errors.Add(e.InnerException);
							Console.Error.WriteLine(e.InnerException);
						}
					}
				}
			}
		}

		class Link {
			public TcpClient tcp;
			public StreamReader r;
			StreamWriter w;
			public NetworkPlayer player;
			public volatile bool closed;

			public void start(TcpClient c) {
				tcp = c;
				NetworkStream s = c.GetStream();
				r = new StreamReader(s);
				w = new StreamWriter(s) { AutoFlush = true, NewLine = "\n" };
				player.ipAddress = ((IPEndPoint)c.Client.RemoteEndPoint).Address.ToString();
			}

			public void send(string line) {
				try { w.WriteLine(line); } catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
			}

			// Queues the peer's lines until the link ends.
			public void read(bool ok) {
				try {
					string s;
					while (ok && (s = r.ReadLine()) != null) inbox.Enqueue((this, s));
				} catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
				tcp?.Close();
				if (!closed) lost(this);
			}

			// Shutdown first, so the peer and the blocked reader see the end at once.
			public void close() {
				closed = true;
				try { tcp?.Client?.Shutdown(SocketShutdown.Both); } catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { }
				tcp?.Close();
			}
		}
	}

	public class NetworkView : Behaviour {
		public void RPC(string name, RPCMode mode, params object[] args) {
			string line = name;
			foreach (object a in args) line += "\t" + Uri.EscapeDataString(Convert.ToString(a, CultureInfo.InvariantCulture));
			Network.send(line);
		}
	}
}

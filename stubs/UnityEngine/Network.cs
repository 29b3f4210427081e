// Stand-in for Unity's legacy networking (not the real engine): there is no master server and no
// other peer here. The host list comes back empty, a server starts at once, connecting fails,
// Network.Instantiate copies a prefab owned by this peer and an RPC reaches no other peer.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum NetworkConnectionError { NoError = 0, ConnectionFailed = 15 }
	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }
	public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }
	public enum MasterServerEvent { RegistrationFailedGameName, RegistrationFailedGameType, RegistrationFailedNoServer, RegistrationSucceeded, HostListReceived }
	public enum ConnectionTesterStatus
	{
		Error = -2, Undetermined = -1, PublicIPIsConnectable = 5, PublicIPPortBlocked = 6, PublicIPNoServerStarted = 7,
		LimitedNATPunchthroughPortRestricted = 2, LimitedNATPunchthroughSymmetric = 3, NATpunchthroughFullCone = 4, NATpunchthroughAddressRestrictedCone = 8
	}

	[AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }

	public struct NetworkPlayer
	{
		internal int index;
		public override string ToString() { return index.ToString(); }
	}

	public class HostData { public string gameName; }

	public class NetworkView : Behaviour
	{
		public bool isMine;

		/// <summary>There are no other peers: only All and AllBuffered run the method, here.</summary>
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			Debug.Log("RPC " + name + " to " + mode + " (" + string.Join(", ", args) + ")");
			if (mode == RPCMode.All || mode == RPCMode.AllBuffered)
				foreach (Component c in gameObject.components.ToArray())
					if (c is MonoBehaviour) Engine.Call(c, name, args);
		}
	}

	public static class Network
	{
		static bool running;
		public static string incomingPassword = string.Empty;

		static Network() { Engine.resetHooks.Add(() => running = false); }

		/// <summary>
		/// This is always false here, whatever addresses the machine has; Unity reports whether it
		/// has a public IP address.
		/// </summary>
		public static bool HavePublicAddress() { return false; }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			running = true;
			Debug.Log("Server on port " + listenPort + " for " + connections + " connections");
			Engine.Broadcast("OnServerInitialized");
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(HostData host)
		{
			Engine.Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
			return NetworkConnectionError.ConnectionFailed;
		}

		/// <summary>
		/// group is ignored here, unlike Unity, which puts the new object in that network group.
		/// </summary>
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			Object copy = Object.Instantiate(prefab, position, rotation);
			GameObject go = copy as GameObject ?? ((Component)copy).gameObject;
			foreach (NetworkView view in Engine.Subtree(go).SelectMany(g => g.components).OfType<NetworkView>()) view.isMine = true;
			return copy;
		}

		/// <summary>
		/// Both calls do nothing here, where Unity removes that player's buffered RPCs and destroys
		/// the objects it network-instantiated.
		/// </summary>
		public static void RemoveRPCs(NetworkPlayer player) { }
		public static void DestroyPlayerObjects(NetworkPlayer player) { }

		public static void Disconnect()
		{
			if (!running) return;
			running = false;
			Engine.Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		/// <summary>No connection tester can be reached.</summary>
		public static ConnectionTesterStatus TestConnection() { return ConnectionTesterStatus.Error; }
		public static ConnectionTesterStatus TestConnectionNAT() { return ConnectionTesterStatus.Error; }
	}

	public static class MasterServer
	{
		public static void ClearHostList() { }
		public static void RequestHostList(string gameTypeName) { Engine.Broadcast("OnMasterServerEvent", MasterServerEvent.HostListReceived); }
		public static HostData[] PollHostList() { return new HostData[0]; }
	}
}

// Stand-in for Photon Unity Networking (PUN 1.x): an in-process room server for the one client in
// this process. No network, no other process, no address. Callbacks reach every live
// MonoBehaviour that has a method of their name on the frame after the call that causes them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum PeerState
{
    PeerCreated,
    ConnectedToMaster,
}

public enum DisconnectCause
{
}

public class RoomOptions
{
    public int maxPlayers;
}

public class PhotonPlayer
{
    public int ID { get; private set; }

    internal PhotonPlayer(int id)
    {
        ID = id;
    }
}

public class PhotonMessageInfo
{
}

public class Room
{
    public bool open = true;
    public bool visible = true;
    internal string name;
    internal string gameVersion;
    internal int maxPlayers;
    internal int playerCount;
    internal int lastPlayerID;
    internal int masterID;
}

// There are no cloud regions here.
public class NetworkingPeer
{
    public List<string> AvailableRegions;
    public string CloudRegion;
}

public static class PhotonNetwork
{
    // The rooms on the in-process server.
    static readonly List<Room> rooms = new List<Room>();
    // The objects that Instantiate made.
    static readonly List<PhotonView> views = new List<PhotonView>();
    static List<(string, object[])> callbacks = new List<(string, object[])>();
    static string gameVersion;

    static PhotonNetwork()
    {
        Engine.networkUpdate += Update;
    }

    public static PeerState connectionStateDetailed { get; private set; }
    public static NetworkingPeer networkingPeer = new NetworkingPeer();
    public static bool autoJoinLobby = true;
    public static bool automaticallySyncScene;
    public static bool autoCleanUpPlayerObjects = true;
    public static bool isMessageQueueRunning = true;
    public static PhotonPlayer player = new PhotonPlayer(-1);

    public static Room room { get; private set; }

    public static bool connected
    {
        get { return connectionStateDetailed != PeerState.PeerCreated; }
    }

    public static bool isMasterClient
    {
        get { return room != null && room.masterID == player.ID; }
    }

    static void Call(string callback, params object[] args)
    {
        callbacks.Add((callback, args));
    }

    // Each frame: the callbacks that are due, then every view of mine writes its state.
    static void Update()
    {
        if (isMessageQueueRunning)
        {
            List<(string, object[])> due = callbacks;
            callbacks = new List<(string, object[])>();
            foreach ((string callback, object[] args) in due)
            {
                foreach (UnityEngine.MonoBehaviour behaviour in Engine.Components<UnityEngine.MonoBehaviour>().ToList())
                {
                    Engine.Send(behaviour, callback, args);
                }
            }
        }
        views.RemoveAll(view => !view);
        foreach (PhotonView view in views.Where(view => view.isMine).ToList())
        {
            Engine.SendToObject(view.gameObject, "OnPhotonSerializeView", new PhotonStream(true, null), new PhotonMessageInfo());
        }
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connected)
        {
            return false;
        }
        PhotonNetwork.gameVersion = gameVersion;
        connectionStateDetailed = PeerState.ConnectedToMaster;
        Call("OnConnectedToMaster");
        return true;
    }

    // Joins an open, visible, not full room of the same game version.
    public static bool JoinRandomRoom()
    {
        Room found = rooms.Find(r => r.gameVersion == gameVersion && r.open && r.visible && r.playerCount < r.maxPlayers);
        if (found == null)
        {
            Call("OnPhotonRandomJoinFailed");
            return false;
        }
        Enter(found);
        Call("OnJoinedRoom");
        return true;
    }

    // A null name gets a made-up one.
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, object typedLobby)
    {
        roomName = roomName ?? System.Guid.NewGuid().ToString();
        if (rooms.Exists(r => r.name == roomName))
        {
            Call("OnPhotonCreateRoomFailed");
            return false;
        }
        Room created = new Room { name = roomName, gameVersion = gameVersion, maxPlayers = roomOptions.maxPlayers };
        rooms.Add(created);
        Enter(created);
        Call("OnCreatedRoom");
        Call("OnJoinedRoom");
        return true;
    }

    // The first in a room is its master.
    static void Enter(Room entered)
    {
        player = new PhotonPlayer(++entered.lastPlayerID);
        if (entered.playerCount++ == 0)
        {
            entered.masterID = player.ID;
        }
        room = entered;
    }

    public static bool LeaveRoom()
    {
        if (room == null)
        {
            return false;
        }
        if (--room.playerCount == 0)
        {
            rooms.Remove(room);
        }
        room = null;
        player = new PhotonPlayer(-1);
        Call("OnLeftRoom");
        return true;
    }

    public static void Disconnect()
    {
        LeaveRoom();
        connectionStateDetailed = PeerState.PeerCreated;
        Call("OnDisconnectedFromPhoton");
    }

    // The copy's PhotonView gets this client as its owner.
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        if (room == null)
        {
            Debug.LogError("PhotonNetwork.Instantiate needs a room: " + prefabName);
            return null;
        }
        GameObject go = (GameObject)Object.Instantiate(Resources.Load(prefabName), position, rotation);
        PhotonView view = go.GetComponent<PhotonView>();
        view.owner = player;
        views.Add(view);
        Engine.SendToObject(go, "OnPhotonInstantiate", new PhotonMessageInfo());
        return go;
    }

    // The owner or the master removes a networked object; anyone else is refused with an error.
    // One already removed is left alone.
    public static void Destroy(GameObject targetGo)
    {
        PhotonView view = targetGo ? targetGo.GetComponent<PhotonView>() : null;
        if (view == null)
        {
            return;
        }
        if (view.isMine || isMasterClient)
        {
            Object.Destroy(targetGo);
        }
        else
        {
            Debug.LogError("PhotonNetwork.Destroy refused: this client neither owns " + targetGo.name + " nor is the master");
        }
    }

    // The master removes every networked object.
    public static void DestroyAll()
    {
        if (!isMasterClient)
        {
            return;
        }
        foreach (PhotonView view in views.Where(view => view))
        {
            Object.Destroy(view.gameObject);
        }
    }
}

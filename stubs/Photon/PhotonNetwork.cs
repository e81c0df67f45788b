// Stands in for Photon PUN 1's PhotonNetwork: an in-process, synchronous cloud; the host plays the rival.
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

public static class PhotonNetwork
{
    public delegate void EventCallback(byte eventCode, object content, int senderId);

    public static EventCallback OnEventCall;

    public static NetworkingPeer networkingPeer { get; private set; }
    public static Room room { get; private set; }
    public static bool isMasterClient { get; private set; }
    public static bool connected { get; private set; }

    static readonly List<Room> openRooms = new List<Room>();
    internal static readonly List<RaisedEvent> raised = new List<RaisedEvent>();

    static PhotonNetwork()
    {
        networkingPeer = new NetworkingPeer();
    }

    internal static void ResetStandIn()
    {
        OnEventCall = null;
        networkingPeer = new NetworkingPeer();
        room = null;
        isMasterClient = false;
        connected = false;
        openRooms.Clear();
        raised.Clear();
    }

    /// <summary>Connects (OnConnectedToPhoton, OnConnectedToMaster); while already connected it does nothing, as PUN 1.</summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connected)
        {
            Debug.Log("PhotonNetwork: ConnectUsingSettings while already connected");
            return false;
        }
        connected = true;
        Send("OnConnectedToPhoton");
        Send("OnConnectedToMaster");
        return true;
    }

    /// <summary>Joins an open room holding every expected property with an equal value and with space.</summary>
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        if (!connected || room != null)
        {
            Debug.Log("PhotonNetwork: JoinRandomRoom needs a connection and no room");
            return false;
        }
        Room found = openRooms.Find(r => Matches(r, expectedCustomRoomProperties, expectedMaxPlayers));
        if (found == null)
        {
            Send("OnPhotonRandomJoinFailed");
            return true;
        }
        openRooms.Remove(found); // taken
        found.Enter(networkingPeer.LocalPlayer);
        room = found;
        isMasterClient = false; // the rival who opened it is master
        Send("OnJoinedRoom");
        return true;
    }

    static bool Matches(Room r, Hashtable expected, byte expectedMaxPlayers)
    {
        if (!r.HasSpace()) return false;
        if (expectedMaxPlayers != 0 && r.maxPlayers != expectedMaxPlayers) return false;
        if (expected == null) return true;
        foreach (KeyValuePair<object, object> e in expected)
        {
            object value;
            if (!r.CustomProperties.TryGetValue(e.Key, out value) || !Equals(value, e.Value)) return false;
        }
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!connected || room != null)
        {
            Debug.Log("PhotonNetwork: CreateRoom needs a connection and no room");
            return false;
        }
        room = NewRoom(roomName, roomOptions != null ? roomOptions.CustomRoomProperties : null,
            roomOptions != null ? roomOptions.MaxPlayers : (byte)0);
        room.Enter(networkingPeer.LocalPlayer);
        isMasterClient = true;
        Send("OnCreatedRoom");
        Send("OnJoinedRoom");
        return true;
    }

    /// <summary>Leaves the room (OnLeftRoom), then is back on the master server (OnConnectedToMaster), as PUN 1 is.</summary>
    public static bool LeaveRoom()
    {
        if (room == null)
        {
            Debug.Log("PhotonNetwork: LeaveRoom while not in a room");
            return false;
        }
        room = null;
        isMasterClient = false;
        networkingPeer.LocalPlayer.ID = -1;
        Send("OnLeftRoom");
        Send("OnConnectedToMaster");
        return true;
    }

    static Room NewRoom(string name, Hashtable properties, byte maxPlayers)
    {
        Room r = new Room();
        r.name = name ?? System.Guid.NewGuid().ToString();
        r.maxPlayers = maxPlayers;
        if (properties != null)
            foreach (KeyValuePair<object, object> e in properties) r.CustomProperties[e.Key] = e.Value; // the room's own copy
        return r;
    }

    /// <summary>Sends a PUN callback by name to every MonoBehaviour in the scene that has it.</summary>
    static void Send(string method, params object[] args)
    {
        foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (mb != null) Messages.Call(mb, method, args);
        }
    }

    // ---- Host side: the example and the tests play the rival with these. ----

    /// <summary>The events the local client raised in a room, oldest first.</summary>
    public static IReadOnlyList<RaisedEvent> RaisedEvents { get { return raised; } }

    /// <summary>A rival opens a room that JoinRandomRoom can find; the rival is its master.</summary>
    public static PhotonPlayer OpenRivalRoom(string rivalName, Hashtable properties, byte maxPlayers)
    {
        PhotonPlayer rival = new PhotonPlayer { NickName = rivalName };
        Room r = NewRoom(null, properties, maxPlayers);
        r.Enter(rival);
        openRooms.Add(r);
        return rival;
    }

    /// <summary>A rival joins the local room: OnPhotonPlayerConnected(rival).</summary>
    public static PhotonPlayer RivalJoins(string rivalName)
    {
        if (room == null || !room.HasSpace()) throw new System.InvalidOperationException("no room with space to join");
        PhotonPlayer rival = new PhotonPlayer { NickName = rivalName };
        room.Enter(rival);
        Send("OnPhotonPlayerConnected", rival);
        return rival;
    }

    /// <summary>The rival in the local room leaves: the local player becomes master, then OnPhotonPlayerDisconnected(rival).</summary>
    public static void RivalLeaves()
    {
        PhotonPlayer rival = Rival();
        if (rival == null) throw new System.InvalidOperationException("no rival in the room");
        room.players.Remove(rival);
        isMasterClient = true;
        Send("OnPhotonPlayerDisconnected", rival);
    }

    /// <summary>Delivers an event from the rival in the local room to OnEventCall; false when it cannot.</summary>
    public static bool DeliverRivalEvent(byte eventCode, object content)
    {
        PhotonPlayer rival = Rival();
        if (rival == null || OnEventCall == null) return false;
        OnEventCall(eventCode, content, rival.ID);
        return true;
    }

    /// <summary>The connection drops: no room, not connected, OnDisconnectedFromPhoton.</summary>
    public static void DropConnection()
    {
        connected = false;
        room = null;
        isMasterClient = false;
        networkingPeer.LocalPlayer.ID = -1;
        Send("OnDisconnectedFromPhoton");
    }

    static PhotonPlayer Rival()
    {
        if (room == null) return null;
        return room.players.Find(p => p != networkingPeer.LocalPlayer);
    }
}

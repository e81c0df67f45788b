// Stands in for Photon PUN 1 (the cloud and its client): types, with the rooms and the rival kept in-process.
using System.Collections.Generic;
using System.Text;

namespace Photon
{
    /// <summary>PUN's MonoBehaviour base (SingletonPhoton derives from it).</summary>
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
    }
}

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            foreach (KeyValuePair<object, object> e in this)
            {
                if (sb.Length > 1) sb.Append(", ");
                sb.Append(e.Key).Append('=').Append(e.Value);
            }
            return sb.Append('}').ToString();
        }
    }
}

public class PhotonPlayer
{
    public string NickName;
    /// <summary>The actor number in the current room (-1 before joining one).</summary>
    public int ID = -1;

    public override string ToString()
    {
        return "#" + ID + " '" + NickName + "'";
    }
}

public class Room
{
    public ExitGames.Client.Photon.Hashtable CustomProperties = new ExitGames.Client.Photon.Hashtable();
    internal string name;
    internal byte maxPlayers;
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    int nextActor = 1;

    internal void Enter(PhotonPlayer player)
    {
        player.ID = nextActor++;
        players.Add(player);
    }

    internal bool HasSpace()
    {
        return maxPlayers == 0 || players.Count < maxPlayers;
    }
}

public class RoomOptions
{
    public string[] CustomRoomPropertiesForLobby;
    public byte MaxPlayers;
    public ExitGames.Client.Photon.Hashtable CustomRoomProperties;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public class RaiseEventOptions
{
    public static readonly RaiseEventOptions Default = new RaiseEventOptions();
}

public enum DisconnectCause
{
    ExceptionOnConnect,
    DisconnectByServerTimeout,
}

/// <summary>One event the local client raised in a room.</summary>
public class RaisedEvent
{
    public readonly byte Code;
    public readonly object Content;

    internal RaisedEvent(byte code, object content)
    {
        Code = code;
        Content = content;
    }

    public override string ToString()
    {
        return Code + ": " + Content;
    }
}

public class NetworkingPeer
{
    public PhotonPlayer LocalPlayer { get; set; }

    internal NetworkingPeer()
    {
        LocalPlayer = new PhotonPlayer();
    }

    /// <summary>Records the event for the host (RaisedEvents); the sender does not get it back.</summary>
    public bool OpRaiseEvent(byte eventCode, object customEventContent, bool sendReliable, RaiseEventOptions raiseEventOptions)
    {
        if (!PhotonNetwork.connected || PhotonNetwork.room == null)
        {
            UnityEngine.Debug.Log("PhotonNetwork: event " + eventCode + " not sent, not in a room");
            return false;
        }
        PhotonNetwork.raised.Add(new RaisedEvent(eventCode, customEventContent));
        return true;
    }
}

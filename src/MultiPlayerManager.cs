/*
 * Connects the local player to an AppWarp server under the Play Games user name, pairs two players
 * in a two-seat room, and exchanges short tagged byte packets through private updates to keep both
 * matches in step. Matchmaking goes through SignInAndStartMPGame or ReFindMatch to join a room by
 * its RoomStateV2 property, or through CreateRoom to host one. The create and join callbacks fill
 * the shared static roomid and peerName, which the room calls and SendData then depend on. Every
 * outgoing packet begins with one ASCII tag byte, and onPrivateUpdateReceived dispatches on that
 * byte to the matching handler. Gold is taken when the players are paired and returned on some
 * early exits.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.command;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;
using com.shephertz.app42.gaming.multiplayer.client.SimpleJSON;
using Random = UnityEngine.Random;
using System.Timers;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using DG.Tweening;
using GooglePlayGames;

/// <summary>
/// Registers itself with the AppWarp client for connection, chat, zone, lobby, notification and
/// room events, so the client calls back into the MPAPI and listener regions below.
/// </summary>
public class MultiPlayerManager : ConnectionRequestListener, ChatRequestListener, ZoneRequestListener,
    LobbyRequestListener, NotifyListener, RoomRequestListener
{
    public static string apiKey = "YOUR_APPWARP_API_KEY";
    public static string secretKey = "YOUR_APPWARP_SECRET_KEY";
    private uint delta = 0;
    /// <summary>
    /// Stake chosen in SignInAndStartMPGame: it is the RoomStateV2 value searched for and the
    /// multiplier for gold taken and refunded, so a value of 2 moves 2000 gold.
    /// </summary>
    private uint gameVariation = 0;
    /// <summary>
    /// The wave layout w1-w4, lv1-lv4 and k1-k5 is rolled by SetLevelWave on the host, overwritten
    /// by SyncLevelWave on the guest, and read back by getDataWave in that order.
    /// </summary>
    private int w1;
    private int w2;
    private int w3;
    private int w4;
    private int lv1;
    private int lv2;
    private int lv3;
    private int lv4;
    private int k1;
    private int k2;
    private int k3;
    private int k4;
    private int k5;

    public bool connected = false;
    public bool isDisconnect = false;
    public bool isPeerConnected = false;
    /// <summary>
    /// When true, onUserLeftRoom returns right after marking the peer gone and skips all result,
    /// refund and room handling.
    /// </summary>
    public bool isNotFindOpponent = false;
    /// <summary>
    /// Set in SetPeerProfile once the stake has been deducted; GoldBack and onUserLeftRoom refund
    /// only while it is true.
    /// </summary>
    public bool isDownGold = false;

    /// <summary>
    /// Null means no current room: StartMatchMaking and CreateRoom do nothing while it is set, and
    /// the leave, delete, destroy and disconnect callbacks reset it.
    /// </summary>
    public static string roomid;
    public static string username;
    public static string peerName;
    public static int sessionId;
    /// <summary>
    /// True after onCreateRoomDone and false from StartMatchMaking; it decides which side opens the
    /// profile exchange and which side rolls the waves.
    /// </summary>
    public bool isHost;

    /// <summary>
    /// One property set serves both for joining a matching room and for creating a new one, so both
    /// searches use the same stake.
    /// </summary>
    private Dictionary<string, object> statusRoom = new Dictionary<string, object>();

    #region Instance

    /// <summary>
    /// Listeners are registered before Connect so that onConnectDone is received; the Play Games
    /// user name must already be available, because it becomes the AppWarp user name and later
    /// identifies room ownership.
    /// </summary>
    public MultiPlayerManager()
    {
        WarpClient.initialize(apiKey, secretKey);
        WarpClient.GetInstance().AddConnectionRequestListener(this);
        WarpClient.GetInstance().AddChatRequestListener(this);
        WarpClient.GetInstance().AddZoneRequestListener(this);
        WarpClient.GetInstance().AddLobbyRequestListener(this);
        WarpClient.GetInstance().AddNotificationListener(this);
        WarpClient.GetInstance().AddRoomRequestListener(this);

        //init connect service
        username = PlayGamesPlatform.Instance.localUser.userName;
        WarpClient.GetInstance().Connect(username);

        WarpClient.GetInstance().gameObject.AddComponent<DontDesTroyObject>();

    }

    private static MultiPlayerManager _instance;

    /// <summary>
    /// Created lazily on the first read of Instance, which also triggers the first connect.
    /// </summary>
    public static MultiPlayerManager Instance
    {
        get
        {

            if (_instance == null)
            {
                _instance = new MultiPlayerManager();
            }
            return _instance;
        }
    }
    #endregion

    #region API

    /// <summary>
    /// Connects again only while connected is false, which onConnectDone sets after a success and
    /// onDisconnectDone clears.
    /// </summary>
    public void Start()
    {
        if (!connected)
            WarpClient.GetInstance().Connect(username);
    }
    //start match making
    private void StartMatchMaking()
    {
        if (roomid != null)
        {
            Debug.Log(roomid + "-----ERoomid");
            return;
        }
        isHost = false;
        Debug.Log("StartMatch");
        WarpClient.GetInstance().JoinRoomWithProperties(statusRoom);

    }

    /// <summary>
    /// Creates a two-player room named "Demo" owned by this user with the statusRoom properties;
    /// onCreateRoomDone then stores the id and makes this side the host.
    /// </summary>
    public void CreateRoom()
    {
        if (roomid != null)
        {
            return;
        }
        Debug.Log("Create");
        WarpClient.GetInstance().CreateRoom("Demo", username, 2, statusRoom, 17);
    }

    //check connect to find match making
    public void CheckConnectPeer()
    {
        if (connected)
        {
            if (!ItemManager.isLoadingMulti)
            {
                MultiPeerProfile.Instance.ShowUi();
                WarpClient.GetInstance().LeaveRoom(roomid);
                WarpClient.GetInstance().DeleteRoom(roomid);
            }
        }
        else
        {
            MultiPeerProfile.Instance.ShowUi();
            WarpClient.GetInstance().DeleteRoom(roomid);
        }
    }

    //re-find match
    public void ReFindMatch()
    {
        StartMatchMaking();
    }
    #endregion

    //start find match first time
    public void SignInAndStartMPGame(uint delta)
    {
        gameVariation = delta;

        statusRoom.Clear();
        statusRoom.Add("RoomStateV2", gameVariation);
        StartMatchMaking();
    }

    //send time in wave
    public void SendTimeInWave(int time)
    {
        List<byte> list = new List<byte>();
        // 'H' is the tag onPrivateUpdateReceived routes to SetTimeInWavePeer. The packet is 5
        // bytes: the tag plus the int in this platform's byte order.
        list.Add((byte)'H');
        list.AddRange(BitConverter.GetBytes(time));
        SendData(list.ToArray());
    }

    //add time in wave
    private void SetTimeInWavePeer(byte[] data)
    {
        // Shorter packets are dropped; the int is read from offset 1, right after the tag.
        if (data.Length < 5)
            return;
        MultiPeerInfo.Instance.UpdateTime(BitConverter.ToInt32(data, 1));
    }

    //generate level wave and send to peer
    public void SetLevelWave()
    {
        // Integer Random.Range excludes its upper bound, so w1 is 1-2, w2 3-4, w3 5-6, w4 7-8,
        // each lv 4-7 and each k 1-2, all fitting in a byte. The packet is 14 bytes: the tag
        // followed by the 13 values in field order.
        List<byte> list = new List<byte>();
        list.Add((byte)'S');
        w1 = Random.Range(1, 3);
        w2 = Random.Range(3, 5);
        w3 = Random.Range(5, 7);
        w4 = Random.Range(7, 9);
        list.Add((byte)w1);
        list.Add((byte)w2);
        list.Add((byte)w3);
        list.Add((byte)w4);
        lv1 = Random.Range(4, 8);
        lv2 = Random.Range(4, 8);
        lv3 = Random.Range(4, 8);
        lv4 = Random.Range(4, 8);
        list.Add((byte)lv1);
        list.Add((byte)lv2);
        list.Add((byte)lv3);
        list.Add((byte)lv4);
        k1 = Random.Range(1, 3);
        k2 = Random.Range(1, 3);
        k3 = Random.Range(1, 3);
        k4 = Random.Range(1, 3);
        k5 = Random.Range(1, 3);
        list.Add((byte)k1);
        list.Add((byte)k2);
        list.Add((byte)k3);
        list.Add((byte)k4);
        list.Add((byte)k5);
        SendData(list.ToArray());
    }

    public int[] getDataWave()
    {
        // Returns the 13 values in packet order; before any roll or sync they are all zero.
        return (new List<int> { w1, w2, w3, w4, lv1, lv2, lv3, lv4, k1, k2, k3, k4, k5 }).ToArray();
    }

    //sync wave peer
    public void SyncLevelWave(byte[] data)
    {
        // Accepts only a full 14-byte 'S' packet and copies bytes 1 to 13 back in the order
        // SetLevelWave wrote them.
        if (data == null || data.Length < 14)
            return;
        w1 = data[1];
        w2 = data[2];
        w3 = data[3];
        w4 = data[4];
        lv1 = data[5];
        lv2 = data[6];
        lv3 = data[7];
        lv4 = data[8];
        k1 = data[9];
        k2 = data[10];
        k3 = data[11];
        k4 = data[12];
        k5 = data[13];
    }

    //send wave to peer
    public void SendWave(int wave)
    {
        // The wave is cast to one byte, so values above 255 wrap, for example 300 arrives as 44.
        List<byte> list = new List<byte>();
        list.Add((byte)'W');
        list.Add((byte)wave);
        SendData(list.ToArray());
    }

    //send life to peer
    public void SendLife(int life)
    {
        // One byte again: a life of -1 arrives as 255 and 256 arrives as 0.
        List<byte> list = new List<byte>();
        list.Add((byte)'L');
        list.Add((byte)life);
        SendData(list.ToArray());
    }

    public void SendLose()
    {
        // On the receiving side 'D' leads to UpdateWinLose(false), which sets LoseMulti there.
        List<byte> list = new List<byte>();
        list.Add((byte)'D');
        SendData(list.ToArray());
    }

    public void SendWin()
    {
        // On the receiving side 'V' leads to UpdateWinLose(true), which sets WinMulti there.
        List<byte> list = new List<byte>();
        list.Add((byte)'V');
        SendData(list.ToArray());
    }

    //send ready start to peer
    public void SendLoading()
    {
        // The receiver only records that its peer is loading by setting ItemManager.isPeerLoading.
        List<byte> list = new List<byte>();
        list.Add((byte)'P');
        SendData(list.ToArray());
    }

    //send start gameplay
    public void LoadingSuccess()
    {
        // The receiver runs StartMultiGame, which starts the match once both sides have loaded.
        List<byte> list = new List<byte>();
        list.Add((byte)'B');
        SendData(list.ToArray());
    }

    public void FailToLoadPro()
    {
        // The receiver runs ReLoad and goes back to the profile UI.
        List<byte> list = new List<byte>();
        list.Add((byte)'G');
        SendData(list.ToArray());
    }

    //star gameplay
    private void StartMultiGame()
    {
        // Records the peer as loaded, but starts the match only if the local side has also
        // finished loading.
        ItemManager.peerLoadSuccess = true;
        if (ItemManager.loadSuccess)
        {
            GameManager.Instance.StartMulti();
        }
    }

    //sync loading of peer
    private void SetLoadingPeer()
    {
        ItemManager.isPeerLoading = true;
    }

    //ReStart loadding
    private void ReLoad()
    {
        MultiPeerProfile.Instance.ShowUi();
    }

    //set profile and another things to play
    private void SetPeerProfile(byte[] data)
    {
        // The guest sends its profile first; the host answers here with its own profile and the
        // wave layout, so both sides end up with each other's stats and the host's waves. The
        // stake is taken on each side when the peer's profile arrives, for example a variation of
        // 3 deducts 3000.
        if (data.Length < 14)
            return;
        if (isHost)
        {
            SendProfile();
            SetLevelWave();
        }
        // Reads combat power, wins and losses as ints at offsets 1, 5 and 9, and the icon byte at
        // 13.
        MultiPeerProfile.Instance.ShowProfile(BitConverter.ToInt32(data, 1), BitConverter.ToInt32(data, 5), BitConverter.ToInt32(data, 9), data[13]);
        int gold = PlayerPrefs.GetInt(EncryptManager.decode("JAABSg=="));
        gold -= 1000 * (int)this.gameVariation;
        PlayerPrefs.SetInt(EncryptManager.decode("JAABSg=="), gold);
        isDownGold = true;
        MultiChoseLevel.Instance.StartRound();
    }

    public void GoldBack()
    {
        // Refunds exactly the amount SetPeerProfile took, then always leaves for the EndLessChose
        // scene.
        if(isDownGold)
        {
            int gold = PlayerPrefs.GetInt(EncryptManager.decode("JAABSg=="));
            gold += 1000 * (int)this.gameVariation;
            PlayerPrefs.SetInt(EncryptManager.decode("JAABSg=="), gold);
        }
        SceneManager.LoadScene("EndLessChose");
    }

    //update wave of peer
    private void UpdateWavePeer(byte[] data)
    {
        // Packets without a payload byte are ignored.
        if (data.Length < 2)
            return;
        GameManager.Instance.UpdateWavePeer(data[1]);
    }

    //update life of peer
    private void UpdateLifePeer(byte[] data)
    {
        // Packets without a payload byte are ignored.
        if (data.Length < 2)
            return;
        GameManager.Instance.UpdateLifePeer(data[1]);
    }

    private void UpdateWinLose(bool isWin)
    {
        // Once a result is set, a later 'V' or 'D' cannot change it.
        if (GameManager.state == GameManager.State.WinMulti || GameManager.state == GameManager.State.LoseMulti)
            return;
        if (isWin)
        {
            GameManager.state = GameManager.State.WinMulti;
        }
        else
        {
            GameManager.state = GameManager.State.LoseMulti;
        }
        WarpClient.GetInstance().LeaveRoom(roomid);
    }

    /// <summary>
    /// Sent by the guest in onSubscribeRoomDone and by the host in reply from SetPeerProfile.
    /// </summary>
    public void SendProfile()
    {
        // 14-byte packet: tag 'I', three 4-byte ints, and a trailing byte that SetPeerProfile
        // passes to ShowProfile.
        byte icon = 1;
        List<byte> list = new List<byte>();
        list.Add((byte)'I');
        list.AddRange(BitConverter.GetBytes(ItemManager.combatPower / 100));
        list.AddRange(BitConverter.GetBytes(PlayerPrefs.GetInt("WinMulti", 0)));
        list.AddRange(BitConverter.GetBytes(PlayerPrefs.GetInt("LoseMulti", 0)));
        list.Add(icon);
        SendData(list.ToArray());
    }

    public void SendData(byte[] data)
    {
        // Addresses only the single peer held in peerName rather than the whole room.
        WarpClient.GetInstance().sendPrivateUpdate(peerName, data);
    }

    public void LeaveRoom()
    {
        // Unsubscribes before leaving; roomid and peerName are cleared later in onLeaveRoomDone.
        WarpClient.GetInstance().UnsubscribeRoom(roomid);
        WarpClient.GetInstance().LeaveRoom(roomid);
    }

    public void Disconnect()
    {
        // The state reset and the disconnect dialog follow in onDisconnectDone.
        WarpClient.GetInstance().LeaveRoom(roomid);
        WarpClient.GetInstance().Disconnect();
    }

    public void Reconnect()
    {
        WarpClient.GetInstance().RecoverConnection();
    }

    public byte getConnectionState()
    {
        return WarpClient.GetInstance().GetConnectionState();
    }

    #region MPAPI
    public void onConnectDone(ConnectEvent eventObj)
    {
        // Logs every connect result, including failures.
        Debug.Log("Connect Done------" + eventObj.getResult());
        // Joins the lobby only on the first successful connect event; after a failed one connected
        // stays false, so Start connects again.
        if (!connected && eventObj.getResult() == WarpResponseResultCode.SUCCESS)
        {
            connected = true;
            WarpClient.GetInstance().JoinLobby();
        }
    }

    public void onDisconnectDone(ConnectEvent eventObj)
    {
        // Both dialog actions lead to the Home scene, so the only exit from a disconnect is back
        // to Home.
        if (roomid != null)
            WarpClient.GetInstance().LeaveRoom(roomid);
        connected = false;
        roomid = null;
        peerName = null;
        DialogConfirm.Instance.Show("You are disconnected!", () =>
        {
            SceneManager.LoadScene("Home");
        }, () =>
        {
            SceneManager.LoadScene("Home");
        });
    }

    public void onInitUDPDone(byte resultCode) { }

    public void onJoinLobbyDone(LobbyEvent eventObj)
    {
        Debug.Log("JoinLobby Done");
    }

    public void onLeaveLobbyDone(LobbyEvent eventObj)
    {
    }

    public void onSubscribeLobbyDone(LobbyEvent eventObj)
    {
        Debug.Log("Subscride Lobby Done");
    }

    public void onUnSubscribeLobbyDone(LobbyEvent eventObj)
    {
        Debug.Log("Subscride Lobby Done");
    }

    #region useless

    public void onGetLiveLobbyInfoDone(LiveRoomInfoEvent eventObj) { }
    #endregion

    public void onDeleteRoomDone(RoomEvent eventObj)
    {
        // Clears the pairing so that matchmaking can run again.
        roomid = null;
        peerName = null;
    }

    public void onGetAllRoomsDone(AllRoomsEvent eventObj)
    {
        // Joins the first room id in the returned list.
        WarpClient.GetInstance().JoinRoom(eventObj.getRoomIds()[0]);
    }

    public void onCreateRoomDone(RoomEvent eventObj)
    {
        // The creator becomes host and subscribes, then waits for the guest's profile instead of
        // sending one first.
        isHost = true;

        roomid = eventObj.getData().getId();
        sessionId = WarpClient.GetInstance().GetSessionId();
        WarpClient.GetInstance().SubscribeRoom(roomid);
        Debug.Log("Create Room Done---" + username);
        Debug.Log(roomid);

    }

    public void onGetOnlineUsersDone(AllUsersEvent eventObj) { }

    public void onGetLiveUserInfoDone(LiveUserInfoEvent eventObj) { }

    public void onSetCustomUserDataDone(LiveUserInfoEvent eventObj) { }

    public void onGetMatchedRoomsDone(MatchedRoomsEvent matchedRoomsEvent) { }

    public void onSubscribeRoomDone(RoomEvent eventObj)
    {
        Debug.Log("subscribe Room Done");
        // Only the guest opens the profile exchange, so each side sends exactly one unprompted
        // profile.
        if (!isHost)
        {
            SendProfile();
        }
    }

    public void onUnSubscribeRoomDone(RoomEvent eventObj) { }

    public void onJoinRoomDone(RoomEvent eventObj)
    {
        // A reply without room data leaves all state unchanged.
        if (eventObj.getData() == null)
            return;
        // Matched against a room this user owns, for example one left from an earlier CreateRoom,
        // it removes that room and returns to the UI instead of pairing with itself.
        if (eventObj.getData().getRoomOwner() == username)
        {
            WarpClient.GetInstance().LeaveRoom(eventObj.getData().getId());
            WarpClient.GetInstance().DeleteRoom(eventObj.getData().getId());
            MultiPeerProfile.Instance.ShowUi();
            return;
        }
        Debug.Log("Join Room Done");

        roomid = eventObj.getData().getId();
        WarpClient.GetInstance().SubscribeRoom(roomid);
        // For a guest the opponent is the room owner.
        peerName = eventObj.getData().getRoomOwner();
        MultiPeerProfile.Instance.ShowName(peerName);
    }

    public void onLeaveRoomDone(RoomEvent eventObj)
    {
        // Clears the pairing so that matchmaking can run again.
        roomid = null;
        peerName = null;
    }

    public void onGetLiveRoomInfoDone(LiveRoomInfoEvent eventObj) { }

    public void onSetCustomRoomDataDone(LiveRoomInfoEvent eventObj) { }

    public void onUpdatePropertyDone(LiveRoomInfoEvent lifeLiveRoomInfoEvent)
    {
    }

    public void onLockPropertiesDone(byte result) { }
    public void onUnlockPropertiesDone(byte result) { }
    public void onSendChatDone(byte result) { }
    public void onSendPrivateChatDone(byte result) { }

    public void onRoomCreated(RoomData eventObj)
    {
    }

    public void onRoomDestroyed(RoomData eventObj)
    {
        // Unsubscribes from the destroyed room before forgetting its id.
        WarpClient.GetInstance().UnsubscribeRoom(roomid);
        roomid = null;
        peerName = null;
    }

    /// <summary>
    /// Checked in order: a finished match deletes the room; a peer that never loaded changes
    /// nothing; if the local side has loaded, the leaving peer gives a win; while loading, GoldBack
    /// refunds and changes scene; otherwise it refunds inline, shows the UI and deletes the room.
    /// </summary>
    public void onUserLeftRoom(RoomData eventObj, string username)
    {
        isPeerConnected = false;
        if (isNotFindOpponent)
            return;

        if (GameManager.state == GameManager.State.WinMulti || GameManager.state == GameManager.State.LoseMulti)
        {
            WarpClient.GetInstance().DeleteRoom(roomid);
            return;
        }

        if (!ItemManager.peerLoadSuccess)
        {
            return;
        }
        else
        {            //gameloop broken
            if (ItemManager.loadSuccess)
            {
                GameManager.state = GameManager.State.WinMulti;

            }
            else if (ItemManager.isLoadingMulti)
            {
                GoldBack();
            }
            else
            {
                if(isDownGold)
                {
                    int gold = PlayerPrefs.GetInt(EncryptManager.decode("JAABSg=="));
                    gold += 1000 * (int)this.gameVariation;
                    PlayerPrefs.SetInt(EncryptManager.decode("JAABSg=="), gold);
                }
                MultiPeerProfile.Instance.ShowUi();

                WarpClient.GetInstance().DeleteRoom(roomid);
            }
        }
    }

    public void onUserJoinedRoom(RoomData eventObj, string username)
    {
        Debug.Log("User Joined Room");
        // This is how the host learns the guest's name, which SendData needs.
        peerName = username;
        MultiPeerProfile.Instance.ShowName(username);
        isPeerConnected = true;
        // Setting RoomStateV2 to 0 on the server keeps later searches for a nonzero variation from
        // matching this full room. statusRoom keeps the chosen variation for ReFindMatch.
        Dictionary<string, object> fullRoom = new Dictionary<string, object>();
        fullRoom.Add("RoomStateV2", 0);
        WarpClient.GetInstance().UpdateRoomProperties(roomid, fullRoom, null);
    }

    public void onUserLeftLobby(LobbyData eventObj, string username)
    {
    }

    public void onUserJoinedLobby(LobbyData eventObj, string username)
    {
    }
    #endregion


    #region listener

    public void onChatReceived(ChatEvent eventObj)
    {
        JSONNode json = JSON.Parse(eventObj.getMessage());
    }

    public void onUpdatePeersReceived(UpdateEvent eventObj) { }

    public void onUserChangeRoomProperty(RoomData roomData, string sender, Dictionary<string, object> properties, Dictionary<string, string> lockedPropertiesTable)
    {
    }

    public void onPrivateChatReceived(string sender, string message) { }

    public void onMoveCompleted(MoveEvent moveEvent) { }
    public void onUserPaused(string locid, bool isLobby, string username) { }
    public void onUserResumed(string locid, bool isLobby, string username) { }
    public void onGameStarted(string sender, string roomId, string nextTurn) { }
    public void onGameStopped(string sender, string roomId) { }
    public void onPrivateUpdateReceived(string sender, byte[] data, bool fromUdp)
    {
        // Empty packets are ignored; handlers that read a payload check its length themselves.
        if (data == null || data.Length == 0)
            return;
        switch ((char)data[0])
        {
            case 'S'://sync wave
                SyncLevelWave(data);
                break;
            case 'W'://update wave
                UpdateWavePeer(data);
                break;
            case 'L'://update life
                UpdateLifePeer(data);
                break;
            case 'V':
                UpdateWinLose(true);
                break;
            case 'D':
                UpdateWinLose(false);
                break;
            case 'B'://start Game
                StartMultiGame();
                break;
            case 'I'://update profile
                SetPeerProfile(data);
                break;
            case 'G':
                ReLoad();
                break;
            case 'P':
                SetLoadingPeer();
                break;
            case 'H':
                SetTimeInWavePeer(data);
                break;
            // Unknown tags are ignored.
            default:
                break;
        }
    }
    public void onNextTurnRequest(string lastTurn) { }

    public void onSendUpdateDone(byte result) { }
    public void onSendPrivateUpdateDone(byte result) { }
    #endregion
}

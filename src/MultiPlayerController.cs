/*
 * Runs the two-player Photon session and, via DontDestroyOnLoad, outlives scene loads.
 * StartMultiPlayerGame subscribes OnEventCall and joins a random two-seat room whose StatusRoom
 * matches the game type, creating one if none is found. The joining player sends its profile on
 * entering; the host replies with its profile and name when the peer arrives. When either side
 * receives the other's profile, SetProfile deducts the stake, and on the host it also generates
 * the wave bytes sent as event 2. During play, small events land in the public fields that
 * MultiPeerInfo reads.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using System.Collections;
using Photon;
using GooglePlayGames;
using System.Collections.Generic;
using System.Linq;
using System;


public class MultiPlayerController : SingletonPhoton<MultiPlayerController> {
	public int timeInWave=0;
	public int wave=0;
	public int life=0;
	public string peerName;
	public bool peerLoadDone ;

	public string username;


	private bool isConnect;
	private PhotonPlayer me;
	private ExitGames.Client.Photon.Hashtable infoRoom;
	private bool isHost;
	private int gametype;
	public bool peerConnect;
	/// <summary>
	/// Scratch arrays filled by SetLevelWave. k has a fifth slot for the trailing byte.
	/// </summary>
	int[] w=new int[4];
	int[] lv=new int[4];
	int[] k=new int[5];
	private string[] customPropertyRoom=new string[]{"StatusRoom"};
	List<byte> dataWave=new List<byte>();
	void Start () {
		DontDestroyOnLoad(this.gameObject);
	}
	// Update is called once per frame
	void Update () {
		
	}
	public bool IsConnect(){
		return isConnect;
	}
	/// <summary>
	/// Does nothing unless OnConnectedToMaster has run. The event handler stays subscribed until
	/// OnLeftRoom removes it.
	/// </summary>
	public void StartMultiPlayerGame(int type){
		if(IsConnect()){
			gametype=type;
			PhotonNetwork.OnEventCall+=this.OnEventCall;
			infoRoom=new ExitGames.Client.Photon.Hashtable();
			infoRoom.Add("StatusRoom",type);
			isHost=false;
			ItemManager.loadSuccess=false;
			peerLoadDone=false;
			PhotonNetwork.JoinRandomRoom(infoRoom,2);
		}
	}
		
	public void ConnectToServer(){
		PhotonNetwork.ConnectUsingSettings("1.0");
	}
	public int[] getDataWave(){
		List<int>listInt=new List<int>();
		// Needs at least 13 entries in dataWave, which come from SetLevelWave on the host or
		// SyncLevelWave on the joiner. With fewer, the list indexer throws.
		for(int i=0;i<13;i++){
			listInt.Add(dataWave[i]);
		}
		return listInt.ToArray();
	}
	public void GoldBack(){
		int gold=PlayerPrefs.GetInt(EncryptManager.decode("JAABSg=="),0);
		// Adds back 1000 × gametype under the decoded key, undoing the deduction made in
		// SetProfile.
		gold+=(1000*gametype);
		PlayerPrefs.SetInt(EncryptManager.decode("JAABSg=="),gold);
	}
	public virtual void OnConnectedToMaster(){
		Debug.Log("Connect Master Done");
		isConnect=true;
		// Clearing peerName lets OnPhotonPlayerConnected handle the next match's arrival.
		peerName=null;
		me=PhotonNetwork.networkingPeer.LocalPlayer;
		me.NickName=GooglePlayGames.PlayGamesPlatform.Instance.localUser.userName;
		PhotonNetwork.networkingPeer.LocalPlayer=me;

	}
	public virtual void OnConnectedToPhoton(){
		Debug.Log("Connect photon Done");
	}
	public virtual void OnFailedToConnectToPhoton(DisconnectCause cause){
		Debug.Log("Connect Failed To Photon");
		isConnect=false;
	}	
	public virtual void OnDisconnectedFromPhoton(){
		Debug.Log("Connect Failed"+ItemManager.loadSuccess);
		isConnect=false;
		// A disconnect counts as a loss only once the match scene has loaded.
		if(ItemManager.loadSuccess){
			Singleton<DialogConfirm>.Instance.Show("You are disconnected",null,null);
			Singleton<GameManager>.Instance.ShowLoseMulti();	
			Debug.Log("Lose");
		}
	}	
	public virtual void OnCreatedRoom(){
		Debug.Log("Create Room Done");
		isHost=true;
		
	}
	public virtual void OnPhotonRandomJoinFailed()
	{
		Debug.Log("No Room To Join! Create Room"+infoRoom);
		RoomOptions roomOptions=new RoomOptions();
		// The new room carries the same StatusRoom value the join failed to find and exposes it to
		// the lobby. A later JoinRandomRoom with the same type can then match it.
		roomOptions.CustomRoomPropertiesForLobby=customPropertyRoom;
		roomOptions.MaxPlayers=2;
		roomOptions.CustomRoomProperties=infoRoom;
		PhotonNetwork.CreateRoom(null,roomOptions,TypedLobby.Default);
	}

	public virtual void OnPhotonCreateRoomFailed()
	{
		Debug.Log("Create Room Faile");
	}
	public void OnJoinedRoom(){
		// The host's own profile goes out later, in OnPhotonPlayerConnected, once the peer is
		// present.
		if(!isHost){
			SendProfile();
		}
		Debug.Log("User Join Room"+PhotonNetwork.room.CustomProperties);
	}
	public virtual void OnLeftRoom()
	{	
		Debug.Log("User  Left Room");
		PhotonNetwork.OnEventCall-=this.OnEventCall;
	}
	public void LeaveRoom(){
		Debug.Log("LeaveRoom");
		PhotonNetwork.LeaveRoom();
	}
	public void OnPhotonPlayerConnected(PhotonPlayer other)
	{	
		// Only the first arrival after connecting is handled; peerName stays set until
		// OnConnectedToMaster resets it.
		if(peerName!=null){
			return;
		}
		Debug.Log("OnPhotonPlayerConnected() " + other.NickName);  
		if (PhotonNetwork.isMasterClient)
		{		
			peerName=other.NickName;
			PhotonNetwork.room.CustomProperties.Remove("StatusRoom");
			Singleton<MultiPeerProfile>.Instance.ShowName(peerName);
			SendProfile();	
			SendNameHost();
		}
	}
	public void OnPhotonPlayerDisconnected(PhotonPlayer other)
	{
		Debug.Log("OnPhotonPlayerDisconnected() " + other.NickName); 
		
		if (PhotonNetwork.isMasterClient)
		{
			Debug.Log("OnPhotonPlayerConnected isMasterClient "+ PhotonNetwork.isMasterClient);
			Debug.Log("Loadd succcess = "+ItemManager.loadSuccess+"============ PeerLoad"+peerLoadDone);
			peerConnect=false;
			// Once both sides have loaded, the host lets GameManager settle the result; before
			// that, it just leaves the room.
			if(ItemManager.loadSuccess&&peerLoadDone){
				Singleton<GameManager>.Instance.CheckPeerDisconnect();
				
			}else{
				LeaveRoom();
			}
		}
	}

	public void SendProfile(){	
		// First resets the rival state to a fresh match: 3 lives, wave 1, time 0. The packet is 14
		// bytes: 'I' at 0, combatPower/100 as an Int32 at 1, wins at 5, losses at 9 and the icon
		// byte at 13. These are the offsets SetProfile reads.
		dataWave.Clear();
		peerLoadDone=false;
		life=3;
		timeInWave=0;
		wave=1;
		peerConnect=true;
		byte icon=1;
		List<byte> l=new List<byte>();
		l.Add((byte)'I');
		l.AddRange(BitConverter.GetBytes(ItemManager.combatPower/100));
		l.AddRange(BitConverter.GetBytes(PlayerPrefs.GetInt("WinMulti",0)));
		l.AddRange(BitConverter.GetBytes(PlayerPrefs.GetInt("LoseMulti",0)));
		l.Add(icon);
		SendData(1,l.ToArray());
	}
	
	
	public void SendNameHost(){
		SendData((byte)'N',me.NickName);

	}
	public void SendTimeInWave(int time){
		SendData((byte)'T',time);
	}
	private void SetTimeInWavePeer(byte[] data){
		timeInWave=BitConverter.ToInt32(data,1);
	}
	public void SetLevelWave(){
		for(int i=0;i<4;i++){
			// Random.Range on ints excludes its upper bound. So w[i] is 1–2 for i=0 up to 7–8 for
			// i=3, lv is 4–7 and each k is 1 or 2.
			w[i]=UnityEngine.Random.Range(1+2*i,3+2*i);
			lv[i]=UnityEngine.Random.Range(4,8);
			k[i]=UnityEngine.Random.Range(1,3);
		}
		// The layout is four w bytes, four lv bytes, four k bytes, then k[4]: 13 bytes in all, the
		// size that getDataWave and SyncLevelWave expect.
		for(int i=0;i<3;i++){
			for(int j=0;j<4;j++){
				if(i==0){
					dataWave.Add((byte)w[j]);
				}
				if(i==1){
					dataWave.Add((byte)lv[j]);
				}
				if(i==2){
					dataWave.Add((byte)k[j]);
				}
			}
		}
		k[4]=UnityEngine.Random.Range(1,3);
		dataWave.Add((byte)k[4]);
		SendData(2,dataWave.ToArray());
	}
	public void SendWave(int wave){
		SendData(4,wave);
	}
	public void SendLife(int life){
		SendData(5,life);
	}
	public void SendLose(){
		// Tells the rival it lost ('L' ends the match as a loss there), then leaves the room.
		SendData((byte)'L',"");
		LeaveRoom();
	}
	public void SendWin(){
		SendData((byte)'W',"");
	}
	public void LoadingSuccess(){
		SendData(3,"");
	}
	public void SendData(byte eventCode, byte[] data){
		PhotonNetwork.networkingPeer.OpRaiseEvent(eventCode,data,
			true,RaiseEventOptions.Default);
	}
	public void SendData(byte eventCode, string data){
		PhotonNetwork.networkingPeer.OpRaiseEvent(eventCode,data,
			true,RaiseEventOptions.Default);
	}
	public void SendData(byte eventCode, int data){
		PhotonNetwork.networkingPeer.OpRaiseEvent(eventCode,data,
			true,RaiseEventOptions.Default);
	}
	public void OnEventCall(byte eventCode, object content, int senderId){
		Debug.Log(senderId+"<->"+eventCode+"<->"+content);
		int parsed;
		switch(eventCode){
			case 1:		
				SetProfile(content as byte[]);
				break;
			case 2:	
				SyncLevelWave(content as byte[]);		
				break;
			case 3:
				peerLoadDone=true;
				if(ItemManager.loadSuccess){
					Singleton<GameManager>.Instance.StartMulti();			
				}
				break;
			case 4:			
				// Int payloads are parsed from their string form, so a missing or malformed value
				// leaves the field unchanged.
				if(content!=null&&int.TryParse(content.ToString(),out parsed)){
					wave=parsed;
				}
				break;
			case (byte)'T':
				if(content!=null&&int.TryParse(content.ToString(),out parsed)){
					timeInWave=parsed;
				}
				break;
			case 5:			
				if(content!=null&&int.TryParse(content.ToString(),out parsed)){
					life=parsed;
				}
				break;
			case (byte)'N':			
				Singleton<MultiPeerProfile>.Instance.ShowName(content.ToString());
				break;
			case (byte)'L':			
				// 'L' and 'W' are ignored while the match scene is still loading.
				if(ItemManager.loadSuccess){
					Singleton<GameManager>.Instance.ShowLoseMulti();
				}
				break;						
			case (byte)'W':
				if(ItemManager.loadSuccess){
					Singleton<GameManager>.Instance.WinMulti();
				}
				break;
		}
	}
	public void SetProfile(byte[] data){
		if(data==null||data.Length<14){
			return;
		}
		// Only the host generates the wave layout, and the joiner receives it as event 2, so both
		// players get the same one.
		if(isHost){
			SetLevelWave();
		}	
		Singleton<MultiPeerProfile>.Instance.ShowProfile(
			BitConverter.ToInt32(data,1),
			BitConverter.ToInt32(data,5),
			BitConverter.ToInt32(data,9),
			data[13]);
		// Deducts 1000 × gametype under the decoded key when the rival's profile arrives; GoldBack
		// reverses this.
		int gold=PlayerPrefs.GetInt(EncryptManager.decode("JAABSg=="),0);
		gold-=(1000*gametype);
		PlayerPrefs.SetInt(EncryptManager.decode("JAABSg=="),gold);
	}
	public void SyncLevelWave(byte[] data){
		if(data==null||data.Length<13){
			return;
		}
		for(int i=0;i<13;i++){
			dataWave.Add(data[i]);
		}
	}
}

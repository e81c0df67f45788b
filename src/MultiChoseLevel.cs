/*
 * Menu screen that routes the offline button and three online buttons. Start can open the Photon
 * connection, then hooks each button to its handler. Every online handler runs the same checks in
 * the same order: campaign progress read from the "Level" preference, then a live connection, then
 * enough balance for its stake. If all pass, it hands stake/1000 to
 * MultiPlayerController.StartMultiPlayerGame and loads the matchmaking scene. Every dialog goes
 * through ShowDialog to the shared DialogConfirm singleton.
 */
using Photon;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;

public class MultiChoseLevel : Singleton<MultiChoseLevel> {
	public EventClickButton btnOffline;
	public EventClickButton btnOnline3000;
	public EventClickButton btnOnline5000;
	public EventClickButton btnOnline1000;
	public bool isStartMulti;
	private uint minOffponent=1u;
	private uint maxOffponent=2u;
	private uint gameVar=2u;
	// Use this for initialization
	void Start ()
	{
		// The button handlers are attached inside a coroutine after a zero-length WaitForSeconds
		// rather than directly here. The connection opens only when isStartMulti is set in the
		// inspector.
		StartCoroutine (ActiveClick());
		if(isStartMulti){
			SingletonPhoton<MultiPlayerController>.Instance.ConnectToServer();
		}
	}
	IEnumerator ActiveClick(){
		yield return new WaitForSeconds(0);
		btnOffline.OnClickButton += HandleEventManagerOnClickOffline;	
		btnOnline1000.OnClickButton += HandleEventManagerOnClickOnline1000;
		btnOnline3000.OnClickButton += HandleEventManagerOnClickOnline3000;
		btnOnline5000.OnClickButton += HandleEventManagerOnClickOnline5000;
	
		}
	// Update is called once per frame
	void Update ()
	{
		
	}
	private void HandleEventManagerOnClickOffline(){
		// Offline play needs a stored "Level" of at least 4. A missing key reads as 0, so it shows
		// the dialog.
		if(PlayerPrefs.GetInt("Level")<4){
			ShowDialog("Please pass 3 levels in\ncampaign mode fisrt!",()=>{},()=>{});
			return;
		}
		// A stored 1 under this decoded key offers a resume. Yes keeps the value at 1; No resets
		// it to 0 and clears GameManager.relifeInlevel. Both paths load the same decoded scene.
		if(PlayerPrefs.GetInt(EncryptManager.decode("MA4bSyQJBAY="),0)==1){
			ShowDialog("You want to continue \n from the last quit ? ",()=>{
				PlayerPrefs.SetInt(EncryptManager.decode("MA4bSyQJBAY="),1);
				SceneManager.LoadScene(EncryptManager.decode("LwAMSgoGDiYFASJLABs="));
			},()=>{
				Debug.Log("Nooooooo");
				DialogItemManager.check=true;
				PlayerPrefs.SetInt(EncryptManager.decode("MA4bSyQJBAY="),0);
				GameManager.relifeInlevel=false;
				SceneManager.LoadScene(EncryptManager.decode("LwAMSgoGDiYFASJLABs="));
			});
		}else
		{
			DialogItemManager.check=true;
			PlayerPrefs.SetInt(EncryptManager.decode("MA4bSyQJBAY="),0);
			GameManager.relifeInlevel=false;
			SceneManager.LoadScene(EncryptManager.decode("LwAMSgoGDiYFASJLABs="));
			}
	}
	private void HandleEventManagerOnClickOnline1000(){
		// Each check returns early and changes nothing, so a blocked click never starts
		// matchmaking.
		if(PlayerPrefs.GetInt("Level")<5){
			ShowDialog("Please pass 4 levels in\ncampaign mode fisrt!",()=>{},()=>{});
			return;
		}
		if(!SingletonPhoton<MultiPlayerController>.Instance.IsConnect()){
			// Both dialog answers retry the connection, but this click is dropped, so the button
			// has to be pressed again once connected.
			ShowDialog("Check Internet \n connection!",()=>{
				SingletonPhoton<MultiPlayerController>.Instance.ConnectToServer();
			},()=>{
				SingletonPhoton<MultiPlayerController>.Instance.ConnectToServer();
				});
			return;
		}
		if(Singleton<GoldInapp>.Instance.CheckGold(1000)){
			// The stake stored here is tied to the type passed next: MultiPlayerController charges
			// and refunds 1000 × type. So type 1 goes with 1000, 3 with 3000 and 5 with 5000.
			ItemManager.goldMulti=1000;
			SingletonPhoton<MultiPlayerController>.Instance.StartMultiPlayerGame(1);
			SceneManager.LoadScene("FindMatchMulti");
		}
		else{
			// No NoAction is supplied here; Yes opens the in-app panel with index 0.
			ShowDialog("Not enough gold.\n Buy more?",()=>{
				InApp();
			});
		}

	}
	private void HandleEventManagerOnClickOnline3000(){
		if(PlayerPrefs.GetInt("Level")<5){
			ShowDialog("Please pass 4 levels in\ncampaign mode fisrt!",()=>{},()=>{});
			return;
		}
		if(!SingletonPhoton<MultiPlayerController>.Instance.IsConnect()){
			ShowDialog("Check Internet \n connection!",()=>{
				SingletonPhoton<MultiPlayerController>.Instance.ConnectToServer();
			},()=>{
				SingletonPhoton<MultiPlayerController>.Instance.ConnectToServer();
			});
			return;
		}
		if(Singleton<GoldInapp>.Instance.CheckGold(3000)){
			ItemManager.goldMulti=3000;
			SingletonPhoton<MultiPlayerController>.Instance.StartMultiPlayerGame(3);
			SceneManager.LoadScene("FindMatchMulti");
		}
		else{
			ShowDialog("Not enough gold.\n Buy more?",()=>{
				InApp();
			});
		}
	}
	private void HandleEventManagerOnClickOnline5000(){

		if(PlayerPrefs.GetInt("Level")<5){
			ShowDialog("Please pass 4 levels in\ncampaign mode fisrt!",()=>{},()=>{});
			return;
		}
		if(!SingletonPhoton<MultiPlayerController>.Instance.IsConnect()){
			ShowDialog("Check Internet \n connection!",()=>{
				SingletonPhoton<MultiPlayerController>.Instance.ConnectToServer();
			},()=>{
				SingletonPhoton<MultiPlayerController>.Instance.ConnectToServer();
				});
			return;
		}
		if(Singleton<GoldInapp>.Instance.CheckGold(5000)){
			ItemManager.goldMulti=5000;
			SingletonPhoton<MultiPlayerController>.Instance.StartMultiPlayerGame(5);
			SceneManager.LoadScene("FindMatchMulti");
		}
		else{
			ShowDialog("Not enough gold.\n Buy more?",()=>{
				InApp();
			});
		}
	}
	/// <summary>
	/// Loads the endless multiplayer loading scene after a fixed 3-second delay, through NextScene.
	/// </summary>
	public void StartRound(){
		StartCoroutine(NextScene());
	}

	IEnumerator NextScene(){
		yield return new WaitForSeconds(3);
		SceneManager.LoadScene("LoadingEndLessMulti");
	}
	public void ShowDialog(string mes,Action YesAction,Action NoAction=null)
	{
		Singleton<DialogConfirm>.Instance.Show(mes,YesAction,NoAction);
	}
	public void InApp(){
		Singleton<DialogInapp>.Instance.Show(0); 
	}
}

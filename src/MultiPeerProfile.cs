/*
 * Drives the rival's card on the matchmaking screen. Until ShowProfile is called, the avatar
 * cycles through listChange every 0.1 seconds. ShowProfile fills the card from network data, stops
 * the cycling and loads the game scene 3 seconds later. A 20-second timer reveals a re-search
 * panel, whose button hides the panel and restarts the timer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Facebook.Unity;


public class MultiPeerProfile : Singleton<MultiPeerProfile> {
	public TextMesh nameLocal;
	public TextMesh cp;
	public TextMesh wlPercent;
	public SpriteRenderer avata;
	public Sprite[] listChange;
	public ImageChange changeIcon;
	private bool isShowDone=false;
	private int i=0;
	public TextMesh titleSearch;	
	public GameObject uiRefind;
	public EventClickButton refind;
	private float sec;
	void Start () {
		titleSearch.text="Waiting for an opponent...";
		refind.OnClickButton += HandReFindLissten;
		StartCoroutine(CheckConnectMulti());
	}
	void Update () {
		if(!isShowDone){
			sec+=Time.deltaTime;
			if(sec>=0.1f){
				sec=0;
				avata.sprite=listChange[i%listChange.Length];
				i++;
			}
		}
	}
	IEnumerator CheckConnectMulti(){
		yield return new WaitForSeconds(20);
		ShowUi();
	}
	public void Showtitle(string text){
		titleSearch.text=text;
	}
	public void ShowUi(){
		uiRefind.SetActive(true);
	}
	public void ShowName(string nameP){
		if(nameP.Length>9){
			nameLocal.text=nameP.Substring(0,9);
		}else{
			nameLocal.text=nameP;
		}	
	}
	public void ShowProfile(int CP,int win,int lose,int indexIcon){
		// The rival sends combatPower/100, so multiplying by 1000 gives the same scale as the
		// local card's × 10. For example, 2500 is sent as 25 and shown as 25000.
		cp.text=(CP*1000)+"";
		int winPercent;
		if(win+lose==0){
			winPercent=0;
		}
		else{
			// Integer division truncates, so 2 wins and 1 loss give 66%. No games at all gives 0%
			// rather than dividing by zero.
			winPercent = win*100/(win+lose);
		}
		wlPercent.text=winPercent+"%";
		isShowDone=true;
		titleSearch.text="";	
		changeIcon.ChangeImage(indexIcon);
		StartCoroutine(StartGame());
	}	
	IEnumerator StartGame(){
		yield return new WaitForSeconds(3);
		SceneManager.LoadScene("LoadingEndLessMulti");
	}
	private void HandReFindLissten(){
		uiRefind.SetActive(false);
		StartCoroutine(CheckConnectMulti());
		titleSearch.text="Waiting for an opponent...";
	}
	
	
}

/*
 * Mirrors the rival's state on the in-game HUD. Each frame, Update takes the wave, time and life
 * values that MultiPlayerController stores from network events and passes them to UpdateTime,
 * UpdateLife and UpdateWave. These redraw the text and life icons and hand loss or death to
 * GameManager. FadeLife starts a 6-second blink of the life icons, which Update drives until it
 * times out or the match is decided.
 */
using UnityEngine;

public class MultiPeerInfo : Singleton<MultiPeerInfo> {
	public GameObject life1;
	public GameObject life2;
	public GameObject life3;
	private int wave;
	private int timeInWave;
	public TextMesh txtWave;
	public TextMesh txtTime;
	public bool peerDie;
	private float sec;
	private bool startFade;
	private float timeFade;
	void Start () {	
	}
	public void UpdateLife(int life){
		// The checks add up: life 2 hides only the third icon, while life 0 hides all three and
		// marks the peer dead.
		if(life<3){
			life3.SetActive(false);
		}
		if(life<2){
			life2.SetActive(false);
		}
		if(life<1){
			life1.SetActive(false);
			peerDie=true;
			Singleton<GameManager>.Instance.CheckWinLose(wave, timeInWave);	
		}
	}
	public void UpdateTime(int time){	
		timeInWave=time;
		// Pads the time to three digits: 7 shows "007", 45 shows "045", 120 shows "120".
		if(time<10){
			txtTime.text="00"+time;
		}
		else if(time<100){
			txtTime.text="0"+time;
		}else{
			txtTime.text=""+time;
		}
	}
	public void FadeLife(){
		startFade=true;
		timeFade=6;
	}
	void Fade(float y){
		// Since y is timeFade × 2, (int)y changes every half second. An odd value gives x = +1, so
		// alpha drops 0.02 per frame; an even value gives x = -1, so alpha rises. The icons
		// therefore pulse.
		int x=(int)y;
		x=2*(x%2)-1;
		Color l1=life1.GetComponent<SpriteRenderer>().color;
		Color l2=life2.GetComponent<SpriteRenderer>().color;
		Color l3=life3.GetComponent<SpriteRenderer>().color;	
		l1.a-=(0.02f*x);
		life1.GetComponent<SpriteRenderer>().color=l1;	
		l2.a-=(0.02f*x);
		life2.GetComponent<SpriteRenderer>().color=l2;
		l3.a-=(0.02f*x);
		life3.GetComponent<SpriteRenderer>().color=l3;
	}
	public void UpdateWave(int wave){
		this.wave=wave;
		if(wave<10){
			txtWave.text="0"+wave;
		}
		else{
			txtWave.text=""+wave;
		}		
		// The local player loses once the rival is 10 or more waves ahead. For example, rival wave
		// 15 with local wave 5 triggers ShowLoseMulti.
		if(SingletonGame<LevelManager>.Instance.GetWave()<=(wave-10)){
			Singleton<GameManager>.Instance.ShowLoseMulti();
		}
	}
	// Update is called once per frame
	void Update () {
		UpdateTime(SingletonPhoton<MultiPlayerController>.Instance.timeInWave);
		UpdateLife(SingletonPhoton<MultiPlayerController>.Instance.life);
		UpdateWave(SingletonPhoton<MultiPlayerController>.Instance.wave);
		// The three network values above still refresh after the peer dies or the match ends; only
		// the blink stops.
		if(peerDie||GameManager.state==GameManager.State.WinMulti||GameManager.state==GameManager.State.LoseMulti){
			return;
		}
		if(startFade){
			timeFade-=Time.deltaTime;
			if(timeFade<=0){
				Color l1=life1.GetComponent<SpriteRenderer>().color;
				Color l2=life2.GetComponent<SpriteRenderer>().color;
				Color l3=life3.GetComponent<SpriteRenderer>().color;	
				l1.a=1;
				life1.GetComponent<SpriteRenderer>().color=l1;	
				l2.a=1;
				life2.GetComponent<SpriteRenderer>().color=l2;
				l3.a=1;
				life3.GetComponent<SpriteRenderer>().color=l3;
				startFade=false;	
			}
			Fade(timeFade*2);
		}
	}	
	public bool CheckLife(){
		return !peerDie;
	}
	public int getTimeInWave(){
		return timeInWave;
	}
	public int getWave(){
		return wave;
	}
}

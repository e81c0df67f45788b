/*
 * Fills the end-of-match panel with the bonus time, the local wave and twice ItemManager.goldMulti
 * (a 3000 stake shows 6000), then reveals the home button after 3 seconds; the gold text is
 * optional.
 */
using UnityEngine;
using System.Collections;

public class MultiDialogWinLose : MonoBehaviour {

	public TextMesh time;
	public TextMesh wave;
	public TextMesh gold;
	public GameObject home;
	void Start(){
		
		time.text=Singleton<TimeController>.Instance.timebonus+"";
		wave.text=SingletonGame<LevelManager>.Instance.GetWave()+"";
		if(gold!=null){
			gold.text=""+ItemManager.goldMulti*2;
		}
		StartCoroutine(ShowUI());
	}
	void Update(){
	}
	IEnumerator ShowUI(){
		yield return new WaitForSeconds(3.0f);
		home.SetActive(true);
	}
}

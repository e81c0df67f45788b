/*
 * Tweens the boss from its spawn point to startPoint, then patrols between startPoint.x plus and
 * minus coutMove forever. Move reaches x1 in 3 s, and after that Move2 and Move3 call each other
 * with 6 s legs.
 */
using UnityEngine;
using DG.Tweening;

public class BossMove : MonoBehaviour {
	public Transform startPoint;
	public float speed;
	public float coutMove;
	float x1, x2;
	// Use this for initialization
	void Start () {
		// speed is the DOMove duration in seconds, so 0 falls back to a 3-second entry.
		if (speed == 0)
		{
			speed = 3;
		}
		x1 = startPoint.position.x + coutMove;
		x2 = startPoint.position.x - coutMove;
		transform.DOMove (startPoint.position, speed).SetEase(Ease.OutQuint).OnComplete (()=>{
			Move ();
		});
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void Move()
	{
		transform.DOMoveX (x1, 3).SetEase(Ease.Linear).OnComplete (()=>{
			Move2();
		});
	}
	void Move2()
	{
		transform.DOMoveX (x2, 6).SetEase(Ease.Linear).OnComplete (()=>{
			Move3();
		});
	}
	void Move3()
	{
		transform.DOMoveX (x1, 6).SetEase(Ease.Linear).OnComplete (()=>{
			Move2();
		});
	}
}

using UnityEngine;

public class BossCampain : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Sets the win state whenever the boss object is destroyed, including on scene unload.
	/// </summary>
	public void OnDestroy()
	{
		GameManager.state = GameManager.State.Win;
	}
}

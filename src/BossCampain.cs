using UnityEngine;

public class BossCampain : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Sets the win state when the boss object is destroyed in play; a scene unload that takes the
	/// boss with it is no win.
	/// </summary>
	public void OnDestroy()
	{
		if (gameObject.scene.isLoaded)
			GameManager.state = GameManager.State.Win;
	}
}

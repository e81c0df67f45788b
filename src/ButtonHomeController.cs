/*
 * Home-screen button handlers: StartGame loads a scene named by a decoded string, LeaderBoard
 * hands off to GPSManager, and InviteFB builds an invite URI from a decoded prefix followed by the
 * Facebook app id.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonHomeController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void StartGame() {
        SceneManager.LoadScene(EncryptManager.decode("IAcCXQYkDBUOCQ=="));
    }

    public void Setting() {

    }
    public void LeaderBoard() {
        SingletonGame<GPSManager>.Instance.AuthenticateAndShowLeaderBoard();
    }

    public void InviteFB() {
        Facebook.Unity.FB.Mobile.AppInvite(new System.Uri(EncryptManager.decode("CxsZXhBSRkwNB0BDFkc=") + Facebook.Unity.FB.AppId), null, null);
    }
}

/*
 * Shows the local player's card on the matchmaking screen: the Play Games user name cut to 9
 * characters, combatPower × 10 and the win/lose percent. It then starts the avatar download and
 * clears ItemManager.isLoadingMulti.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using GooglePlayGames;

public class MultiLocalProfile : MonoBehaviour {
	public TextMesh nameLocal;
	public TextMesh cp;
	public TextMesh wlPercent;
	public SpriteRenderer avata;

	void Start () {
		string mName=GooglePlayGames.PlayGamesPlatform.Instance.localUser.userName;
		if(mName.Length>9){
			nameLocal.text=mName.Substring(0,9);
		}else{
			nameLocal.text=mName;
		}	
		cp.text=""+ItemManager.combatPower*10;
		wlPercent.text=Singleton<ItemManager>.Instance.GetWLPercent()+"%";
		StartCoroutine(LoadImage(PlayGamesPlatform.Instance.GetUserImageUrl()));
		ItemManager.isLoadingMulti=false;
	}
	IEnumerator LoadImage(string AvatarURL){
		Texture2D mImage;
		// An empty URL and a failed download both fall back to Texture2D.blackTexture, so a sprite
		// is still built when the image can't be fetched.
		if(!string.IsNullOrEmpty(AvatarURL))
		{
			WWW www=new WWW(AvatarURL);
			while(!www.isDone){
					yield return null;
			}
			if(www.error==null){
				mImage=www.texture; 
			}else{
				mImage=Texture2D.blackTexture;
				Debug.Log("Error downloading image: "+www.error);
			}
		}
		else{
			Debug.Log("No URL found.");
			mImage=Texture2D.blackTexture;
		}
		// The sprite takes up to 96x96 from the bottom-left of the texture, no more than it holds.
		avata.sprite=Sprite.Create(mImage,new Rect(0,0,Mathf.Min(96,mImage.width),Mathf.Min(96,mImage.height)),new Vector2(0.5f,0.5f));
	}
	void Update () {
	}
}

using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;

public class AppInvite : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Invite is offered only while the game still allows it; DeActive clears that after a
		// successful send.
		if(!Singleton<GameManager>.Instance.GetCanInvite()){
			this.gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
		
	public void Clickinvite(){
		// Disabled to block repeat taps while the invite is pending; cancel or error enables it
		// again.
		this.gameObject.GetComponentInChildren<Button> ().enabled = false;
		Invite ();
	}

	void DeActive(){
		// Awards the invite diamonds and hides the invite so the reward is given once.
		GameObject.Find ("Texts_gameOver").GetComponent<Texts_GameOver> ().SendMessage ("AddFBDiamonds");
		Singleton<GameManager>.Instance.SendMessage ("SetCanInvite", false);
		this.gameObject.SetActive (false);
	}
		
	private void Invite(){   
		FB.Mobile.AppInvite (
			new System.Uri("https://fb.me/APP_LINK_ID"), 
			new System.Uri("http://images.example/game/AppInvite.jpg"),
			InviteCallback
		);
	}

	private void InviteCallback(IResult result){
		if(result.Cancelled){
			//No response, the user never clicked send yet

			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("gameOver:appInvite:cancelled");
			this.gameObject.GetComponentInChildren<Button> ().enabled = true;

		}else if(!string.IsNullOrEmpty(result.Error)){
			//there was an error
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("gameOver:appInvite:error");
			this.gameObject.GetComponentInChildren<Button> ().enabled = true;

		}else if(!string.IsNullOrEmpty(result.RawResult)){
			//the uses send the invitation, with success
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("gameOver:appInvite:success");
			this.DeActive ();
		}
	}

}

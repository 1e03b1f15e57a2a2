using UnityEngine;

/// <summary>
/// Hides its GameObject when the ad-supported edition is active.
/// </summary>
public class RemoveIfADSMODE : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (GameSettingsHandler.ADSVERSION)
        {
            // Checked once in Start; later changes to ADSVERSION are not seen.
            this.gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

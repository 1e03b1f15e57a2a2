using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class TextLocalizedNewGameSecondChance : MonoBehaviour {
    public Text tx;
    public LocalizedString s;
    private void OnEnable()
    {
        // Resolved on every enable, with the arrow appended after the translated string.
        tx.text = (string)s + " >";
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

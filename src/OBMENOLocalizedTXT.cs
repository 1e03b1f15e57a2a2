/*
 * Writes a localized string, optionally upper-cased, into whichever of Text, TextMesh or
 * TextMeshPro is found first on the object, each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

using I2.Loc;
using TMPro;


public class OBMENOLocalizedTXT : MonoBehaviour {

	public LocalizedString localized;

	public bool allCaps;


	void OnEnable()
    {



       
         if(GetComponent<Text>()){

		    Text tx=GetComponent<Text>();
            // Converting the LocalizedString yields its text; language changes show up only after
            // the object is enabled again.
            string txt = localized;
		    if(allCaps){
                 txt = txt.ToUpper();
            }
		 
			tx.text = txt;


             
        }else if(GetComponent<TextMesh>()){

			TextMesh tx=GetComponent<TextMesh>();
            string txt = localized;
		    if(allCaps){
                 txt = txt.ToUpper();
            }
			tx.text = txt;


        }else if(GetComponent<TextMeshPro>()){

			TextMeshPro tx=GetComponent<TextMeshPro>();
            string txt = localized;
		    if(allCaps){
                 txt = txt.ToUpper();
            }
			tx.text = txt;


        }

    }


	
	
	
}

/*
 * Drives one background-color button by its index: each physics step it shows it as selected,
 * unlocked or locked from CanvasUI's current index and unlocked-index string, then sets the hand
 * and tint to match. A click buys a locked color with diamonds or selects an unlocked one, saving
 * both to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonColor : MonoBehaviour
{
    public Color colorBG;
    public Color colorLocked;
    public GameObject locked;
    public GameObject selected;
    public Image im;
    public GameObject hand;
    public int index;

    private void OnEnable()
    {
        // The unlocked tint is fetched once per enable, so it is not refreshed while the button
        // stays enabled.
        colorBG = CanvasUI.instance.GetColorBG(index);
        CheckStatus();
    }

    /// <summary>
    /// Polling lets every button follow a selection made by another button.
    /// </summary>
    private void FixedUpdate()
    {
        CheckStatus();
    }

    void CheckStatus()
    {
        if (index.Equals(CanvasUI.instance.currentBGIndex))
        {
            locked.SetActive(false);
            selected.SetActive(true);
        }
        else
        {
            selected.SetActive(false);

            // Unlocked indices are stored as concatenated digits, so this is a substring test:
            // with "03", index 3 counts as unlocked.
            if (CanvasUI.instance.statusBG.Contains(index.ToString()))
                locked.SetActive(false);
            else
                locked.SetActive(true);
        }

        // Read after the branches above, so the hand and tint follow the state just set.
        if (locked.activeSelf)
        {
            hand.SetActive(false);
            im.color = colorLocked;
        }
        else
        {
            hand.SetActive(true);
            im.color = colorBG;
        }
    }

    public void Clicked()
    {
        // Clicks are ignored while the store dialog or the first message object is shown.
        if (StoreHandler.instance.dialog.activeSelf || CanvasMessagesBGColors.instance.objects[0].activeSelf)
            return;
        
        if (locked.activeSelf)
        {
            if (CanvasUI.instance.TotalDiamonds >= CanvasUI.instance.PriceBG)
            {
                RemoveDiamonds();
                FirebaseInit.instance.Event_Skins();
                selected.SetActive(true);
                locked.SetActive(false);

                // Only a newly added index is appended, saved and made current.
                if (!CanvasUI.instance.statusBG.Contains(index.ToString()))
                {
                    CanvasUI.instance.statusBG += index.ToString();
                    PlayerPrefs.SetString("_bgStatus", CanvasUI.instance.statusBG);

                    CanvasUI.instance.currentBGIndex = index;
                    PlayerPrefs.SetInt("_bgColorIDX", CanvasUI.instance.currentBGIndex);
                }
            }
            else
            {
                // Shown when diamonds are short of the price.
                CanvasMessagesBGColors.instance.ShowMessage(false);
            }
        }
        else
        {
            selected.SetActive(true);               
            
            if (!CanvasUI.instance.currentBGIndex.Equals(index))
            {
                CanvasUI.instance.currentBGIndex = index;
                PlayerPrefs.SetInt("_bgColorIDX", CanvasUI.instance.currentBGIndex);
            }
        }
    }

    void RemoveDiamonds()
    {
        CanvasUI.instance.AddDiamonds("HAF!666&", -CanvasUI.instance.PriceBG); // remover diamonds
    }

    private void Active()
    {
        selected.SetActive(true);

        if (!im.color.Equals(colorBG))
            im.color = colorBG;
    }
}

/*
 * Controls the store dialog: it opens and closes it, keeps the diamond counter in sync, hides the
 * no-ads offer once owned, and passes button clicks to the ad and purchase managers. In the Game
 * scene the store opens only from the WAIT_TOUCH or MESSAGE_SHOWN states. It puts the game into
 * STORE_ON until HideStore sets WAIT_TOUCH again. Prices are static strings on OBMENO_Purchaser,
 * looked up by diamond count.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using CompleteProject;

public class StoreHandler : MonoBehaviour {
    public static StoreHandler instance;

    public GameObject dialog;
    public Text totalDiamondsTXT;
    public GameObject noAdsITEM;
    public GameObject panel,tryLater;
    public Button BTrestore;
    public GameObject GOrestore, ICrestore;

    /// <summary>
    /// Sets the static instance on every Awake without a duplicate check, so the store that woke
    /// most recently is the one reached through it.
    /// </summary>
    void Awake() {
		instance = this;
        tryLater.SetActive(false);
    }
    // Use this for initialization
    void Start () {
	}

    /// <summary>
    /// Completing any running tween puts the counter at its final scale before the store shows. The
    /// restore controls start disabled and hidden each time.
    /// </summary>
    void OnEnable() {
        totalDiamondsTXT.gameObject.transform.DOKill(true);
        BTrestore.enabled = false;
        GOrestore.SetActive(false);
        ICrestore.SetActive(false);
    }

    void FixedUpdate()
    {
        if (!OBMENOAdsManager.instance.Equals(null))
        {
            if (OBMENOAdsManager.instance.IsNoAds())
            {
                if (noAdsITEM.activeSelf) { noAdsITEM.SetActive(false); }
            }
        }//if no ads disabled            

        // Compares text, not numbers, so any change in CanvasUI's total relabels the counter and
        // plays a pulse. The pulse scales to 1.3 over 0.2 s with four yoyo loops, which makes two
        // grow-and-shrink cycles over 0.8 s. The label must hold an integer, or int.Parse throws.
        if (totalDiamondsTXT.text != CanvasUI.instance.TotalDiamonds.ToString())
        {
            int current = int.Parse(totalDiamondsTXT.text);
            totalDiamondsTXT.text = CanvasUI.instance.TotalDiamonds.ToString();
            totalDiamondsTXT.gameObject.transform.DOKill(true);
            totalDiamondsTXT.gameObject.transform.DOScale(1.3f, 0.2f).SetLoops(4, LoopType.Yoyo);
        }        
    }//FixedUpdate
	
    public void ShowStore()
    {
        if (SceneManager.GetActiveScene().name == "Game")
        {
            if (GameController.instance != null)
            {
                if (!dialog.activeSelf)
                {
                    if (GameController.instance.status.Equals(GameController.GAMESTATUS.WAIT_TOUCH) || GameController.instance.status.Equals(GameController.GAMESTATUS.MESSAGE_SHOWN))
                    {
                        GameController.instance.status = GameController.GAMESTATUS.STORE_ON;
                        dialog.SetActive(true);
                        panel.SetActive(true);
                    }
                }
            }
        }
        else
        {
            dialog.SetActive(true);
            panel.SetActive(true);
        }
    }//showStore()

    public void HideStore()
    {
        dialog.SetActive(false);
        panel.SetActive(false);
        if (SceneManager.GetActiveScene().name == "Game" && GameController.instance != null)
        {
            GameController.instance.status = GameController.GAMESTATUS.WAIT_TOUCH;
        }
    }

    public void Click_RWVideo()
    {
        tryLater.SetActive(false);
        // The tryLater message is cleared first and shown again only if no rewarded video is ready
        // for the store_diamonds placement.
        if (OBMENOAdsManager.instance.isAvailableRW("store_diamonds"))
        {
            OBMENOAdsManager.instance.Show_RW("store_diamonds");            
        }
        else
        {
            tryLater.SetActive(true);
        }
    }//Click_RWVideo()    

    public void Click_BUY_DIAMONDS(string _diamonds)
    {
        // The button's string argument must be an integer, otherwise int.Parse throws a
        // FormatException before any purchase starts.
        int diamonds = int.Parse(_diamonds);
        OBMENO_Purchaser.instance.BuyConsumable(diamonds);
    }

    public void Click_RESTORE_PURCHASE()
    {
        OBMENO_Purchaser.instance.RestorePurchases();
    }

    public void Click_NOADS()
    {
        OBMENO_Purchaser.instance.BuyNonConsumable();
    }

    public string GetPrice(int diamonds)
    {
        string price = OBMENO_Purchaser.price1500d;
        // Known keys are 5000, 10000, 30000, and -1 for no-ads. Any other value, 1500 included,
        // yields the 1500-diamond price; for example, GetPrice(2000) returns price1500d.
        switch (diamonds)
        {
            case 5000:
                price = OBMENO_Purchaser.price5000d;
                break;
            case 10000:
                price = OBMENO_Purchaser.price10000d;
                break;
            case 30000:
                price = OBMENO_Purchaser.price30000d;
                break;
            case -1:
                price = OBMENO_Purchaser.priceNOADS;
                break;
            default:
                price = OBMENO_Purchaser.price1500d;
                break;

        }//switch
        return price;
    }//GetPrice
}//Class

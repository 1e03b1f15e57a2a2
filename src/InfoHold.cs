using UnityEngine;

public class InfoHold : MonoBehaviour {

    public GameObject SendEventPanelText;
    public GameObject ValuePanelName;
    public GameObject ValuePanelValue;
    public GameObject TransactionProduct;
    public GameObject TransactionCurrency;
    public GameObject TransactionPrice;
    public GameObject TransactionQuantity;

    // Eg: Start your app
    void Start() {

        /* TENJIN CODE FIRST METHOD*/
        Debug.Log("Application Started");
        // Every method calls getInstance with the same key string, so all events share that
        // instance.
        Tenjin instance = Tenjin.getInstance("YOURAPIKEY");
        instance.Connect();
    }
    /*************************SendEvent************************************************************/
    public void SendEvent() {

        /* Eg: Player Movements in game */
        /* TENJIN CODE */
        /*    
         * Note this is information we got from our custom UI 
         */

        string eventValue = SendEventPanelText.GetComponent<UnityEngine.UI.InputField>().text;

        Tenjin instance = Tenjin.getInstance("YOURAPIKEY");
        // Sends the field text as the event name even when it is empty.
        instance.SendEvent(eventValue);

        ClearAll();
    }

    public void SendEventWithValue() {

        /* Eg: Player Movements in game */
        /* TENJIN CODE */
        /*    
         * Note this is information we got from our custom UI 
         */

        string eventValueName = ValuePanelName.GetComponent<UnityEngine.UI.InputField>().text;
        // The value is passed as the raw field string, with no number check.
        string eventValueValue = ValuePanelValue.GetComponent<UnityEngine.UI.InputField>().text;

        Tenjin instance = Tenjin.getInstance("YOURAPIKEY");
        instance.SendEvent(eventValueName, eventValueValue);

        ClearAll();
    }

    /*********************Transaction***************************************************************/
    public void Transaction() {

        string productName = TransactionProduct.GetComponent<UnityEngine.UI.InputField>().text;
        string currency = TransactionCurrency.GetComponent<UnityEngine.UI.InputField>().text;
        // int.Parse and double.Parse throw on empty or non-numeric text. No event is sent and the
        // fields are not cleared.
        int quantity = int.Parse(TransactionQuantity.GetComponent<UnityEngine.UI.InputField>().text);
        // Parsing uses the device culture, so whether "." or "," is the decimal mark depends on
        // the device.
        double price = double.Parse(TransactionPrice.GetComponent<UnityEngine.UI.InputField>().text);
        /* Events involving making purchases */
        /* TENJIN CODE */
        Tenjin instance = Tenjin.getInstance("YOURAPIKEY");
        // Each press sends three transactions: one without receipt data, one with the iOS
        // transaction ID and receipt, and one with the Android receipt and signature.
        instance.Transaction(productName, currency, quantity, price, null, null, null);
        /* Including addional iOS purchase information  */
        /* TENJIN CODE 
  		 * Note: 
  		 * productName , currency , quantity and price is information we got from custom UI 
  		 */
        string trasactionID = "mytransactionID";
        string base64ReceiptData = "mybase64receipt";
        instance.Transaction(productName, currency, quantity, price, trasactionID, base64ReceiptData, null);
        /* Including additional Android purchase iInformation */
        /* TENJIN CODE 
  		 * Note: 
  		 * productName , currency , quantity and price is information we got from custom UI 
  		 */
        string signature = "myAndroidSignature";
        string receipt = "myandroidreceipt";
        instance.Transaction(productName, currency, quantity, price, null, receipt, signature);

        ClearAll();
    }

    /*
	 * UTILITIES
	 */

    void ClearAll() {
        // Empties all seven input fields, not only the ones the calling method read.
        SendEventPanelText.GetComponent<UnityEngine.UI.InputField>().text = string.Empty;
        ValuePanelName.GetComponent<UnityEngine.UI.InputField>().text = string.Empty;
        ValuePanelValue.GetComponent<UnityEngine.UI.InputField>().text = string.Empty;
        TransactionProduct.GetComponent<UnityEngine.UI.InputField>().text = string.Empty;
        TransactionCurrency.GetComponent<UnityEngine.UI.InputField>().text = string.Empty;
        TransactionPrice.GetComponent<UnityEngine.UI.InputField>().text = string.Empty;
        TransactionQuantity.GetComponent<UnityEngine.UI.InputField>().text = string.Empty;
    }
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;



	public class IAPManager2 : Singleton<IAPManager2>, IStoreListener
    {

        private IStoreController m_Controller;

        private IAppleExtensions m_AppleExtensions;
        public bool isInitialize;

        
        private List<string> _items_name= new List<string>{"com.weldarex.tunich.1500d","com.weldarex.tunich.3000d","com.weldarex.tunich.5000d","com.weldarex.tunich.noads"};
        private List<string> _items_prices= new List<string>();
        public List<string> Items_prices{get{return _items_prices;}}

        bool storedPrices;

        CrossPlatformValidator validator;


        //--------------------- BASIC IAP --------------------

         public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            m_Controller = controller;
            //Apple.
            m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
            m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

            Debug.Log("Available items:");

            foreach(var item in controller.products.all){


                if (item.availableToPurchase){

                    Debug.Log(string.Join(" - ",
                            new[]
                            {
                            item.metadata.localizedTitle,
                            item.metadata.localizedDescription,
                            item.metadata.isoCurrencyCode,
                            item.metadata.localizedPrice.ToString(),
                            item.metadata.localizedPriceString,
                            item.transactionID,
                            item.receipt
                            }));

                }
                
            }





            for(int i=0; i<m_Controller.products.all.Length; i++){
                Product product = m_Controller.products.all[i];
                string priceP= product.metadata.localizedPriceString;
                _items_prices.Add(priceP);


            }

            isInitialize=true;


        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {

            Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
            Debug.Log("Receipt: " + e.purchasedProduct.receipt);
            


            if (
                Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer ||
                Application.platform == RuntimePlatform.Android ) {

                try{
                    
                    var result = validator.Validate(e.purchasedProduct.receipt);
                    Debug.Log("Receipt is valid. Contents:");
                    foreach(IPurchaseReceipt productReceipt in result) {
                        Debug.Log(productReceipt.productID);
                        Debug.Log(productReceipt.purchaseDate);
                        Debug.Log(productReceipt.transactionID);

                        GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
                        if (null != google) {
                            Debug.Log(google.purchaseState);
                            Debug.Log(google.purchaseToken);
                        }

                        AppleInAppPurchaseReceipt apple = productReceipt as AppleInAppPurchaseReceipt;
                        if (null != apple) {
                            Debug.Log(apple.originalTransactionIdentifier);
                            Debug.Log(apple.subscriptionExpirationDate);
                            Debug.Log(apple.cancellationDate);
                            Debug.Log(apple.quantity);
                        }


                    }
                }catch (IAPSecurityException) {
                    Debug.Log("Invalid receipt, not unlocking content");
                    return PurchaseProcessingResult.Complete;
                }
           


         }

         Purchase(e);
         return PurchaseProcessingResult.Complete;
         
        }
        void Purchase(PurchaseEventArgs e){

            int index =0;
            //ON EVENT
            if(e.purchasedProduct.definition.id ==_items_name[3]){

            
                index=3;
                if(Singleton<SceneLoader>.Instance.GetSceneLoaded()=="scene_gameOver"){
                    Singleton<AdsManager>.Instance.SendMessage("SetToHide");
                }else{
                    GameObject.Find("dialog1").gameObject.SendMessage("HideAdsForever");
                }
                  
            }else{

                

                if(e.purchasedProduct.definition.id ==_items_name[1]){
                    index =1;
                }else if(e.purchasedProduct.definition.id ==_items_name[2]){
                    index =2;
                }else{
                    index = 0;
                }
                
                 GameObject.Find("dialog1").gameObject.SendMessage("AddDiamondsAfterPurchase", index.ToString());
                    
            }


            int iPrice =0;

             decimal p = e.purchasedProduct.metadata.localizedPrice*100;
            iPrice = (int)p;
            string sceneBought=Singleton<SceneLoader>.Instance.GetSceneLoaded();
            //http://answers.unity3d.com/questions/501143/iosandroid-in-app-sale-calculation.html
            GameAnalyticsSDK.GameAnalytics.NewBusinessEventGooglePlay(e.purchasedProduct.metadata.isoCurrencyCode, iPrice, e.purchasedProduct.definition.type.ToString(), _items_name[index], sceneBought, e.purchasedProduct.receipt, null);
           
        }






        public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
        {



            //ERROR ON PURCHASE
             Debug.Log("Purchase failed: " + item.definition.id);
             Debug.Log(r);

            
        }




         public void OnInitializeFailed(InitializationFailureReason error)
        {

            Debug.Log("Billing failed to initialize!");
             switch(error)
	        {
	          case InitializationFailureReason.AppNotKnown:
	             Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
	            break;
	          case InitializationFailureReason.PurchasingUnavailable:
	            // Ask the user if billing is disabled in device settings.
	            Debug.Log("Billing disabled!");
	            break;
	          case InitializationFailureReason.NoProductsAvailable:
	            // Developer configuration error; check product metadata.
	            Debug.Log("No products available for purchase!");
	            break;
	        }
        }





        public void Start()
        {
          Debug.Log("IAPMANAGER START");
            storedPrices=false;
            
            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Add a product to sell / restore by way of its identifier, associating the general identifier
            // with its store-specific identifiers.
            builder.AddProduct(_items_name[0],ProductType.Consumable);
            builder.AddProduct(_items_name[1],ProductType.Consumable);
            builder.AddProduct(_items_name[2],ProductType.Consumable);
            builder.AddProduct(_items_name[3],ProductType.NonConsumable);



            #if UNITY_ANDROID || UNITY_IOS || UNITY_STANDALONE_OSX
            
            //PARA GOOGLE EL GRAPH ID DEL DESARROLLADOR, PARA APPLE EL C√ìDIGO BUNDLE DE LA APP
            validator =new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.bundleIdentifier);
            #endif

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
            
        
        }






         void OnTransactionsRestored(bool success) {
            Debug.Log("Transactions restored.");
        }






        void OnDeferred(Product item) {
            Debug.Log("Purchase deferred: " + item.definition.id);
        }


        //RESTORE ALL PURCHASES.ONLY NON-CONSUMABLE
        public void ClickRestore(){

            m_AppleExtensions.RestoreTransactions(OnTransactionsRestored);
           
        }
        public void ClickBuy(int index){

            m_Controller.InitiatePurchase(m_Controller.products.all[index]);
           
        }


        public void Initialize()
        {
        }




        void Update()
        {
        }


    }

/*
 * Sets up Unity IAP with three non-consumable products and turns completed purchases into unlock
 * flags on the game's shared managers. Start begins initialization. Unity IAP then calls back
 * OnInitialized, which keeps the controller and extension provider in static fields and copies
 * localized prices into AppManager. buyProduct and RestorePurchases do nothing until those statics
 * are filled. Each purchase or restore arrives in ProcessPurchase, which sets AppManager flags,
 * saves them through PPManager, turns ads off through AdsManager, and updates the purchase menu if
 * it is open.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
namespace CompleteProject
{
    public class PurchaseM : MonoBehaviour, IStoreListener
    {
		public UILabel uilConfirm;
		/// <summary>
		/// Static, so one initialization is shared by every PurchaseM instance; only OnInitialized
		/// assigns it.
		/// </summary>
		private static IStoreController m_StoreController;
		private static IExtensionProvider m_StoreExtensionProvider;
		/// <summary>
		/// These names are passed to AddProduct and matched in ProcessPurchase. The itemID fields
		/// below hold the same text and are used as the per-store ids, so App Store and Google Play
		/// share one id per product.
		/// </summary>
		private static string noconsumable_item_1 = "jyubaku_skipbutton_noad";
		private static string noconsumable_item_2 = "jyubaku_activeskipbutton";
		private static string noconsumable_item_3 = "jyubaku_noad";
		private static string noconsumable_itemID_01 = "jyubaku_skipbutton_noad";
		private static string noconsumable_itemID_02 = "jyubaku_activeskipbutton";
		private static string noconsumable_itemID_03 = "jyubaku_noad";
        private void Start()
        {
            // A PurchaseM created later finds the static controller already set and skips
            // initialization.
            if(m_StoreController == null)
                InitializePurchasing();
        }
		public void InitializePurchasing() 
		{
			// Returns early once OnInitialized has stored both statics.
			if (IsInitialized())
			{ 
				return;
			}
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance(), new IPurchasingModule[0]);
			builder.Configure <IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
			builder.AddProduct(noconsumable_item_1, ProductType.NonConsumable, new IDs {{noconsumable_itemID_01, AppleAppStore.Name},{noconsumable_itemID_01, GooglePlay.Name}});
			builder.AddProduct(noconsumable_item_2, ProductType.NonConsumable, new IDs {{noconsumable_itemID_02, AppleAppStore.Name},{noconsumable_itemID_02, GooglePlay.Name}});
			builder.AddProduct(noconsumable_item_3, ProductType.NonConsumable, new IDs {{noconsumable_itemID_03, AppleAppStore.Name},{noconsumable_itemID_03, GooglePlay.Name}});
			// The result comes back later, through OnInitialized or OnInitializeFailed, with this
			// object as the listener.
			UnityPurchasing.Initialize(this, builder);
		}
		private bool IsInitialized()
		{
			// OnInitialized sets both fields together, so both being non-null means the store is
			// ready.
			return m_StoreController != null && m_StoreExtensionProvider != null;
		}
		public void BuyConsumable()
		{
		}
		public void BuyNonConsumable()
		{
		}
		public void BuySubscription()
		{
		}
		/// <summary>
		/// Only the first array element is used as the product id. An empty array throws
		/// IndexOutOfRangeException here, before the try block in BuyProductID.
		/// </summary>
		public void buyProduct(string[] sArry) 
		{
			BuyProductID(sArry[0]);
		}
				
		void BuyProductID(string productId)
		{
			try
			{
				if (IsInitialized())
				{ 
					// The lookup uses the name given to AddProduct, for example "jyubaku_noad".
					Product product = m_StoreController.products.WithID(productId);
					if (product != null && product.availableToPurchase)
					{ 
						// This only starts the store flow. The outcome arrives later in
						// ProcessPurchase or OnPurchaseFailed.
						m_StoreController.InitiatePurchase(product);
					}
					else
					{ 
					}
				}
				else
				{ 
				}
			}
			catch (Exception)
			{	
			}
		}
		public void RestorePurchases()
		{
			if (!IsInitialized())
			{
				return;
			}
			// Restore is requested only on iPhone and macOS players. Restored non-consumables are
			// delivered again through ProcessPurchase, which reapplies their unlocks.
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
			{
				IAppleExtensions apple = m_StoreExtensionProvider.GetExtension <IAppleExtensions>();
				apple.RestoreTransactions(delegate(bool result){
				}
				);
			}
			else
			{
			}
		}
		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{ 
			m_StoreController = controller;
			m_StoreExtensionProvider = extensions;
			// Prices are read by position in products.all, so AppManager's item 1 to 3 prices
			// follow the order of that collection. With fewer than three products this indexing
			// throws.
			AppManager.instance.strItem1Price = controller.products.all[0].metadata.localizedPriceString;
			AppManager.instance.strItem2Price = controller.products.all[1].metadata.localizedPriceString;
			AppManager.instance.strItem3Price = controller.products.all[2].metadata.localizedPriceString;
			
		}	
		public void OnInitializeFailed(InitializationFailureReason error) 
		{
		}
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
		{
			// The ids are compared ordinally and are all distinct, so at most one of the three
			// branches runs for a purchase. This bundle item unlocks both the skip button and ad
			// removal, so it sets both flags and writes all three keys.
			if (string.Equals(args.purchasedProduct.definition.id, noconsumable_item_1, StringComparison.Ordinal))
			{
				// skip -> 구입, NoAD -> 구입.
				AppManager.instance.bkakinSkipBtn = true;
				AppManager.instance.bkakinNoAd = true;
				
				//구입한것들 Pp에 할당.
				PPManager.instance.setPPPurchase("allactive");
				PPManager.instance.setPPPurchase("skipactive");
				PPManager.instance.setPPPurchase("noadactive");
				
				//광고 True -> False.
				AdsManager.instance.ctrlShowBanner(2, false);
				// This branch and the no-ad item make the same three calls: banners 2 and 1 are
				// hidden and ad viewing is switched off.
				AdsManager.instance.ctrlShowBanner(1, false);
				AdsManager.instance.Set_AdsView(false);
			}
			if (string.Equals(args.purchasedProduct.definition.id, noconsumable_item_2, StringComparison.Ordinal))
			{
				// skip -> 구입.
				AppManager.instance.bkakinSkipBtn = true;
				
				//구입한것들 Pp에 할당.
				PPManager.instance.setPPPurchase("skipactive");
				
			}
			if (string.Equals(args.purchasedProduct.definition.id, noconsumable_item_3, StringComparison.Ordinal))
			{
				//NoAD -> 구입.
				AppManager.instance.bkakinNoAd = true;
				
				//구입한것들 Pp에 할당.
				PPManager.instance.setPPPurchase("noadactive");
				
				//광고 True -> False.
				AdsManager.instance.ctrlShowBanner(2, false);
				AdsManager.instance.ctrlShowBanner(1, false);
				AdsManager.instance.Set_AdsView(false);		
			}

			// The menu is updated only when a clone of it exists in the scene; otherwise the
			// purchase is just completed.
			GameObject gameObj = GameObject.Find("kakinMenu(Clone)");
			
			if(gameObj == null) 
			{
				return PurchaseProcessingResult.Complete;
			}
			
			// This reads the saved keys, not the product just bought, so the menu reflects
			// everything owned so far. A key counts only when it reads "1".
			if(PPManager.instance.getPPPurchase("skipactive") == "1") 
			{
				GameObject.Find("kakinMenu(Clone)").transform.FindChild("kakinbuttonkabuse2").gameObject.SetActive(true);
			}
			if(PPManager.instance.getPPPurchase("noadactive") == "1") 
			{
				GameObject.Find("kakinMenu(Clone)").transform.FindChild("kakinbuttonkabuse3").gameObject.SetActive(true);
			}
			// Owning both skip and no-ad by any route also activates kakinbuttonkabuse1. For
			// example, buying item 2 after item 3 turns on all three children.
			if(PPManager.instance.getPPPurchase("skipactive") == "1" && PPManager.instance.getPPPurchase("noadactive") == "1") 
			{
				GameObject.Find("kakinMenu(Clone)").transform.FindChild("kakinbuttonkabuse1").gameObject.SetActive(true);
			}

			// Complete tells Unity IAP the purchase has been handled, so it is not held as
			// pending.
			return PurchaseProcessingResult.Complete;
		}
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) 
		{
		}
    }
}

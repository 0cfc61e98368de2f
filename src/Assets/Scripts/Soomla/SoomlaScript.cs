/*
 * Persistent singleton MonoBehaviour that wraps the Soomla Store. It subscribes to store events in
 * Awake, builds and registers the store assets in Init, exposes buy, give and take calls for gems
 * and items, and reports purchase outcomes through PurchaseFinishedEvent. Init is what passes the
 * assets to SoomlaStore.Initialize, so it must run before any buy or balance call. Failed market
 * refreshes are retried a few times, MarketUpdated records whether the last refresh succeeded, and
 * restored transactions re-apply the no-ads state.
 */
using System;
using System.Collections.Generic;

using Assets.Scripts.Soomla;

using Welnora.Rush.Managers;
using Welnora.Rush.Utils;

using Soomla.Store;

using UnityEngine;

using Soomla;

using NativeDialogs = Welnora.Rush.Utils.NativeDialogs;

namespace Assets.Scripts.Soomla
{
	public class SoomlaScript : MonoBehaviour
	{
		/// <summary>
		/// Counts consecutive market refresh retries; a successful refresh resets it to 0.
		/// </summary>
		private int MarketItemsRefreshingTrysCount;

		/// <summary>
		/// Starts with an empty handler so Invoke never hits a null delegate. The item argument is
		/// null when the event is raised from a store error.
		/// </summary>
		public event Action<PurchasableVirtualItem, bool> PurchaseFinishedEvent = (a, b) => { };

		public static SoomlaScript Instance { get; set; }

		public bool MarketUpdated;

		private bool IsInitialized;

		private string NoAdsId;

		#region MonoBehaviour implementation

		/// <summary>
		/// Awake method is called before Start.
		/// </summary>
		private void Awake()
		{
			// The first instance becomes the singleton and survives scene loads. Any later copy
			// destroys its own game object, so the handlers below are bound by one instance only.
			if (Instance == null)
			{
				Instance = this;
				DontDestroyOnLoad(gameObject);

				// Removing each handler before adding it keeps at most one subscription per
				// handler on the static StoreEvents.
				StoreEvents.OnSoomlaStoreInitialized -= OnSoomlaStoreInitialized;

				StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;

				StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;

				StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;

				StoreEvents.OnUnexpectedStoreError -= OnUnexpectedErrorInStore;

				StoreEvents.OnUnexpectedStoreError += OnUnexpectedErrorInStore;

				StoreEvents.OnItemPurchased -= OnItemPurchasedHandler;

				StoreEvents.OnItemPurchased += OnItemPurchasedHandler;

				StoreEvents.OnMarketPurchaseCancelled -= OnMarketPurchaseCancelledHandler;

				StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelledHandler;

				StoreEvents.OnMarketItemsRefreshFinished -= OnMarketItemsRefreshFinishedHandler;

				StoreEvents.OnMarketItemsRefreshFinished += OnMarketItemsRefreshFinishedHandler;

				StoreEvents.OnMarketItemsRefreshFailed-= OnMarketItemsRefreshFailedHandler;

				StoreEvents.OnMarketItemsRefreshFailed += OnMarketItemsRefreshFailedHandler;

				StoreEvents.OnRestoreTransactionsFinished -= RestoreTransactionsFinished;

				StoreEvents.OnRestoreTransactionsFinished += RestoreTransactionsFinished;
			}
			else
			{
				Destroy(gameObject);
			}
		}

		private void DoNothing(string str)
		{

		}

		private void RestoreTransactionsFinished(bool isRestored)
		{
			if (isRestored)
			{
				// A successful restore re-applies no-ads when the restored inventory holds at
				// least one no-ads item. A failed restore shows nothing.
				if (StoreInventory.GetItemBalance(SoomlaAssets.NO_ADS_ITEM_ID) > 0)
				{
					AdsManager.Instance.OnNoAdsPurchased();
				}

				var title = LanguageTexts.Common.CommonItemsAreRestored;
				var message = string.Empty;
				
				var positive = LanguageTexts.Common.CommonItemsRestoreClose;

				// Shows one close button over an empty message body; DoNothing ignores which
				// button was chosen.
				NativeDialogs.Instance.ShowMessageBox(message, title, new[] { positive }, true, this.DoNothing);
			}
		}

		private void StringDoNothing(string str)
		{

		}

		public void OnMarketItemsRefreshFailedHandler(string failMessage)
		{
			// Retries while the count is 0, 1 or 2. After a first failure, at most three more
			// attempts follow, and retrying stops until a success resets the count.
			if (MarketItemsRefreshingTrysCount <= 2)
			{
				MarketItemsRefreshingTrysCount++;
				SoomlaStore.RefreshMarketItemsDetails();
			}

			// Set to false on every failure, including those that trigger a retry.
			MarketUpdated = false;
		}

		public void OnMarketItemsRefreshFinishedHandler(List<MarketItem> marketItemList)
		{
			MarketItemsRefreshingTrysCount = 0;

			MarketUpdated = true;
		}

		private void Start()
		{

		}

		public void Init()
		{
			// The guard initializes the store at most once per instance; later calls do nothing.
			if (!IsInitialized)
			{
				// Assets start empty, so the goods and packs are added here before Initialize
				// registers them.
				var assets = new SoomlaAssets();

				assets.AddGoods(CreatePremiumItemVirtualGoods());

				assets.AddPacks(CreatePacks());

				SoomlaStore.Initialize(assets);

				IsInitialized = true;
			}
		}

		private void RefreshMarket()
		{
			if (!IsInitialized)
			{
				return;
			}

			// Rebuilds the assets with the goods only, without gem packs, installs them and then
			// reloads the inventory.
			var assets = new SoomlaAssets();

			assets.AddGoods(CreatePremiumItemVirtualGoods());

			StoreInfo.SetStoreAssets(assets);
			SoomlaStore.RefreshInventory();
		}

		public List<VirtualCurrencyPack> CreatePacks()
		{
			// Gem packs
			var gemsSmallPack = new VirtualCurrencyPack(
				"Gems Small Pack", "Gems Small Pack", "gems_pack_small", GameSettings.GemPack1Ammount, "currency_gems", new PurchaseWithMarket(GameSettings.GemPack1Iap, 0.99));

			var gemsMediumPack = new VirtualCurrencyPack(
				"Gems Medium Pack", "Gems Medium Pack", "gems_pack_medium", GameSettings.GemPack2Ammount, "currency_gems", new PurchaseWithMarket(GameSettings.GemPack2Iap, 1.99));

			var gemsLargePack = new VirtualCurrencyPack(
				"Gems Large Pack", "Gems Large Pack", "gems_pack_large", GameSettings.GemPack3Ammount, "currency_gems", new PurchaseWithMarket(GameSettings.GemPack3Iap, 4.99));

			var packs = new List<VirtualCurrencyPack> { gemsSmallPack, gemsMediumPack, gemsLargePack };

			return packs;
		}

		public List<VirtualGood> CreatePremiumItemVirtualGoods()
		{
			var goods = new List<VirtualGood>
							{
								new LifetimeVG(
									"No Ads",
									"No More Ads!",
									SoomlaAssets.NO_ADS_ITEM_ID,
									new PurchaseWithMarket(GameSettings.NoAdsProductId, 0.99))
							};

			return goods;
		}

		public void OnUnexpectedErrorInStore(int errorCode)
		{
			// Reports the purchase as failed with a null item, so subscribers must accept a null
			// item.
			PurchaseFinishedEvent.Invoke(null, false);
			SoomlaUtils.LogDebug(
				"ExampleEventHandler",
				"error with code: " + errorCode);
		}

		public void OnSoomlaStoreInitialized()
		{
			// Logs the balance of the first registered currency only. A missing item is logged as
			// an error instead of being thrown.
			if (StoreInfo.Currencies.Count > 0)
			{
				try
				{
					SoomlaUtils.LogDebug(
						"SoomlaScript.OnSoomlaStoreInitialized",
						"Currency balance:" + StoreInventory.GetItemBalance(StoreInfo.Currencies[0].ItemId));
				}
				catch (VirtualItemNotFoundException e)
				{
					SoomlaUtils.LogError("SoomlaScript.OnSoomlaStoreInitialized", e.Message);
				}
			}
		}

		public void OnCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
		{
		}

		private void OnItemPurchasedStartedHandler(PurchasableVirtualItem obj)
		{
		}

		private void OnItemPurchasedHandler(PurchasableVirtualItem item, string payload)
		{
			// Runs for every completed purchase, whatever the item: it notifies AdsManager,
			// reports success, tracks the transaction and stores the paid-user flag.
			AdsManager.Instance.OnNoAdsPurchased();

			PurchaseFinishedEvent.Invoke(item, true);

			RushAnalytics.Instance.TrackTransaction(item);

			PlayerPrefs.SetString("IsPaidUser", "true");
		}

		private void OnMarketPurchaseCancelledHandler(PurchasableVirtualItem item)
		{
			PurchaseFinishedEvent.Invoke(item, false);
		}

		#endregion

		#region Store Api

		public void BuyNoAds()
		{
			StoreInventory.BuyItem(SoomlaAssets.NO_ADS_ITEM_ID);
		}

		public void BuyGemPack(GemPackTypes gemPackTypes)
		{
			// An enum value with no matching case buys nothing.
			switch (gemPackTypes)
			{
				case GemPackTypes.Small:
					StoreInventory.BuyItem(SoomlaAssets.GEMS_SMALL_PACK_ITEM_ID);
					break;
				case GemPackTypes.Medium:
					StoreInventory.BuyItem(SoomlaAssets.GEMS_MEDIUM_PACK_ITEM_ID);
					break;
				case GemPackTypes.Large:
					StoreInventory.BuyItem(SoomlaAssets.GEMS_LARGE_PACK_ITEM_ID);
					break;
			}
		}

		/// <summary>
		/// Returns true as soon as the buy request is made, whatever the outcome. The result
		/// arrives later through PurchaseFinishedEvent.
		/// </summary>
		public bool BuyConsumableCharackter(string itemId)
		{
			StoreInventory.BuyItem(itemId);

			return true;
		}

		/// <summary>
		/// Only deducts gems, and only when the balance covers the price. With 100 gems, a price of
		/// 100 succeeds and leaves 0; a price of 101 returns false and takes nothing.
		/// </summary>
		public bool BuyCharacter(int price)
		{
			if (price <= GetGemBalance())
			{
				StoreInventory.TakeItem(SoomlaAssets.GEMS_CURRENCY_ITEM_ID, price);

				return true;
			}
			return false;
		}

		public void GiveGems(int amount)
		{
			StoreInventory.GiveItem(SoomlaAssets.GEMS_CURRENCY_ITEM_ID, amount);
		}

		public void TakeGems(int amount)
		{
			StoreInventory.TakeItem(SoomlaAssets.GEMS_CURRENCY_ITEM_ID, amount);
		}

		public void RefreshInventory()
		{
			SoomlaStore.RefreshInventory();
		}

		public int GetGemBalance()
		{
			return StoreInventory.GetItemBalance(SoomlaAssets.GEMS_CURRENCY_ITEM_ID);
		}

		#endregion
	}
}

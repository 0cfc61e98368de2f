// Stands in for the Soomla store plug-in (Soomla, Soomla.Store): the store's assets, balances of
// virtual currencies and goods kept in PlayerPrefs (so across starts), buying and the store events.
// There is no market here: anything priced on the market answers unpaid (OnMarketPurchaseCancelled)
// and gives nothing. The one way to make the market pay is StoreInventory.MarketPays, internal and
// visible to the test assembly alone (InternalsVisibleTo below); the game and the player cannot reach it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Rush.Tests")]

namespace Soomla
{
    public static class SoomlaUtils
    {
        public static void LogDebug(string tag, string message) => Debug.Log(tag + " " + message);
        public static void LogError(string tag, string message) => Debug.LogError(tag + " " + message);
    }
}

namespace Soomla.Store
{
    public class VirtualItemNotFoundException : Exception
    {
        public VirtualItemNotFoundException(string itemId) : base("Virtual item was not found: " + itemId) { }
    }

    public class InsufficientFundsException : Exception
    {
        public InsufficientFundsException(string itemId) : base("Not enough " + itemId + " to buy it") { }
    }

    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public abstract class VirtualItem
    {
        public string Name, Description, ItemId;
        protected VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId) { PurchaseType = purchaseType; }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public int CurrencyAmount;
        public string CurrencyItemId;
        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { CurrencyAmount = currencyAmount; CurrencyItemId = currencyItemId; }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    /// <summary>A good owned in any number.</summary>
    public class SingleUseVG : VirtualGood
    {
        public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    /// <summary>A good owned once and for good.</summary>
    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class VirtualCategory
    {
        public string Name;
        public List<string> GoodItemIds;
        public VirtualCategory(string name, List<string> goodItemIds) { Name = name; GoodItemIds = goodItemIds; }
    }

    public class MarketItem
    {
        public string ProductId;
        public double Price;
        public string MarketCurrencyCode = "USD";
        public MarketItem(string productId, double price) { ProductId = productId; Price = price; }
    }

    public abstract class PurchaseType
    {
        internal abstract void Buy(PurchasableVirtualItem item);
    }

    public class PurchaseWithMarket : PurchaseType
    {
        public MarketItem MarketItem;
        public PurchaseWithMarket(string productId, double price) { MarketItem = new MarketItem(productId, price); }

        /// <summary>The market answers on a later frame, as the device's purchase dialog does.</summary>
        internal override void Buy(PurchasableVirtualItem item) => Market.Later(() =>
        {
            if (!StoreInventory.MarketPays)
            {
                EngineHost.Print("[Market] " + MarketItem.ProductId + ": not paid");
                StoreEvents.OnMarketPurchaseCancelled?.Invoke(item);
                return;
            }
            if (item is LifetimeVG) PlayerPrefs.SetInt(StoreInventory.Key("bought", item.ItemId), 1);
            StoreInventory.GiveItem(item.ItemId, 1);
            StoreEvents.OnItemPurchased?.Invoke(item, "");
        });
    }

    class Market : MonoBehaviour
    {
        static Market _instance;

        internal static void Later(Action answer)
        {
            if (_instance == null)
            {
                var go = new GameObject("[Market]");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<Market>();
            }
            _instance.StartCoroutine(Answer(answer));
        }

        static System.Collections.IEnumerator Answer(Action answer)
        {
            yield return null;
            answer();
        }
    }

    public class PurchaseWithVirtualItem : PurchaseType
    {
        public string TargetItemId;
        public int Amount;
        public PurchaseWithVirtualItem(string targetItemId, int amount) { TargetItemId = targetItemId; Amount = amount; }

        internal override void Buy(PurchasableVirtualItem item)
        {
            if (StoreInventory.GetItemBalance(TargetItemId) < Amount) throw new InsufficientFundsException(TargetItemId);
            StoreInventory.TakeItem(TargetItemId, Amount);
            StoreInventory.GiveItem(item.ItemId, 1);
            StoreEvents.OnItemPurchased?.Invoke(item, "");
        }
    }

    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized;
        public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
        public static Action<int> OnUnexpectedStoreError;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        public static Action<List<MarketItem>> OnMarketItemsRefreshFinished;
        public static Action<string> OnMarketItemsRefreshFailed;
        public static Action<bool> OnRestoreTransactionsFinished;
    }

    public static class StoreInfo
    {
        static readonly Dictionary<string, VirtualItem> _items = new Dictionary<string, VirtualItem>();
        public static List<VirtualCurrency> Currencies = new List<VirtualCurrency>();

        public static void SetStoreAssets(IStoreAssets assets)
        {
            Currencies = assets.GetCurrencies().ToList();
            _items.Clear();
            foreach (var item in Currencies.Cast<VirtualItem>().Concat(assets.GetGoods()).Concat(assets.GetCurrencyPacks()))
                _items[item.ItemId] = item;
        }

        internal static IEnumerable<VirtualItem> Items => _items.Values;

        internal static VirtualItem GetItem(string itemId) =>
            _items.TryGetValue(itemId, out var item) ? item : throw new VirtualItemNotFoundException(itemId);
    }

    public static class SoomlaStore
    {
        public static void Initialize(IStoreAssets assets)
        {
            StoreInfo.SetStoreAssets(assets);
            StoreEvents.OnSoomlaStoreInitialized?.Invoke();
        }

        /// <summary>Restores the lifetime goods bought on the market.</summary>
        public static void RefreshInventory()
        {
            foreach (var item in StoreInfo.Items.OfType<LifetimeVG>())
                if (PlayerPrefs.GetInt(StoreInventory.Key("bought", item.ItemId)) > 0 && StoreInventory.GetItemBalance(item.ItemId) == 0)
                    StoreInventory.GiveItem(item.ItemId, 1);
            StoreEvents.OnRestoreTransactionsFinished?.Invoke(true);
        }

        public static void RefreshMarketItemsDetails()
        {
            var marketItems = StoreInfo.Items.OfType<PurchasableVirtualItem>().Select(i => i.PurchaseType).OfType<PurchaseWithMarket>().Select(p => p.MarketItem).ToList();
            StoreEvents.OnMarketItemsRefreshFinished?.Invoke(marketItems);
        }
    }

    public static class StoreInventory
    {
        /// <summary>Makes the market pay. Tests alone may set it.</summary>
        internal static bool MarketPays;

        internal static string Key(string kind, string itemId) => "soomla." + kind + "." + itemId;

        public static int GetItemBalance(string itemId) => PlayerPrefs.GetInt(Key("balance", StoreInfo.GetItem(itemId).ItemId));

        /// <summary>A currency pack gives its currency; a lifetime good is owned once.</summary>
        public static void GiveItem(string itemId, int amount)
        {
            var item = StoreInfo.GetItem(itemId);
            if (item is VirtualCurrencyPack pack) GiveItem(pack.CurrencyItemId, pack.CurrencyAmount * amount);
            else SetBalance(item, item is LifetimeVG ? 1 : GetItemBalance(itemId) + amount, amount);
        }

        public static void TakeItem(string itemId, int amount) =>
            SetBalance(StoreInfo.GetItem(itemId), Math.Max(0, GetItemBalance(itemId) - amount), -amount);

        public static void BuyItem(string itemId)
        {
            var item = (PurchasableVirtualItem)StoreInfo.GetItem(itemId);
            item.PurchaseType.Buy(item);
        }

        static void SetBalance(VirtualItem item, int balance, int added)
        {
            PlayerPrefs.SetInt(Key("balance", item.ItemId), balance);
            if (item is VirtualCurrency currency) StoreEvents.OnCurrencyBalanceChanged?.Invoke(currency, balance, added);
        }
    }
}

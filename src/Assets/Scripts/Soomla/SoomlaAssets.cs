/*
 * Describes the in-app store for the Soomla Store library through the IStoreAssets getters: one
 * gem currency, gem packs, goods and a category. Currencies and categories come from fixed static
 * fields. Goods and packs come only from lists that callers fill through AddGoods and AddPacks
 * before handing the instance to the store, so a fresh instance reports none.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Soomla
{
    using Welnora.Rush.Utils;

    using global::Soomla.Store;

    public class SoomlaAssets : IStoreAssets
    {
        /// <summary>
        /// Item id of the gem currency. Every pack and the character good refer to the currency by
        /// this string, so it must match the VirtualCurrency's own id.
        /// </summary>
        public const string GEMS_CURRENCY_ITEM_ID = "currency_gems";

        public const string GEMS_SMALL_PACK_ITEM_ID = "gems_pack_small";

        public const string GEMS_MEDIUM_PACK_ITEM_ID = "gems_pack_medium";

        public const string GEMS_LARGE_PACK_ITEM_ID = "gems_pack_large";

        public const string CHARACTER_ITEM_ID = "character";

        public const string NO_ADS_ITEM_ID = "noAds";

        public const string CHARACKTER_CASTROCIA_PRODUCT_ID = "com.welnora.rush.castrocia";

        public const string CHARACKTER_LEOOSCAR_PRODUCT_ID = "com.welnora.rush.leooscar";

        public const string CHARACKTER_POPELAVA_PRODUCT_ID = "com.welnora.rush.popedalailama";

        public const string CHARACKTER_PUTINOBAMA_PRODUCT_ID = "com.welnora.rush.putinobama";

        public const string CHARACKTER_QUEENTHRONE_PRODUCT_ID = "com.welnora.rush.queenthrone";

        public const string CHARACKTER_TRUMPCLINTONE_PRODUCT_ID = "com.welnora.rush.trumpclinton";


        /// <summary>
        /// Goods returned by GetGoods. The list starts empty and grows only through AddGoods, in
        /// the order added, with no duplicate check.
        /// </summary>
        private List<VirtualGood> _goods = new List<VirtualGood>();

        private List<VirtualCurrencyPack> _packs = new List<VirtualCurrencyPack>();

        public static VirtualCurrency GEMS_CURRENCY = new VirtualCurrency(
            "Gems", "", GEMS_CURRENCY_ITEM_ID);

        /// <summary>
        /// Static pack definitions with fixed amounts of 100, 500 and 2000 gems, each priced on the
        /// market through a product id from GameSettings. The getters return only what was added
        /// through AddPacks.
        /// </summary>
        public static VirtualCurrencyPack GEMS_SMALL_PACK = new VirtualCurrencyPack(
            "Gems Small Pack",
            "Gems Small Pack",
            GEMS_SMALL_PACK_ITEM_ID,
            100,
            GEMS_CURRENCY_ITEM_ID,
            new PurchaseWithMarket(GameSettings.GemPack1Iap, 0.99));

        public static VirtualCurrencyPack GEMS_MEDIUM_PACK = new VirtualCurrencyPack(
            "Gems Medium Pack",
            "Gems Medium Pack",
            GEMS_MEDIUM_PACK_ITEM_ID,
            500,
            GEMS_CURRENCY_ITEM_ID,
            new PurchaseWithMarket(GameSettings.GemPack2Iap, 1.99));

        public static VirtualCurrencyPack GEMS_LARGE_PACK = new VirtualCurrencyPack(
            "Gems Large Pack",
            "Gems Large Pack",
            GEMS_LARGE_PACK_ITEM_ID,
            2000,
            GEMS_CURRENCY_ITEM_ID,
            new PurchaseWithMarket(GameSettings.GemPack3Iap, 4.99));

        /// <summary>
        /// Single-use good bought with the gem currency rather than real money; each purchase costs
        /// 100 gems.
        /// </summary>
        public static VirtualGood CHARACTER_GOOD = new SingleUseVG(
            "Character",
            "Character",
            CHARACTER_ITEM_ID,
            new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 100));

        public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
            "General", new List<string> { CHARACTER_ITEM_ID });

        public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
            "No Ads",
            "No More Ads!",
            NO_ADS_ITEM_ID,
            new PurchaseWithMarket(GameSettings.NoAdsProductId, 0.99));

        public int GetVersion()
        {
            return 0;
        }

        public VirtualCurrency[] GetCurrencies()
        {
            return new VirtualCurrency[] { GEMS_CURRENCY };
        }

        /// <summary>
        /// ToArray copies the accumulated list, so later AddGoods calls do not change an array
        /// already handed out.
        /// </summary>
        public VirtualGood[] GetGoods()
        {
            return _goods.ToArray();
        }

        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return _packs.ToArray();
        }

        /// <summary>
        /// Appends each pack in order and keeps repeated ids as given. A null list throws when
        /// enumerated.
        /// </summary>
        public void AddPacks(List<VirtualCurrencyPack> packsToAdd)
        {
            foreach (var pack in packsToAdd)
            {
                _packs.Add(pack);
            }
        }

        public void AddGoods(List<VirtualGood> goods)
        {
            foreach (var good in goods)
            {
                _goods.Add(good);
            }
        }

        public VirtualCategory[] GetCategories()
        {
            return new VirtualCategory[] { GENERAL_CATEGORY };
        }
    }
}

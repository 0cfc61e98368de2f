/*
 * Sends purchase events and custom gameplay events to Unity Analytics through one shared instance,
 * created lazily. Each public Track method builds a string-keyed dictionary in its private builder
 * and passes it to Analytics.CustomEvent under a fixed event name. Before returning, every builder
 * appends one entry per experiment through AddExperimentsInfo. TrackTransaction is the exception:
 * it reports product id, price and currency directly. Experiments must be set before tracking, or
 * no experiment entries are sent.
 */
using System.Collections.Generic;
using Welnora.Core.Utils;
using Welnora.Rush.Skin;
using Saltr.UnitySdk.Domain;
using Saltr.UnitySdk.Utils;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Analytics;

public class RushAnalytics
{
    private const string CustomEventShare = "Share";
    private const string CustomEventWatchVideo = "VideoAd";
    private const string CustomEventGameComplete = "GameComplete";
    private const string CustomEventSkinPairUnlock = "SkinPairUnlock";
    /// <summary>
    /// Created on the first read of Instance and reused after that.
    /// </summary>
    private static RushAnalytics instance;

    /// <summary>
    /// Can only be set from outside; AddExperimentsInfo is the only reader.
    /// </summary>
    public List<SLTExperiment> Experiments { private get; set; }

    public static RushAnalytics Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RushAnalytics();
            }
            return instance;
        }
    }

    public void TrackTransaction(PurchasableVirtualItem item)
    {
        // Precondition: the item's purchase type must be PurchaseWithMarket, because any other
        // type makes this cast throw InvalidCastException.
        MarketItem marketItem = ((PurchaseWithMarket)item.PurchaseType).MarketItem;
        Analytics.Transaction(marketItem.ProductId, (decimal) marketItem.Price, marketItem.MarketCurrencyCode);
    }

    public void TrackSkinPairUnlock(SkinPair skinPair)
    {
        Analytics.CustomEvent(CustomEventSkinPairUnlock, BuildSkinPairData(skinPair));
    }

    private Dictionary<string, object> BuildSkinPairData(SkinPair skinPair)
    {
        // The skin pair's Id is sent as a string, and its price is sent as stored.
        var analyticsData = new Dictionary<string, object>
        {
            {"SkinPair", skinPair.Id.ToString()},
            {"Price", skinPair.price}
        };
        AddExperimentsInfo(analyticsData);
        return analyticsData;
    }

    /// <summary>
    /// skinPair must not be null, because its Id is read while building the data.
    /// </summary>
    public void TrackGameComplete(int score, bool isHighscore, int gems, SkinPair skinPair)
    {
        Analytics.CustomEvent(CustomEventGameComplete,
            BuildGameCompleteData(score, isHighscore, gems, skinPair));
    }

    private Dictionary<string, object> BuildGameCompleteData(int score, bool isHighscore, int gems, SkinPair skinPair)
    {
        var analyticsData = new Dictionary<string, object>
        {
            {"Score", score},
            {"IsHighscore", isHighscore},
            {"Gems", gems},
            {"SkinPair", skinPair.Id.ToString()}
        };
        AddExperimentsInfo(analyticsData);
        return analyticsData;
    }

    public void TrackVideoAd(int reward)
    {
        Analytics.CustomEvent(CustomEventWatchVideo, BuildVideoAdData(reward));
    }

    private Dictionary<string, object> BuildVideoAdData(int reward)
    {
        var analyticsData = new Dictionary<string, object> {{"Reward", reward}};
        AddExperimentsInfo(analyticsData);
        return analyticsData;
    }

    public void TrackShare(SkinPair skinPair, bool isHighscore)
    {
        Analytics.CustomEvent(CustomEventShare, BuildShareData(skinPair, isHighscore));
    }

    private Dictionary<string, object> BuildShareData(SkinPair skinPair, bool isHighscore)
    {
        var analyticsData = new Dictionary<string, object>
        {
            {"IsHighscore", isHighscore},
            {"SkinPair", skinPair.Id.ToString()}
        };
        AddExperimentsInfo(analyticsData);
        return analyticsData;
    }

    private void AddExperimentsInfo(Dictionary<string, object> data)
    {
        if (Experiments.IsNullOrEmpty() == false)
        {
            // Each experiment adds the key "Experiment_" plus its token, with its partition as the
            // value; for example, token AB gives "Experiment_AB". Dictionary.Add throws
            // ArgumentException if two experiments share a token.
            Experiments.ForEach(ex => data.Add("Experiment_" + ex.Token, ex.Partition));
        }
    }
}

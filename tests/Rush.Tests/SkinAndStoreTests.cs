/*
 * Buys skin pairs and gem packs through the skin popup, its preview and the gem store. Gems are
 * given directly through SoomlaScript, and whether the market pays is switched by the static
 * StoreInventory.MarketPays. Each test opens the second pair's preview through the shared helper
 * and the path constants, then checks the lock state, the balance or the printed ad lines.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Soomla;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Welnora.Rush.Managers;
using Welnora.Rush.Skin;

public class SkinAndStoreTests : GameTest
{
    const string SecondPair = "UI/SkinPopup/AnimatablePart/Body/SkinsPairScroll/Content/Page(Clone)/SkinPairUI(Clone)[1]/Button";
    const string SecondPreview = "UI/SkinPreviewPopup/Content/SkinViewItem(Clone)[1]/Buttons/";
    const string FirstPack = "UI/BuyGemsPopup/Body/Content/BtnBuyGems_1/Button";

    void OpenTheSecondPairsPreview()
    {
        Run("press UI/PopupLevelStart/Buttons/BtnSkins/Button");
        Run("press " + SecondPair);
    }

    [Fact]
    public void BuyingAPairWithEnoughGemsUnlocksItAndPlayingStartsARunWithIt()
    {
        StartGame();
        SoomlaScript.Instance.GiveGems(250);
        OpenTheSecondPairsPreview();

        Run("press " + SecondPreview + "BtnBuy/Button");
        Run("wait 2");
        Assert.False(SkinManager.Instance.IsLocked(SkinPairID.Chimney_Santa));
        // 250 gems given minus the 50 left means the pair is expected to cost 200.
        Assert.Equal(50, ScoreManager.GemsBalance);

        Run("press " + SecondPreview + "BtnPlay/Button");
        Assert.Equal(SkinPairID.Chimney_Santa, SkinManager.Instance.CurrentSkinPairId);
        Assert.True(GameplayManager.Instance.IsGameStarted);
        Assert.False(IsShown("UI/PopupLevelStart"));
        Assert.Equal("50", At<Text>("UI/GemUI/TxtGemCount").text);
    }

    [Fact]
    public void TooFewGemsOpenTheGemStoreWhereTheMarketAnswersUnpaid()
    {
        StartGame();
        OpenTheSecondPairsPreview();
        Run("press " + SecondPreview + "BtnBuy/Button");
        Assert.True(IsShown("UI/BuyGemsPopup"));
        Assert.True(SkinManager.Instance.IsLocked(SkinPairID.Chimney_Santa));

        Run("press " + FirstPack);
        // The market does not pay by default, so the balance stays 0 and the pack button stays
        // usable for another try.
        Assert.Equal(0, ScoreManager.GemsBalance);
        Assert.True(At<Button>(FirstPack).IsInteractable());
    }

    [Fact]
    public void APaidPackGivesItsGemsAndEndsTheInterstitials()
    {
        StartGame();
        // MarketPays is static, so it is switched back in finally to keep later tests on unpaid
        // answers even when a step throws.
        StoreInventory.MarketPays = true;
        try
        {
            OpenTheSecondPairsPreview();
            Run("press " + SecondPreview + "BtnBuy/Button");
            Run("press " + FirstPack);
        }
        finally { StoreInventory.MarketPays = false; }

        Assert.Equal(500, ScoreManager.GemsBalance);

        var printed = new List<string>();
        // After a paid pack, a fresh start and a lost run are expected to print no interstitial ad
        // line.
        StartGame();
        EngineHost.Output = printed.Add;
        try { PlayAndFall(); }
        finally { EngineHost.Output = Console.WriteLine; }
        Assert.DoesNotContain(printed, line => line.StartsWith("[Ad] interstitial"));
    }
}

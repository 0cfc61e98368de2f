/*
 * Keeps the selected skin pair and the unlocked pairs in PlayerPrefs. Init reads the unlocked
 * names and reselects the pair SkinPairs reports as selected, which also unlocks it. It then hands
 * both to SkinPairs. Init must run before IsLocked or UnlockSkin, because it creates the list they
 * read.
 */
using System.Collections.Generic;
using System.Linq;
using Welnora.Rush.Skin;
using UnityEngine;

namespace Welnora.Rush.Managers
{
    /// <summary>
    /// The chosen skin pair, kept under the key SkinPairs reads, and the unlocked pairs, kept as their names.
    /// </summary>
    public class SkinManager : MonoBehaviour
    {
        private const string CurrentSkinKey = "CurrentSkin";
        private const string UnlockedSkinPairsKey = "UnlockedSkinPairs";

        public static SkinManager Instance { get; private set; }

        public SkinPairID CurrentSkinPairId { get; private set; }

        public List<string> UnlockedSkinPairIds { get; private set; }

        public SkinPair CurrentSkinPair
        {
            get { return SkinPairs.Instance.GetSkinPairById(CurrentSkinPairId); }
        }

        private void Awake()
        {
            Instance = this;
        }

        public void Init()
        {
            // An empty pref splits into one empty string, which the filter drops, so a first run
            // gives an empty list; a stored "A|B" gives A and B.
            UnlockedSkinPairIds = PlayerPrefs.GetString(UnlockedSkinPairsKey, string.Empty)
                .Split('|').Where(id => id != string.Empty).ToList();
            SelectSkinPair(SkinPairs.Instance.GetSelectedPair());
            SkinPairs.Instance.InitSkinPairProperties(CurrentSkinPairId, UnlockedSkinPairIds);
        }

        public void SelectSkinPair(SkinPairID skinPairId)
        {
            CurrentSkinPairId = skinPairId;
            PlayerPrefs.SetInt(CurrentSkinKey, (int)skinPairId);
            // Selecting a pair always unlocks it, so the current pair never reads as locked.
            UnlockSkin(skinPairId);
        }

        public bool IsLocked(SkinPairID skinPairId)
        {
            return !UnlockedSkinPairIds.Contains(skinPairId.ToString());
        }

        public void UnlockSkin(SkinPairID skinPairId)
        {
            // The IsLocked check keeps a name from being stored twice.
            if (IsLocked(skinPairId))
            {
                UnlockedSkinPairIds.Add(skinPairId.ToString());
                // The whole list is rewritten joined by "|", the separator Init splits on.
                PlayerPrefs.SetString(UnlockedSkinPairsKey, string.Join("|", UnlockedSkinPairIds.ToArray()));
            }
        }
    }
}

/*
 * Keeps a registry of the skin pairs set in the inspector, indexed by SkinPairID in a dictionary
 * built in Awake, and applies server hero settings to them. GameSettings.Heroes maps SkinPairID
 * names to option dictionaries. GetSelectedPair uses their Index values to choose a starting pair.
 * InitSkinPairProperties uses Index, Status, GemPrice and the like/follow keys to set each pair's
 * order, enabled and reversed state, price and social pages. GetSkinPairs and GetOrderedSkinPairs
 * then expose enabled pairs only.
 */
namespace Welnora.Rush.Skin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

	using Welnora.Rush.Utils;
	using UnityEngine;

	public class SkinPairs : MonoBehaviour
	{
		/// <summary>
		/// Keys and values read from each pair's remote options. Status values must match these
		/// strings exactly, because the switch compares them case-sensitively.
		/// </summary>
		public const string StatusToken = "Status";

		public const string NormalToken = "Normal";

		public const string ReversedToken = "Reversed";

		public const string DisabledToken = "Disabled";

		public const string RemovedToken = "Removed";

		public const string GemPriceToken = "GemPrice";

		public const string IndexToken = "Index";

		public const string FBLikeReward = "FBLikeReward";

		public const string TwitterFollowReward = "TwitterFollowReward";

		public const string Tags = "Tags";

		[SerializeField]
		private List<SkinPair> _skinPairs;

		private Dictionary<SkinPairID, SkinPair> _skinPairsDictionary;

		public static SkinPairs Instance { get; private set; }

		private void Awake()
		{
			Instance = this;

			Init();
		}

		public void Init()
		{
			// Without a serialized list the dictionary stays null, and lookups then throw.
			if (_skinPairs != null)
			{
				SkinPairsToDictionary();
			}
		}

		private void SkinPairsToDictionary()
		{
			_skinPairsDictionary = new Dictionary<SkinPairID, SkinPair>();

			// A repeated Id makes Add throw ArgumentException, which is swallowed. The first pair
			// with an id wins, and later ones are reachable only through the list.
			foreach (SkinPair skinPair in _skinPairs)
			{
				try
				{
					_skinPairsDictionary.Add(skinPair.Id, skinPair);
				}
				catch (ArgumentException)
				{
				}
			}
		}

        public SkinPairID GetSelectedPair()
        {
            SkinPair selectedPair = null;

            // A saved CurrentSkin preference takes priority over remote settings; -1 means none is
            // saved.
            int curId = PlayerPrefs.GetInt("CurrentSkin", -1);
            if (curId != -1)
            {
                return (SkinPairID)curId;
            }


            Dictionary<string, object> remoteSettings = GameSettings.Heroes;
            string[] names = Enum.GetNames(typeof(SkinPairID));
            if (remoteSettings != null)
            {
                foreach (string key in remoteSettings.Keys)
                {
                    // Only keys that name a SkinPairID value count. Each such key must also be in
                    // the dictionary and map to a Dictionary<string, object>, or the indexer or
                    // the cast throws.
                    if (names.Contains(key))
                    {
                        var skinPairId = (SkinPairID)Enum.Parse(typeof(SkinPairID), key);
                        SkinPair skinPair = _skinPairsDictionary[skinPairId];
                        var remoteOptions = (Dictionary<string, object>)remoteSettings[key];

                        if (remoteOptions.ContainsKey(IndexToken))
                        {
                            // Also writes the remote Index into the pair's order as a side effect.
                            // With indices 3 and 1, the pair at 1 is chosen; because of >=, a tie
                            // goes to the key met later.
                            skinPair.order = int.Parse(remoteOptions[IndexToken].ToString());
                            if (selectedPair == null)
                            {
                                selectedPair = skinPair;
                            }
                            else if (selectedPair.order >= skinPair.order)
                            {
                                selectedPair = skinPair;
                            }
                        }
                    }
                }
            }
            // With no usable remote index, falls back to the lowest local order; First throws on
            // an empty list.
            return selectedPair != null ? selectedPair.Id : _skinPairs.OrderBy(pair => pair.order).First().Id;
        }

        /// <summary>
        /// Does nothing when GameSettings.Heroes is null. A pair counts as unlocked when its enum
        /// name is in unlockedSkinIds, which must be non-null whenever a Reversed, Disabled or
        /// Normal status is read.
        /// </summary>
        public void InitSkinPairProperties(
		SkinPairID selectedSkinPairId,
		List<string> unlockedSkinIds)
		{
			Dictionary<string, object> remoteSettings = GameSettings.Heroes;

			string[] names = Enum.GetNames(typeof(SkinPairID));

			if (remoteSettings != null)
			{
				// Fill dictionary from server remote settings
				foreach (string skinPairIdString in names)
				{
					// Pairs absent from the remote settings are disabled, except the selected
					// pair, which keeps its state.
					if (!remoteSettings.Keys.Contains(skinPairIdString))
					{
						var skinPairId = (SkinPairID)Enum.Parse(typeof(SkinPairID), skinPairIdString);

						SkinPair skinPair = _skinPairsDictionary[skinPairId];

						if (selectedSkinPairId != skinPairId)
						{
							skinPair.isEnabled = false;
						}
					}
				}

				foreach (string key in remoteSettings.Keys)
				{
					if (names.Contains(key))
					{
						var skinPairId = (SkinPairID)Enum.Parse(typeof(SkinPairID), key);

						SkinPair skinPair = _skinPairsDictionary[skinPairId];

						// Social flags and pages are reset first, so a pair keeps them only if
						// this update lists them.
						skinPair.IsLikeable = false;

						var remoteOptions = (Dictionary<string, object>)remoteSettings[key];

						skinPair.PageToFollow = null;
						skinPair.PageToLike = null;

						if (remoteOptions.ContainsKey(IndexToken))
						{
							skinPair.order = int.Parse(remoteOptions[IndexToken].ToString());
						}

						if (remoteOptions.ContainsKey(FBLikeReward))
						{
							skinPair.PageToLike = remoteOptions[FBLikeReward].ToString();
							skinPair.IsLikeable = true;
						}

						if (remoteOptions.ContainsKey(TwitterFollowReward))
						{
							skinPair.PageToFollow = remoteOptions[TwitterFollowReward].ToString();
							skinPair.IsLikeable = true;
						}

						if (remoteOptions.ContainsKey(StatusToken))
						{
							string status = remoteOptions[StatusToken].ToString();

							// Reversed and Normal enable the pair and set its reversal, but leave
							// an unlocked pair's reversal as it is. Disabled disables only locked
							// pairs. Removed disables every pair except the selected one. An
							// unknown status enables the pair.
							switch (status)
							{
								case ReversedToken:
									if (!skinPair.IsReversed
										&& !unlockedSkinIds.Contains(skinPairId.ToString()))
									{
										skinPair.IsReversed = true;
									}

									if (!skinPair.isEnabled)
									{
										skinPair.isEnabled = true;
									}

									break;
								case DisabledToken:
									if (skinPair.isEnabled
										&& !unlockedSkinIds.Contains(skinPairId.ToString()))
									{
										skinPair.isEnabled = false;
									}

									break;
								case RemovedToken:
									if (selectedSkinPairId != skinPairId)
									{
										skinPair.isEnabled = false;
									}

									break;
								case NormalToken:
									if (skinPair.IsReversed
										&& !unlockedSkinIds.Contains(skinPairId.ToString()))
									{
										skinPair.IsReversed = false;
									}

									if (!skinPair.isEnabled)
									{
										skinPair.isEnabled = true;
									}

									break;
								default:
									skinPair.isEnabled = true;
									break;
							}
						}

						if (remoteOptions.ContainsKey(GemPriceToken))
						{
							skinPair.price = int.Parse(remoteOptions[GemPriceToken].ToString());
						}

						// A like or follow reward makes the pair free and overrides GemPrice: with
						// GemPrice 50 and FBLikeReward set, the price becomes 0.
						if (skinPair.IsLikeable)
						{
							skinPair.price = 0;
						}
					}
				}
			}
		}

		public bool SkinPairExists(SkinPairID skinPairId)
		{
			return _skinPairsDictionary.ContainsKey(skinPairId);
		}

		public SkinPair GetSkinPairById(SkinPairID skinPairId)
		{
			// Throws instead of returning null, with one message for an uninitialized dictionary
			// and another for a missing id.
			if (_skinPairsDictionary != null && _skinPairsDictionary.ContainsKey(skinPairId))
			{
				return _skinPairsDictionary[skinPairId];
			}

			if (_skinPairsDictionary == null)
			{
				throw new Exception("GetSkinPairById: _skinPairsDictionary is null");
			}

			throw new Exception(
				"GetSkinPairById: Invalid Argument (skinPairId). No " + skinPairId + " id in [_skinPairsDictionary].");
		}

		public List<SkinPair> GetSkinPairs()
		{
			return _skinPairs.Where(skinPair => skinPair.isEnabled).ToList();
		}

		/// <summary>
		/// Keeps enabled pairs only, sorted by ascending order. OrderBy is stable, so pairs with
		/// equal order keep their list order.
		/// </summary>
		public List<SkinPair> GetOrderedSkinPairs()
		{
			return _skinPairs.Where(skinPair => skinPair.isEnabled)
				 .OrderBy(pair => pair.order)
				 .ToList();
		}
	}
}

/*
 * Holds two skin ids for a matchup, with a reversible flag that decides which one is the hero and
 * which the enemy. Price, order, enabled state and social-page data are set from outside. The
 * class also builds the localized display name and an order-independent numeric id for two skin
 * ids.
 */
namespace Welnora.Rush.Skin
{
    using Welnora.Rush.Managers;
    using Welnora.Rush.Skin;
    using UnityEngine;

    public class SkinPair : MonoBehaviour
    {
        /// <summary>
        /// Normally the first id is the hero and the second the enemy. Reverse or IsReversed swaps
        /// both properties together.
        /// </summary>
        public SkinId heroSkinId
        {
            get
            {
                return _isReversed
                           ? _secontSkinId
                           : _firstSkinId;
            }
        }

        public SkinId enemySkinId
        {
            get
            {
                return _isReversed
                           ? _firstSkinId
                           : _secontSkinId;
            }
        }

        /// <summary>
        /// Sort key used by SkinPairs; overwritten from remote Index settings.
        /// </summary>
        public float order;

        [SerializeField]
        private SkinId _firstSkinId;

        [SerializeField]
        private SkinId _secontSkinId;
        
        private bool _isLikeable;

        public string MarketPrice { get; set; }

        public int price;

        public bool isEnabled;

        private bool _isReversed;

        public SkinPairID Id;

        [SerializeField]
        private string _skinPairName;

        public bool IsReversed
        {
            get
            {
                return _isReversed;
            }

            set
            {
                _isReversed = value;
            }
        }

        public string PageToLike { get; set; }

        public string PageToFollow { get; set; }

        public bool IsLikeable
        {
            get
            {
                return _isLikeable;
            }

            set
            {
                _isLikeable = value;
            }
        }

        /// <summary>
        /// Looks up the skins in hero-then-enemy order, so a reversed pair lists its names swapped.
        /// The upper-cased result is also stored in _skinPairName, overwriting the serialized
        /// value.
        /// </summary>
        public string SkinPairName(int fontSize)
        {
            var firstSkinItem = SkinItems.Instance.GetSkinItemById(heroSkinId);

            var secondSkinItem = SkinItems.Instance.GetSkinItemById(enemySkinId);

            string v = LanguageTexts.Common.VS;

            // When IsNotLatino is true, the vs text gets two spaces on each side. Otherwise it is
            // wrapped in a size tag using fontSize: for fontSize 20 this gives "A
            // <size=20>vs</size> B" before upper-casing.
            if (RushLangManager.IsNotLatino)
            {
                _skinPairName = string.Format(
                    "{0}  {1}  {2}", firstSkinItem.SkinName, v, secondSkinItem.SkinName
                    ).ToUpper();
            }
            else
            {
                _skinPairName = string.Format(
                "{0} <size={1}>{3}</size> {2}",
                firstSkinItem.SkinName,
                fontSize,
                secondSkinItem.SkinName,
                v
                ).ToUpper();
            }

            return _skinPairName;
        }

        /// <summary>
        /// Same as SkinPairName, but uses each skin's SkinAlterName.
        /// </summary>
        public string SkinPairAlterName(int fontSize)
        {
            var firstSkinItem = SkinItems.Instance.GetSkinItemById(heroSkinId);

            var secondSkinItem = SkinItems.Instance.GetSkinItemById(enemySkinId);

            string v = LanguageTexts.Common.VS;

            if (RushLangManager.IsNotLatino)
            {
                _skinPairName = string.Format(
                    "{0}  {1}  {2}", firstSkinItem.SkinAlterName, v, secondSkinItem.SkinAlterName
                    ).ToUpper();
            }
            else
            {
                _skinPairName = string.Format(
                    "{0} <size={1}>{3}</size> {2}",
                    firstSkinItem.SkinAlterName,
                    fontSize,
                    secondSkinItem.SkinAlterName,
                    v
                    ).ToUpper();
            }

            return _skinPairName;
        }

        public void Reverse()
        {
            _isReversed = !_isReversed;
        }

        /// <summary>
        /// Orders the ids so the result is the same either way round, then joins the decimal digits
        /// of max*100 and min*100. For example, 12 and 3 give "1200" + "300" = 1200300. int.Parse
        /// throws OverflowException once the digits exceed int.MaxValue: 300 and 200 give
        /// 3000020000.
        /// </summary>
        public static int GetUniqueIdBySkinPairs(SkinId firstSkinId, SkinId secondSkinId)
        {
            int scale = 100;

            int first = (int)firstSkinId;

            int second = (int)secondSkinId;

            int max = first > second ? first : second;

            int min = first < second ? first : second;

            string id = (max * scale).ToString() + (min * scale).ToString();

            return int.Parse(id);
        }
    }
}

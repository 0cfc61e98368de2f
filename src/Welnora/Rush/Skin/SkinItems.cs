namespace Welnora.Rush.Skin
{
    using System.Collections.Generic;

    using UnityEngine;

    /// <summary>
    /// The skins prefab (SD or HD) that ResolutionBasedIniter instantiates: one SkinItem per
    /// SkinId, looked up by id.
    /// </summary>
    public class SkinItems : MonoBehaviour
    {
        [SerializeField]
        private List<SkinItem> _skinItems;

        private Dictionary<SkinId, SkinItem> _skinItemsDictionary;

        public static SkinItems Instance { get; private set; }

        private void Awake()
        {
            Instance = this;

            Init();
        }

        public void Init()
        {
            _skinItemsDictionary = new Dictionary<SkinId, SkinItem>();

            foreach (SkinItem skinItem in _skinItems)
            {
                _skinItemsDictionary[skinItem.skinId] = skinItem;
            }
        }

        public SkinItem GetSkinItemById(SkinId skinId)
        {
            return _skinItemsDictionary[skinId];
        }
    }
}

namespace Welnora.Rush.Skin
{
    using Welnora.Rush.Gameplay;

    using UnityEngine;

    /// <summary>
    /// Dresses the hero or the enemy in a SkinItem on the renderer of its child "View". A skin
    /// type names the side a character stands on: the left one faces right, the right one left.
    /// </summary>
    public class SkinChanger : MonoBehaviour
    {
        public SpriteRenderer viewRenderer;

        private SkinItem _skinItem;

        public SkinType SkinType { get; private set; }

        private void Awake()
        {
            viewRenderer = transform.FindChild("View").GetComponent<SpriteRenderer>();
        }

        /// <summary>
        /// The hero starts as the left character and the enemy as the right one, as they stand on
        /// the start screen.
        /// </summary>
        public void ChangeSkin(SkinItem skinItem, bool isHero)
        {
            _skinItem = skinItem;

            TurnSkin(isHero ? SkinType.Left : SkinType.Right);
        }

        public void TurnSkin(SkinType skinType)
        {
            SkinType = skinType;

            viewRenderer.sprite = skinType == SkinType.Left
                                      ? _skinItem.faceRightSprite
                                      : _skinItem.faceLeftSprite;
        }

        public void ChangeSortingLayer(int sortingOrder)
        {
            viewRenderer.sortingOrder = sortingOrder;
        }
    }
}

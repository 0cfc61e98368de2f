namespace Welnora.Rush.Skin
{
    using UnityEngine;

    /// <summary>
    /// One character of the skins prefab: its id and its two sprites. The names come from the
    /// current language each time they are read.
    /// </summary>
    public class SkinItem : MonoBehaviour
    {
        public SkinId skinId;

        public Sprite faceLeftSprite;

        public Sprite faceRightSprite;

        public string SkinName
        {
            get { return LanguageTexts.Characters.GetCharacterName(skinId); }
        }

        public string SkinAlterName
        {
            get { return LanguageTexts.Characters.GetCharacterAltername(skinId); }
        }
    }
}

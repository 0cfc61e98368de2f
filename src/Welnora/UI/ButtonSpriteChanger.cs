/*
 * ChangeSprites puts spriteDown on this object's Image and spriteUp on the Image of its child
 * named Image.
 */
using Welnora.Rush;
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI
{
	public class ButtonSpriteChanger : MonoBehaviour
	{
		public Sprite spriteDown;

		public Sprite spriteUp;

		public void ChangeSprites()
		{
			Image image = GetComponent<Image>();

			image.sprite = spriteDown;

			image.transform.FindChild("Image").GetComponent<Image>().sprite = spriteUp;
		}
	}
}

/*
 * Swaps an Image's sprite for the one UIResourceManager holds for this component's UIImageType and
 * the current theme.
 */
using Welnora.Rush.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI{
	public class UIImageChangerByTheme : MonoBehaviour {	
		
		#region FIELDS
			
		public UIImageType type;
		private Image image;
		
		#endregion
		
		#region INIT_METHODS
			
		void Awake ()
		{
			InitComponents();
		}
		
		#endregion
		
		#region COLORS_METHOD
			
		public void SetButtonColor ()
		{
			// A changer on a popup not shown yet has not awoken.
			InitComponents();
			int themeId = ThemeManager.Instance.ThemeId ;
			image.sprite = UIResourceManager.Instance.GetSpriteByThemeIndex(type, themeId);	
		}
		
		#endregion
		
		#region PRIVATE_METHODS
			
		/// <summary>
		/// Every call looks up the Image again, so SetButtonColor works whether or not Awake has
		/// already run.
		/// </summary>
		private void InitComponents()
		{	
			image = GetComponent<Image>();
		}

		#endregion
		
	}
}

/*
 * Popup that fills two tutorial hints with localized texts; Init must find both HintText children
 * before UpdateTexts sets them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI {
	public class StaticTutorial : Popup{
		
		#region FIELD
			private Text tapRightSide;
			private Text tapLeftSide;	
		#endregion

		#region PUBLIC_METHODS

		public void Init () 
		{
			tapRightSide = transform.FindChild("TutStaticRight/HintText").GetComponent<Text>();
			tapLeftSide = transform.FindChild("TutStaticLeft/HintText").GetComponent<Text>();
		}

		public void UpdateTexts()
		{
			tapRightSide.text = LanguageTexts.TutorialTexts.TapRightSide;
			tapLeftSide.text = LanguageTexts.TutorialTexts.TapLeftSide;
		}

		#endregion
	}
}

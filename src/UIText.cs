/*
 * Tints a Text component by the current theme, using the same 16-color table as UILogo, built in
 * Awake.
 */
using System.Collections.Generic;
using Welnora.Rush.Managers;
using UnityEngine;
using UnityEngine.UI;

public class UIText : MonoBehaviour {	

	#region FIELDS
	
	private Text _text;
	private List<Color> _colors;

	#endregion

	#region INIT_METHODS

	void Awake () {	
		_text = GetComponent<Text>();
		_colors = new List<Color>();
		_colors.Add(new Color(253f / 255f, 118f / 255f, 118f / 255f));
		_colors.Add(new Color(175f / 255f, 194f / 255f, 69f / 255f));
		_colors.Add(new Color(217f / 255f, 102f / 255f, 150f / 255f));
		_colors.Add(new Color(241f / 255f, 239f / 255f, 240f / 255f));
		_colors.Add(new Color(230f / 255f, 125f / 255f, 87f / 255f));
		_colors.Add(new Color(197f / 255f, 100f / 255f, 209f / 255f));
		_colors.Add(new Color(245f / 255f, 130f / 255f, 13f / 255f));
		_colors.Add(new Color(213f / 255f, 139f / 255f, 43f / 255f));
		_colors.Add(new Color(213f / 255f, 250f / 255f, 1));
		_colors.Add(new Color(1, 229f / 255f, 229f / 255f));
		_colors.Add(new Color(71f / 255f, 163f / 255f, 0));
		_colors.Add(new Color(1, 229f / 255f, 245f / 255f));
		_colors.Add(new Color(2f / 255f, 181f / 255f, 177f / 255f));
		_colors.Add(new Color(35f / 255f, 159f / 255f, 193f / 255f));
		_colors.Add(new Color(227f / 255f, 99f / 255f, 0));
		_colors.Add(new Color(250f / 255f, 226f / 255f, 140f / 255f));
	}

	#endregion
	
	public void ChangeColor () {
		// ChangeColor indexes that table with ThemeManager's ThemeId, so any id outside 0 to 15
		// throws.
		_text.color = _colors[ThemeManager.Instance.ThemeId];
	}	
}

/*
 * Init finds the score text, shows 0 and hides the panel. Show and Hide toggle the whole object,
 * and UpdateScore writes the number, so Init must run before UpdateScore.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI
{
    /// <summary>
    /// The run's score at the top of the screen.
    /// </summary>
    public class ScoreUI : MonoBehaviour
    {
        private Text _textScore;

        public void Init()
        {
            _textScore = transform.FindChild(UINames.TxtScore).GetComponent<Text>();
            UpdateScore(0);
            Hide();
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void UpdateScore(int score)
        {
            _textScore.text = score.ToString();
        }
    }
}

/*
 * Starts achievement-platform setup and sign-in when this object awakes.
 */
namespace Welnora.Fall 
{
    using Welnora.GamePlatform;
    using UnityEngine;

    public class GamePlatform : MonoBehaviour
    {
        private void Awake()
        {
            GameAchievementManager.Instance.Init();
        }
    }
}

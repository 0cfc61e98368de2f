/*
 * On Awake sets the static IsPassed flag. In Start it initializes the language and UI managers
 * and, after waiting for the end of the frame, loads the main scene.
 */
using UnityEngine;
using System.Collections;
using Welnora.Rush.Managers;
using Welnora.UI;

namespace Welnora.Rush
{
    public class MainSceneLoader : MonoBehaviour
    {
        public static bool IsPassed = false;

        void Awake()
        {
            IsPassed = true;
        }

        // Use this for initialization
        void Start ()
        {
            RushLangManager.Init();
            UIManager.Instance.Init();

            StartCoroutine(LoadMainSceneCo());
        }

        IEnumerator LoadMainSceneCo()
        {
            yield return new WaitForEndOfFrame();
            SceneManager.LoadMainScene();
        }

    }
}

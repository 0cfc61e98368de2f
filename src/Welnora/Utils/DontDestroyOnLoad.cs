/*
 * Keeps the GameObject it is attached to alive across scene loads by marking it in Awake.
 */
namespace Welnora.Utils
{
    using UnityEngine;

    public class DontDestroyOnLoad : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}

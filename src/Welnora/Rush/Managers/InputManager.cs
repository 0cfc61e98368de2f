using System;
using UnityEngine;

namespace Welnora.Rush.Managers
{
    /// <summary>
    /// Turns a touch into a Left or Right input by the half of the screen it lands on.
    /// </summary>
    public class InputManager : MonoBehaviour
    {
        public static InputManager Instance { get; private set; }

        public event Action<InputType> InputEvent = delegate { };

        public bool IsRectAreaNeed { get; set; }

        private void Awake()
        {
            Instance = this;
        }

        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                InputEvent(Input.mousePosition.x < Screen.width / 2f ? InputType.Left : InputType.Right);
            }
        }
    }
}

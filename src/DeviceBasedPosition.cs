using UnityEngine;

public class DeviceBasedPosition : MonoBehaviour {
    public Vector2 smallScreenDevicePosition;

    void Awake () {
         if(MainLevelProvider.IsSmallScreenDevice())
         {
             RectTransform rectransform = GetComponent<RectTransform>();
             rectransform.anchoredPosition = new Vector2(smallScreenDevicePosition.x, smallScreenDevicePosition.y);
         }
    }
}

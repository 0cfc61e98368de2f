/*
 * On Awake, moves this RectTransform to smallScreenDevicePosition when MainLevelProvider reports a
 * small-screen device.
 */
using UnityEngine;

public class DeviceBasedPosition : MonoBehaviour {
    public Vector2 smallScreenDevicePosition;

    void Awake () {
         if(MainLevelProvider.IsSmallScreenDevice())
         {
             GetComponent<RectTransform>().anchoredPosition = smallScreenDevicePosition;
         }
    }
}

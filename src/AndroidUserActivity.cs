/*
 * Builds an Android send intent that carries an image file and a text message, using Unity's Java
 * bridge, and starts it from the activity Unity runs in so another app can receive the share.
 */
using UnityEngine;

public class AndroidUserActivity {
	#region Exposed methods
	public static void ShareImage(string message, string imagePath, string url)
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);
		// The MIME type is always JPEG, whatever the file's real format.
		intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");

        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The launching activity is read from UnityPlayer's static currentActivity field.
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        
		currentActivity.Call("startActivity", intentObject);
	}
	#endregion
}

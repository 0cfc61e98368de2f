/*
 * Static wrappers that pass image-sharing and logging calls to native functions linked into the
 * iOS player through __Internal, so they resolve only in an iOS build. The class derives from
 * MonoBehaviour but keeps no state.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class IOSUserActivity : MonoBehaviour
{
    [DllImport("__Internal", EntryPoint = "_ShareImageByPath")]
    private static extern void _ShareImageByPath(string message, string imagePath);
    [DllImport("__Internal", EntryPoint = "_ShareImageByBytes")]
    private static extern void _ShareImageByBytes(string message, byte[] imageBytes, int imageBytesLength, string url);
	[DllImport("__Internal", EntryPoint = "_Log")]
	private static extern void _Log(string message);

    public static void ShareImageByPath(string message, string imagePath)
    {
        _ShareImageByPath(message, imagePath);
    }

    public static void ShareImageByBytes(string message, byte[] imageBytes, int imageBytesLength, string url)
    {
        _ShareImageByBytes(message, imageBytes, imageBytesLength, url);
    }

	public static void Log(string message)
	{
		_Log(message);
	}
}

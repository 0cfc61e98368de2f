/*
 * Declares native ad callback shapes, with and without an error string, where internal ones carry
 * an int unique id, plus a validation callback taking a bool.
 */
namespace AudienceNetwork
{
    public delegate void FBNativeAdBridgeCallback();

    public delegate void FBNativeAdBridgeErrorCallback(string error);

    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);

    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
    public delegate void FBNativeAdHandlerValidationCallback(bool success);
}

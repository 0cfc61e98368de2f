/*
 * Scene component that holds the app ids and the running version, and exposes the last awakened
 * instance as Instance. appId always returns the Android id.
 */
using Welnora.Rush;
using UnityEngine;

namespace Welnora.Rush.Utils
{
    public class UpdateCheckerConfig : MonoBehaviour
    {
        public static UpdateCheckerConfig Instance { get; private set; }

        const string BundleVersion = "BundleVersion";
        public string IosAppId;
        public string AndroidAppId;
        public string Version;

        public string appId
        {
            get { return AndroidAppId; }
        }

        void Awake()
        {
            Instance = this;
            // Replaces any inspector value with CurrentBundleVersion on Awake, so readers must
            // wait until after Awake.
            Version = CurrentBundleVersion.version;
        }
    }
}

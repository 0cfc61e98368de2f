using UnityEngine;

namespace Welnora.Core.Utils {
    /// <summary>
    /// Loads the prefabs Util.Create instantiates, from Resources.
    /// </summary>
    public class ResourceManager {
        public static readonly ResourceManager instance = new ResourceManager();

        public Object LoadResource(string name) {
            return Resources.Load(name);
        }
    }
}

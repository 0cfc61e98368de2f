namespace Welnora.Rush.Skin
{
  using Welnora.Rush.Gameplay;

  using UnityEngine;

  public class ResolutionBasedIniter : MonoBehaviour
  {
    private const string UIRersourcesSD = "UI/UIResourcesSD";
    private const string UIRersourcesHD = "UI/UIResourcesHD";
    private const string SkinItemsHD = "Skins/SkinItemsHD";
    private const string SkinItemsSD = "Skins/SkinItemsSD";

    /// <summary>
    /// Loads exactly one set of skins and UI resources, SD or HD, based on the device. Both sets
    /// must exist under Resources.
    /// </summary>
    private void Awake()
    {
      if (MainLevelProvider.IsSDDevice()) {
                Instantiate(Resources.Load(SkinItemsSD));
                Instantiate(Resources.Load(UIRersourcesSD));
      }
      else {
                Instantiate(Resources.Load(SkinItemsHD));
                Instantiate(Resources.Load(UIRersourcesHD));
      }
    }
  }
}

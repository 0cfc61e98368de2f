/*
 * On awake, instantiates the skin items and UI resources prefabs from Resources, choosing the SD
 * or HD pair by MainLevelProvider.IsSDDevice. In both branches the skin items are created before
 * the UI resources.
 */
namespace Welnora.Rush.Skin
{
  using Welnora.Rush.Gameplay;

  using UnityEngine;

  public class ResolutionBasedIniter : MonoBehaviour
  {
    private const string UIResourcesSD = "UI/UIResourcesSD";
    private const string UIResourcesHD = "UI/UIResourcesHD";
    private const string SkinItemsHD = "Skins/SkinItemsHD";
    private const string SkinItemsSD = "Skins/SkinItemsSD";

    private void Awake()
    {
      if (MainLevelProvider.IsSDDevice()) {
                Instantiate(Resources.Load(SkinItemsSD));
                Instantiate(Resources.Load(UIResourcesSD));
      }
      else {
                Instantiate(Resources.Load(SkinItemsHD));
                Instantiate(Resources.Load(UIResourcesHD));
      }
    }
  }
}

/*
 * Overrides the sorting order of the SpriteRenderer on the same object and can put it back. The
 * first SetOrderInLayer call caches the renderer and its original order. OnDespawned restores that
 * order and removes this component.
 */
using UnityEngine;

public class OrderInLayerChanger : MonoBehaviour
{
    public const string SetOrderInLayerMessage
        = "SetOrderInLayer";

    public const string ResetOrderAndRemoveComponentMessage
        = "ResetOrderAndRemoveComponent";

    private SpriteRenderer _renderer;
    private int _defaultOrder;

    public void SetOrderInLayer(int orderInlayer)
    {
        if(this._renderer == null)
        {
            this._renderer = this.GetComponent<SpriteRenderer>();
            this._defaultOrder = this._renderer.sortingOrder;
        }
        this._renderer.sortingOrder = orderInlayer;
    }

    /// <summary>
    /// Both this method and OnDespawned need SetOrderInLayer to have run first, because only that
    /// method fills _renderer.
    /// </summary>
    public int GetOrderInLayer()
    {
        return this._renderer.sortingOrder;
    }

    public void OnDespawned()
    {
        this._renderer.sortingOrder = this._defaultOrder;
        Destroy(this);
    }
}

/*
 * Turns Collider2D components on or off across whole object hierarchies. A hierarchy's colliders
 * are enabled when any Renderer in it is visible to a camera.
 */
using System.Collections.Generic;

using UnityEngine;

public static class ScreenRenderingOptimizer
{
    static bool Visible(GameObject item)
    {
        var renderer = item.GetComponent<Renderer>();
        if (renderer && renderer.isVisible) return true;

        foreach (Transform t in item.transform)
            if (Visible(t.gameObject)) return true;

        return false;
    }

    static void EnableColliders(GameObject item, bool enable = true)
    {
        foreach (var collider in item.GetComponents<Collider2D>())
            collider.enabled = enable;

        foreach (Transform t in item.transform)
            EnableColliders(t.gameObject, enable);
    }

    public static void UpdateColliders(List<GameObject> gameobjects)
    {
        int count = gameobjects.Count;
        // Walks the list backwards, so removing null or destroyed entries does not shift the
        // indices still to be visited.
        while (count-- > 0)
        {
            var go = gameobjects[count];
            if (go == null) gameobjects.RemoveAt(count);
            else EnableColliders(go, Visible(go));
        }       
    }
}

/*
 * Thin wrapper that treats a GameObject and its Transform as a 2D element. Child, parent, clone,
 * size and bounds queries forward to Util with this object's GameObject. The position, depth and
 * scale properties each write selected components of local or world position, or of local scale,
 * and keep the rest.
 */
using System.Collections.Generic;

using UnityEngine;
using Welnora.Core.Utils;

public class Primitive2D : MonoBehaviour
{
    public GameObject getChild(string name)
    {
        return Util.GetChild(gameObject, name);
    }

    public Element getChild<Element>(string name) where Element : Component
    {
        return Util.GetChild<Element>(gameObject, name);
    }

    public void addChild(GameObject child, bool preserveWorldPosition = false)
    {
        Util.AddChild(gameObject, child, preserveWorldPosition);
    }

    public void addChild(Primitive2D child, bool preserveWorldPosition = false)
    {
        addChild(child.gameObject, preserveWorldPosition);
    }

    public void addChildren(List<GameObject> children, bool preserveWorldPosition = false)
    {
        Util.AddChildren(gameObject, children, preserveWorldPosition);
    }

    /// <summary>
    /// Adds each child through the Primitive2D overload, which passes that child's GameObject to
    /// Util.AddChild.
    /// </summary>
    public void addChildren(List<Primitive2D> children, bool preserveWorldPosition = false)
    {
        children.ForEach(child =>
                                {
                                    addChild(child, preserveWorldPosition);
                                });
    }

    public GameObject parent
    {
        get
        {
            return Util.GetParent(gameObject);
        }
    }

    public Element clone<Element>() where Element : Component
    {
        return Util.Clone<Element>(gameObject);
    }

    /// <summary>
    /// Virtual, so subclasses may override it; width and height read it on every access and pick up
    /// any override.
    /// </summary>
    public virtual Vector2 size
    {
        get
        {
            return Util.GetBoxSize(gameObject);
        }
    }

    public virtual Bounds bounds
    {
        get
        {
            return Util.GetRenderBounds(gameObject);
        }
    }

    public float width
    {
        get
        {            
            return size.x;
        }
    }

    public float height
    {
        get
        {            
            return size.y;
        }
    }

	/// <summary>
	/// 2D view of localPosition. The setter keeps the existing local z, so assigning a Vector2
	/// never changes the z value.
	/// </summary>
	public Vector2 position
    {
        get
        {
            return transform.localPosition;
        }

        set
        {
            transform.localPosition = new Vector3(value.x, value.y, transform.localPosition.z);
        }
    }

    /// <summary>
    /// Same as position, but in world space. Setting it keeps the current world z.
    /// </summary>
    public Vector2 GlobalPosition
    {
        get
        {
            return transform.position;
        }

        set
        {
            transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
    }

    /// <summary>
    /// Setting x builds a new position from the new x and the current local y, and goes through the
    /// position setter, which keeps z.
    /// </summary>
    public float x
    {
        get
        {
            return transform.localPosition.x;
        }

        set
        {
            position = new Vector2(value, transform.localPosition.y);
        }
    }

    public float y
    {
        get
        {
            return transform.localPosition.y;
        }

        set
        {
            position = new Vector2(transform.localPosition.x, value);
        }
    }

    /// <summary>
    /// Local z. Setting it leaves local x and y unchanged.
    /// </summary>
    public float z
    {
        get
        {
            return transform.localPosition.z;
        }

        set
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, value);
        }
    }

    /// <summary>
    /// World-space z, unlike the local z above. Setting it leaves world x and y as they are.
    /// </summary>
    public float Z
    {
        get
        {
            return transform.position.z;
        }

        set
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, value);
        }
    }

    /// <summary>
    /// Writes only the x component of localScale, and ScaleY does the same for y. These differ from
    /// position, which uses localPosition.
    /// </summary>
    public float ScaleX
    {
        get
        {
            return transform.localScale.x;
        }
        set
        {
            transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z);
        }
    }

    public float ScaleY
    {
        get
        {
            return transform.localScale.y;
        }
        set
        {
            transform.localScale = new Vector3(transform.localScale.x, value, transform.localScale.z);
        }
    }

}

/*
 * Static helpers for working with GameObject hierarchies. They find children by name and return
 * one of their components, reparent objects, and instantiate prefabs loaded through
 * ResourceManager. They also clone an object in place under the same parent and measure sizes from
 * colliders and renderers. The GetChild extensions are what BubbleScript and BoardCreator use to
 * find named children.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Welnora.Core.Utils {
    public static class Util {

        /* comparison methods */
        public class CompareX : IComparer<GameObject> {
            /// <summary>
            /// Orders by world x, ascending. Equal x gives 0, and the last branch is reached only
            /// when a comparison involves NaN.
            /// </summary>
            public int Compare(GameObject one, GameObject two) {
                if (one.transform.position.x > two.transform.position.x)
                    return 1;
                else if (one.transform.position.x == two.transform.position.x)
                    return 0;
                else if (one.transform.position.x < two.transform.position.x)
                    return -1;
                else
                    return 0;
            }
        }

        /* path */
        static string FullPath(GameObject go) {
            // Builds the slash-separated hierarchy path recursively from the root, for example
            // "Board/Gems/Gem".
            return go.transform.parent == null ? go.name : FullPath(go.transform.parent.gameObject) + '/' + go.name;

        }

        /* parent methods */
        public static GameObject GetParent(GameObject gameObject) {
            // A root object has no parent, so this throws a NullReferenceException for it.
            return gameObject.transform.parent.gameObject;
        }

        /* child methods */
        public static Element GetChild<Element>(this GameObject parent, string name) where Element : Component {
            GameObject child = GetChild(parent, name);
            // Returns null when the child is missing or lacks the requested component.
            return child ? child.GetComponent<Element>() : null;
        }

        /* return a child by name */
        public static GameObject GetChild(this GameObject parent, string name) {
            // Transform.Find searches only below parent and also accepts a slash-separated path
            // such as "A/Text".
            Transform obj = parent.transform.Find(name);
            return obj ? obj.gameObject : null;
        }

        public static void AddChildren(GameObject parent, List<GameObject> children, bool preserveWorldPosition = false) {
            foreach (GameObject child in children)
                AddChild(parent, child, preserveWorldPosition);
        }

        /* add a child to a parent */
        public static void AddChild(GameObject parent, GameObject child, bool preserveWorldPosition = false) {
            // With the default false, the child keeps its local position, rotation and scale under
            // the new parent instead of its world pose.
            child.transform.SetParent(parent.transform, preserveWorldPosition);
        }

        public static Element Create<Element>(string prefabName, string name = null) where Element : Component {
            return Create(prefabName, name).GetComponent<Element>();
        }

        /* create an object by name */
        public static GameObject Create(string prefabName, string name = null) {
            // The as-cast yields null when the loaded resource is not a GameObject, which is
            // turned into an explicit exception.
            GameObject gameObject = GameObject.Instantiate(ResourceManager.instance.LoadResource(prefabName)) as GameObject;
            if (gameObject == null) {
                throw new UnityException("The resource '" + prefabName + "' is not a GameObject");
            }
            // Naming after the prefab by default drops the "(Clone)" suffix Instantiate adds.
            gameObject.name = name != null ? name : prefabName;
            return gameObject;
        }

        public static GameObject Clone(GameObject gameObject) {
            // Instantiate without a parent gives the copy the original's world pose. Reparenting
            // with preserveWorldPosition false then treats those values as local, so the next
            // three lines restore the original's local pose.
            GameObject clone = GameObject.Instantiate(gameObject);
            clone.name = gameObject.name;
            AddChild(GetParent(gameObject), clone);
            clone.transform.localPosition = gameObject.transform.localPosition;
            clone.transform.localScale = gameObject.transform.localScale;
            clone.transform.localRotation = gameObject.transform.localRotation;
            return clone;
        }

        public static Element Clone<Element>(GameObject gameObject) where Element : Component {
            return Clone(gameObject).GetComponent<Element>();
        }


        /* size methods */
        public static Vector2 GetBoxSize(GameObject gameObject) {
            BoxCollider2D collider = gameObject.GetComponent<BoxCollider2D>();
            if (collider == null) {
                throw new Exception("Missing BoxCollider2D component");
            }
            Vector2 size = collider.size;
            // Only this object's own scale is applied, not its parents': size (1, 2) with scale
            // (2, 0.5) gives (2, 1).
            size.Scale(gameObject.transform.localScale);
            return size;
        }

        public static Vector2 GetRenderSize(GameObject gameObject) {
            SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
            if (renderer == null) {
                throw new Exception("Missing SpriteRenderer component");
            }
            // Renderer bounds are a world-space axis-aligned box, so rotation and all parent
            // scales are already included.
            Vector2 size = renderer.bounds.size;
            return size;
        }

        public static Bounds GetRenderBounds(GameObject gameObject) {
            // An object without a Renderer contributes a zero-size box at its position, so empty
            // containers still pull their pivot into the result. Children are merged recursively.
            Bounds current = gameObject.GetComponent<Renderer>() != null ? gameObject.GetComponent<Renderer>().bounds : new Bounds(gameObject.transform.position, Vector3.zero);
            foreach (Transform child in gameObject.transform) {
                current.Encapsulate(GetRenderBounds(child.gameObject));
            }
            return current;
        }

        public static List<Transform> GetChildList(Transform parent) {
            // Returns a snapshot, so callers can reparent or destroy the listed children while
            // looping over it.
            List<Transform> childList = new List<Transform>();
            foreach (Transform child in parent) {
                childList.Add(child);
            }
            return childList;
        }
    }
}

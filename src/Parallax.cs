/*
 * Groups objects into indexed child containers under a root that follows a camera container. Every
 * layer after the first also shifts horizontally against the camera's x.
 */
using System.Collections.Generic;


using UnityEngine;

public class Parallax : MonoBehaviour
{
    public Primitive2D cameraContainer;

    public float parallaxFactor;

    private List<Primitive2D> containers = new List<Primitive2D>();

    public void AddObject(GameObject objectToAdd, int index)
    {
        while (containers.Count <= index)
        {
            Primitive2D container = new GameObject().AddComponent<Primitive2D>();
            container.transform.parent = gameObject.transform;
            containers.Add(container);
        }
        objectToAdd.transform.parent = containers[index].transform;
    }

    void Update()
    {
        transform.position = cameraContainer.transform.position;

        // Layer 0 is skipped, so it moves with the camera. With factor 2, layer 1 is placed at
        // -x/2 and layer 2 at -x/4.
        for (var i = 1; i < containers.Count; i++)
        {
            containers[i].x = (-cameraContainer.x /(parallaxFactor * i));
        }
    }
}

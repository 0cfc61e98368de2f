/*
 * Gives this object's SpriteRenderer, cached in Awake, a sprite looked up by the inspector-set
 * resource name at Start.
 */
using UnityEngine;

[RequireComponent(typeof (SpriteRenderer))]
public class SpriteSetterForSD : MonoBehaviour
{
	public UIResourceName _resourceName;

	private SpriteRenderer _renderer;

	private void Awake()
	{
		_renderer = GetComponent<SpriteRenderer>();
	}

	private void Start()
	{
		_renderer.sprite = UIResourceManager.Instance.GetSpriteByName(_resourceName);
	}

}

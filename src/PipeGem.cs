/*
 * Shrinks its object to zero scale over 0.3 seconds and then destroys it, while a despawn destroys
 * it at once.
 */
using UnityEngine;
using DG.Tweening;

public class PipeGem : MonoBehaviour
{
    private Animator _animator;

    private void Start()
    {
        _animator = GetComponent<Animator>();
    }

    public void Hide()
    {
        transform.DOScale(0f, 0.3f).OnComplete(()=> { OnHideFinish();});
    }

    public void OnHideFinish()
    {
        Destroy(gameObject);
    }

    public void OnDespawned()
    {
        Destroy(gameObject);
    }
}

/*
 * A pooled board tile view that pops in, can be darkened when passed, and keeps a child copy of
 * its sprite as the dark image. OnSpawned builds that dark child once, restores the light sprite
 * and hides the dark child. OnEnable plays the fade and scale-in only if OnDespawned has cleared
 * _isAlive since the last time. Darken and OnEnable kill the tracked tween before starting a new
 * one.
 */
using Welnora.Rush.Gameplay;
using Welnora.Rush.Managers;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine;

public class TileView : View
{
    public Sprite lightSprite;
    public Sprite darkSprite;
    public GameObject darkImageObject;

    private bool _isAlive;
    private Tween _tween;

    public void Lighten()
    {
        _view.sprite = lightSprite;
        _view.color = new Color(_view.color.r, _view.color.g, _view.color.b, 1f);
    }

    public void OnEnable()
    {
        KillTween();
        if (!_isAlive)
        {
            TileFadeIn();
            _isAlive = true;
        }
    }

    private void TileFadeIn()
    {
        // Tiles grow to scale 1.7 instead of 1 when IsSDDevice returns true.
        float scale = MainLevelProvider.IsSDDevice() ? 1.7f : 1;
        _view.color = new Color(_view.color.r, _view.color.g, _view.color.b, 0f);
        _tween = _view.DOFade(1f, 0.12f)
            .OnComplete(() => _view.color = new Color(_view.color.r, _view.color.g, _view.color.b, 1f));
        // Scaling starts from zero on x and y, so the tile pops out of a point.
        transform.localScale = new Vector3(0f, 0f, 1f);
        transform.DOScale(new Vector3(scale, scale, 1f), 0.2f);
    }

    public void Darken()
    {
        KillTween();
        darkImageObject.SetActive(true);
        // The dark child is active at this point, so fading the light sprite to 0 leaves the dark
        // sprite showing.
        _tween = _view.DOFade(0f, 0.05f);
    }

    private void KillTween()
    {
        if (_tween != null)
        {
            _tween.Kill();
        }
    }

    private void CreateDarkTileImage()
    {
        // Clones the View child, so the copy keeps its components; only the sprite and alpha are
        // changed below.
        darkImageObject = Instantiate(_view.gameObject);
        darkImageObject.name = "DarkView";
        darkImageObject.transform.parent = transform;
        darkImageObject.transform.localScale = new Vector3(1, 1, 1);
        darkImageObject.transform.localPosition = new Vector3(_view.transform.localPosition.x, _view.transform.localPosition.y, 0.0001f);
        SpriteRenderer renderer = darkImageObject.GetComponent<SpriteRenderer>();
        renderer.sprite = darkSprite;
        renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, 1f);
    }

    public void OnSpawned()
    {
        if (darkImageObject == null)
        {
            CreateDarkTileImage();
        }
        Lighten();
        // The position is set again on every spawn, keeping the dark child aligned with the view
        // and at a small z offset.
        darkImageObject.transform.localPosition = new Vector3(_view.transform.localPosition.x, _view.transform.localPosition.y, 0.000001f);
        darkImageObject.SetActive(false);
    }

    public void OnDespawned()
    {
        KillTween();
        _isAlive = false;
    }

    void OnDestroy()
    {
        KillTween();
    }
}

/*
 * Shows a floating "+N" gem reward. Show finds the icon sprite and two text meshes under this
 * object and writes the count into both. It then runs several DOTween tweens at once. The object
 * rises by MoveDistance over Duration and deactivates itself when the rise ends. The icon starts
 * fading after a third of Duration, while the text and its shadow fade in, hold and fade out.
 */
using Welnora.Core.Utils;
using DG.Tweening;
using UnityEngine;

public class GemFloater : MonoBehaviour
{
    private const float MoveDistance = 2;
    private const float Duration = 1;

    private TextMesh _text;
    private TextMesh _shadow;
    private SpriteRenderer _renderer;

    public void Show(int gemCount)
    {
        _renderer = gameObject.GetChild<SpriteRenderer>("Icon");
        _text = gameObject.GetChild<TextMesh>("GemCount");
        _shadow = gameObject.GetChild<TextMesh>("GemCountShadow");

        _text.text = "+" + gemCount;
        _shadow.text ="+" + gemCount;

        _renderer.DOFade(0, Duration).SetDelay(Duration / 3f);

        // Both texts start fully transparent so the alpha tweens below fade them in from zero.
        _text.color = new Color(_text.color.r, _text.color.g, _text.color.b, 0);
        _shadow.color = new Color(_shadow.color.r, _shadow.color.g, _shadow.color.b, 0);

        // The text reaches full alpha in 0.15 s, holds 0.4 s, then fades over 0.33 s, so it is
        // gone about 0.88 s in, before the 1 s rise ends.
        DOTween.To(() => 0f, newAlpha => _text.color = new Color(_text.color.r, _text.color.g, _text.color.b, newAlpha), 1f, 0.15f).OnComplete(()=>{
            DOTween.To(() => 1f, newAlpha => _text.color = new Color(_text.color.r, _text.color.g, _text.color.b, newAlpha), 0f, 0.33f).SetDelay(0.4f);
        });

        // The shadow follows the same timing but peaks at 0.75 alpha, so it stays lighter than the
        // text.
        DOTween.To(() => 0f, newAlpha => _shadow.color = new Color(_shadow.color.r, _shadow.color.g, _shadow.color.b, newAlpha), 0.75f, 0.15f).OnComplete(() => {
            DOTween.To(() => 0.75f, newAlpha => _shadow.color = new Color(_shadow.color.r, _shadow.color.g, _shadow.color.b, newAlpha), 0f, 0.33f).SetDelay(0.4f);
        });
        transform.DOMoveY(transform.position.y + MoveDistance, Duration).OnComplete(()=>gameObject.SetActive(false));
    }
}

/*
 * Level-end character buttons that start a one-shot reverse animation. The first click on either
 * button disables all popup parts, fires the animator trigger and plays the reverse sound, and
 * isEnabled then ignores further clicks until EnableAnimation resets it. SendPairReversedEvent
 * reverses the current skin pair in the game manager, and OnReverseAnimationEnded asks the popup
 * to replay.
 */
using System;
using Welnora.Rush.Managers;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Welnora.UI;

public class LevelEndCharactersScript : MonoBehaviour
{
    public Button btnHero;
    public Button btnEnemy;
    public LevelEndPopup popup;
    public Animator anim;
    private bool isEnabled;

    private void Start()
    {
        anim = GetComponent<Animator>();
        btnHero.onClick.AddListener(OnCharackterClick);
        btnEnemy.onClick.AddListener(OnCharackterClick);
        isEnabled = true;
    }

    private void OnCharackterClick()
    {
        if(!isEnabled){
            return;
        }
        
        isEnabled = false;

        popup.DisableAllPopup();
        
        // SD devices get their own trigger, so the animator controller needs both ReverseSd and
        // Reverse.
        if(MainLevelProvider.IsSDDevice())
        {
            anim.SetTrigger("ReverseSd");
        }
        else
        {
            anim.SetTrigger("Reverse");
        }
        
        AudioPlayer.Instance.PlaySound(GameSound.Reverse);
    }

    public void SendPairReversedEvent()
    {
        GameManager.Instance.ReversePair(SkinManager.Instance.CurrentSkinPair);
    }

    public void FlipHeroImage()
    {

    }

    public void FlipEnemyImage()
    {

    }

    public void EnableAnimation()
    {
        isEnabled = true;
    }

    public void OnReverseAnimationEnded()
    {
        popup.Replay();
    }
}

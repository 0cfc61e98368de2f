/*
 * Plays the jump sound when this object's Button is clicked. It also forwards the
 * JumpingAnimationStarted and JumpingAnimationEnded animation events as C# events, whose empty
 * default handlers make invoking them safe with no subscribers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CharacterTapJumping : MonoBehaviour {

    public event Action JumpingAnimEnded = () => { };
    public event Action JumpingAnimStarted = () => { };

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        AudioPlayer.Instance.PlaySound(GameSound.CharackterJump);
    }

    //Animation Events
    void JumpingAnimationStarted() {
        JumpingAnimStarted();
    }

    void JumpingAnimationEnded()
    {
        JumpingAnimEnded();
    }
}

using UnityEngine;

/// <summary>
/// Plays the sound of a named player animation until that animation ends.
/// </summary>
public class PlayerAnimation : MonoBehaviour
{
    [SerializeField] private AudioSource AU;
    private string playingAnimation;

    public void PlayAnimation(string animationName, AudioClip clip)
    {
        playingAnimation = animationName;
        AU.clip = clip;
        AU.Play();
    }

    public void EndAnimation(string animationName)
    {
        if (playingAnimation == animationName)
        {
            playingAnimation = null;
            AU.Stop();
        }
    }
}

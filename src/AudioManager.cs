/*
 * Plays the tap, success and fail clips as one-shots through this object's AudioSource. Start puts
 * the instance in a static field so other scripts can call it without holding a reference.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager audioManager;

    public AudioClip tapSound;
    public AudioClip successSound;
    public AudioClip failSound;

    private AudioSource audioSourceObject;

    void Start()
    {
        audioManager = this;
        audioSourceObject = GetComponent<AudioSource>();
    }

    public void playTapSound()
    {
        audioSourceObject.PlayOneShot(tapSound);
    }

    public void playSuccessSound()
    {
        audioSourceObject.PlayOneShot(successSound);
    }

    public void playFailSound()
    {
        audioSourceObject.PlayOneShot(failSound);
    }
}

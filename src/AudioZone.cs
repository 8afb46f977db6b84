/*
 * Plays the audio source at random intervals. Each Tick adds elapsed time; once it reaches the
 * current delay, the sound plays, the timer resets and a new delay is drawn between minDelay and
 * maxDelay.
 */
using UnityEngine;

public class AudioZone : MonoBehaviour
{
    [SerializeField]
    AudioSource audioSource;

    float timer;
    float curDelay;
    [SerializeField]
    protected float minDelay = 3f;
    [SerializeField]
    protected float maxDelay = 10f;

    public virtual void PlaySound()
    {
        audioSource.Play();
    }

    public void Tick(float deltaTime)
    {
        timer += deltaTime;
        // curDelay starts at 0, so the first Tick always plays.
        if (timer >= curDelay)
        {
            PlaySound();
            timer = 0f;
            curDelay = Random.Range(minDelay, maxDelay);
        }
    }
}

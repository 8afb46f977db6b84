/*
 * Plays the game's music and sound effects from clip arrays, finding each clip by a fragment of
 * its name. It uses one source for background music, one extra in-game layer, and one for one-shot
 * effects. Distance-graded effects choose a source from distancedAudios by comparing the caller's
 * distance with each entry's threshold. Permanent sources are fed by other objects that write
 * their current distance into a shared list each frame, and LateUpdate turns the smallest of those
 * distances into a volume. The final win or lose sound first stops every active audio source and
 * then plays after a short delay.
 */
using System.Collections.Generic;
using UnityEngine;
using Farming;

[System.Serializable]
public class DistancedAudioSource
{
    public AudioSource audioSource;
    public float distance;
    public float volume;
}

[System.Serializable]
public class PermanentAudioSource
{
    public AudioSource audioSource;
    public float maxVolume;
    public float maxDistance = 100;
    public List<float> distances = new List<float>();
}

public class AudioManager : Controller
{
    public AudioSource backgroundAudioSource;
    public AudioSource bonusInGameAudioSource;
    public AudioSource otherAudioSource;

    public AudioClip[] backgroundClips;
    public AudioClip[] clips;

    public DistancedAudioSource[] distancedAudios;
    public PermanentAudioSource[] permanentAuidoSources;

    public float volumeInGame = 0.5f;
    public float volumeInMenu = 0.8f;

    public float delayBeforeFinalSound = 0.3f;

    /// <summary>
    /// Empties every permanent source's distance list, so LateUpdate mutes each one until new
    /// distances arrive. Indices already handed out become out of range, so existing writers stop
    /// updating.
    /// </summary>
    public void ClearPermanentAudios()
    {
        for (int i = 0; i < permanentAuidoSources.Length; i++)
        {
            permanentAuidoSources[i].distances.Clear();
        }
    }

    void Start()
    {
        PlayIngameBackgroundSound();
    }

    float nearestDistance;
    /// <summary>
    /// Runs after all Update calls, so distances written in Update this frame are already in place.
    /// Starting from maxDistance clamps anything farther, which gives volume 0. Example:
    /// maxDistance 100, maxVolume 0.8 and nearest 25 give (1 - 0.25) * 0.8 = 0.6.
    /// </summary>
    void LateUpdate()
    {
        for (int i = 0; i < permanentAuidoSources.Length; i++)
        {
            if (permanentAuidoSources[i].distances.Count > 0)
            {
                nearestDistance = permanentAuidoSources[i].maxDistance;
                for (int j = 0; j < permanentAuidoSources[i].distances.Count; j++)
                {
                    if (permanentAuidoSources[i].distances[j] < nearestDistance)
                    {
                        nearestDistance = permanentAuidoSources[i].distances[j];
                    }
                }

                permanentAuidoSources[i].audioSource.volume = (1f - nearestDistance / permanentAuidoSources[i].maxDistance) * permanentAuidoSources[i].maxVolume;
            }
            else
            {
                permanentAuidoSources[i].audioSource.volume = 0;
            }
        }
    }

    public void PlayBackgroundSound(string soundName)
    {
        // Plays the first background clip whose name contains soundName. If none matches, the
        // current clip keeps playing.
        for (int i = 0; i < backgroundClips.Length; i++)
        {
            if (backgroundClips[i].name.Contains(soundName))
            {
                backgroundAudioSource.clip = backgroundClips[i];
                backgroundAudioSource.Play();
                break;
            }
        }
    }

    public void PlayMenuBackgroundSound()
    {
        PlayBackgroundSound("menu");
        backgroundAudioSource.volume = volumeInMenu;
    }

    public void PlayIngameBackgroundSound()
    {
        PlayBackgroundSound("ingame");
        backgroundAudioSource.volume = volumeInGame;
        bonusInGameAudioSource.Play();
        // The extra layer plays at half the in-game volume, so 0.5 gives 0.25.
        bonusInGameAudioSource.volume = volumeInGame * 0.5f;
    }

    public void StopBackgroundSound()
    {
        backgroundAudioSource.Stop();
    }

    public void PlaySound(string soundName)
    {
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name.Contains(soundName))
            {
                // PlayOneShot lets several effects overlap on the same source without cutting each
                // other off.
                otherAudioSource.PlayOneShot(clips[i]);
                break;
            }
        }
    }

    public void PlaySound(AudioClip sound)
    {
        otherAudioSource.PlayOneShot(sound);
    }

    public void PlayLockingDoorSound()
    {
        PlaySound("locking_door");
    }

    public void PlayTapSound()
    {
        PlaySound("tap");
    }

    public void PlayBuySound()
    {
        PlaySound("buy_button");
    }

    /// <summary>
    /// Takes the first clip matching soundName, then the first distancedAudios entry whose
    /// threshold is at least distance, so entries need rising thresholds. Example: with thresholds
    /// 10, 30 and 60, a distance of 25 selects the second entry, and a distance above 60 plays
    /// nothing.
    /// </summary>
    public void PlayDistancedSound(string soundName, float distance)
    {
        isFind = false;
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name.Contains(soundName))
            {
                for (int j = 0; j < distancedAudios.Length; j++)
                {
                    if (distance <= distancedAudios[j].distance)
                    {
                        distancedAudios[j].audioSource.PlayOneShot(clips[i]);
                        distancedAudios[j].audioSource.volume = distancedAudios[j].volume;
                        isFind = true;
                        break;
                    }
                }

                if (isFind)
                {
                    break;
                }
            }
        }
    }

    public void PlayElectricitySound(float distance)
    {
        PlayDistancedSound("electricity", distance);
    }

    public void PlayExplosionSound(float distance)
    {
        PlayDistancedSound("explosion", distance);
    }

    public void PlayObjectBreakSound(float distance)
    {
        PlayDistancedSound("object_break", distance);
    }

    public void PlayFinalSound(bool isWin)
    {
        StopAllAudioSource();

        if (isWin)
        {
            // Invoke finds the method by name, so these strings must match PlayWinSound and
            // PlayLoseSound. The delay runs on scaled time.
            Invoke("PlayWinSound", delayBeforeFinalSound);
        }
        else
        {
            Invoke("PlayLoseSound", delayBeforeFinalSound);
        }
    }

    void PlayWinSound()
    {
        PlaySound("win");
    }

    void PlayLoseSound()
    {
        PlaySound("lose");
    }

    public void StopAllAudioSource()
    {
        // FindObjectsOfType returns only active sources, and these include this manager's own
        // background and effect sources.
        AudioSource[] source = FindObjectsOfType<AudioSource>();

        for (int i = 0; i < source.Length; i++)
        {
            source[i].Stop();
        }
    }

    bool isFind;
    private void Update()
    {
        // Every left mouse press anywhere plays the tap sound.
        if (Input.GetMouseButtonDown(0))
        {
            PlayTapSound();
        }
    }
}

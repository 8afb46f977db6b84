/*
 * Feeds one object's distance from the camera into a permanent audio source of the AudioManager.
 * It reserves an index in that source's distance list at Start, then overwrites that entry with
 * the current distance every frame.
 */
using UnityEngine;
using Farming;

public class ExamplePermanentAudio : MonoBehaviour
{
    public int tagetPermanentAudioId;

    public int idInAudio = -1;

    AudioManager audioManager;
    Transform cameraMainTransform;

    // Start is called before the first frame update
    void Start()
    {
        cameraMainTransform = Camera.main.transform;
        audioManager = Farming.MainController.instance.GetController<AudioManager>();
        AddAudioEngine();
    }

    void AddAudioEngine()
    {
        idInAudio = audioManager.permanentAuidoSources[tagetPermanentAudioId].distances.Count;
        audioManager.permanentAuidoSources[tagetPermanentAudioId].distances.Add(100);
    }

    // Update is called once per frame
    void Update()
    {
        SetAudioDistance();
    }

    public void SetAudioDistance()
    {
        // After ClearPermanentAudios empties the list, the index is out of range, so this object
        // stops contributing and does not register again.
        if (audioManager.permanentAuidoSources[tagetPermanentAudioId].distances.Count - 1 >= idInAudio)
        {
            audioManager.permanentAuidoSources[tagetPermanentAudioId].distances[idInAudio] = (transform.position - cameraMainTransform.position).magnitude;
        }
    }
}

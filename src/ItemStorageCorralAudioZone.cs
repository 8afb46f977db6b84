/*
 * Plays the corral sound only while the storage holds products, and shortens the maximum random
 * delay as the storage fills.
 */
using UnityEngine;

public class ItemStorageCorralAudioZone : AudioZone
{
    [SerializeField]
    ItemStorage corralItemStorage;

    float startMaxDelay;
    float maxReduceCoef = 0.3f;

    private void Start()
    {
        startMaxDelay = maxDelay;
    }

    public override void PlaySound()
    {
        if(corralItemStorage.GetProductCount() > 0)
        {
            float value = corralItemStorage.GetProductCount();
            float max = corralItemStorage.maxProductCount;

            value /= max;

            // Example: startMaxDelay 10 with a full storage gives 10 - 10*0.3*1 = 7; half full
            // gives 8.5.
            maxDelay = startMaxDelay - startMaxDelay * maxReduceCoef * value;

            base.PlaySound();
        }       
    }
}

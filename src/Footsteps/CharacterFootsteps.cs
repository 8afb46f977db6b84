/*
 * Plays a random footstep clip each time the distance covered, taken as the absolute speedByPlayer
 * times frame time, reaches distanceBetweenSteps; at 3.6 per second and 1.8 a step, that is two
 * steps a second.
 */
using UnityEngine;

namespace Footsteps
{
    public class CharacterFootsteps : MonoBehaviour
    {
        public float speedByPlayer;

        [SerializeField]
        private AudioSource audioSource;
        [SerializeField]
        private AudioClip[] footsteps = new AudioClip[0];
        [SerializeField]
        private float distanceBetweenSteps = 1.8f;

        private float traveledDistance;

        private void Update()
        {
            traveledDistance += Mathf.Abs(speedByPlayer) * Time.deltaTime;

            if (traveledDistance >= distanceBetweenSteps)
            {
                // Resetting to zero drops any overshoot past the step distance.
                traveledDistance = 0f;
                PlayFootstep();
            }
        }

        private void PlayFootstep()
        {
            if (audioSource && footsteps.Length > 0)
            {
                audioSource.PlayOneShot(footsteps[Random.Range(0, footsteps.Length)]);
            }
        }
    }
}

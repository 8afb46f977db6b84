/*
 * Once enabled, pushes a train and its carriages forward with impulses every physics step and
 * sounds the horn at random intervals.
 */
using UnityEngine;
using System.Collections;

public class Train : MonoBehaviour {
   
    bool startMove;

    public Rigidbody train;
    public Rigidbody[] carriages;

    public float speed;
    public int counter;

    public AudioSource horn;

    private bool hornReady = true;
    public float heightCoof = 0.3f;

    private void Update()
    {
        // The coroutine clears hornReady at once, so only one horn timer runs at a time.
        if (hornReady)
        {
            StartCoroutine (cr_horn());
        }
    }

    private void FixedUpdate()
    {
        if (startMove && train != null)
        {
            train.AddForce(Vector3.forward * speed, ForceMode.Impulse);
            train.AddForce(Vector3.down, ForceMode.Impulse);

            foreach (Rigidbody carriage in carriages)
            {
                carriage.AddForce(Vector3.forward * speed, ForceMode.Impulse);

                // counter cycles 0 to 10, so carriages get the downward impulse once every eleven
                // steps, while the engine gets it every step.
                if(counter == 10)
                    carriage.AddForce(Vector3.down, ForceMode.Impulse);
            }
            counter++;

            if (counter > 10)
                counter = 0;
        }
    }

    IEnumerator cr_horn ()
    {
        hornReady = false;
        // Integer Random.Range excludes its maximum, so the wait is 3 or 4 seconds.
        yield return new WaitForSeconds(Random.Range(3, 5));
        horn.Play();
        hornReady = true;
    }

    private void OnEnable()
    {
        startMove = true;
    }
}

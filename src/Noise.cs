/*
 * Gives a smoothly drifting value of about -1 to 1 by moving a random point diagonally across
 * Perlin noise at speed units per second; call Update once per frame.
 */
using System;
using UnityEngine;

internal class Noise
{
    private Vector2 seed;

    private float speed;

    public Noise(float speed)
    {
        this.seed = new Vector2(UnityEngine.Random.value, UnityEngine.Random.value);
        this.speed = speed;
    }

    public float Update()
    {
        this.seed += Vector2.one * this.speed * Time.deltaTime;
        return Mathf.PerlinNoise(this.seed.x, this.seed.y) * 2f - 1f;
    }
}

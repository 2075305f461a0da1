/*
 * Makes a sprite wander from a random start point while its GameObject is enabled, nudging it
 * forward every 0.025 seconds and turning it now and then; disabling stops the walk and returns it
 * to the origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class roach : MonoBehaviour {

    public tk2dSprite sprite;
    public tk2dSpriteAnimator spriteAnimator;
    public float speed;
    public float life;
    public float spawnRange;

    Transform movingTransform;
    int x;
    float l;

    void OnEnable()
    {
        movingTransform = sprite.transform;
        StartCoroutine("moveAround");
        spriteAnimator.Play("roach");
    }

    IEnumerator moveAround()
    {
        reset();
        x = 0;
        l = life + Random.Range(-life, life) * 30;
        while (true)
        {
            x++;
            // Every 20th step, about every half second, it turns by a whole number of degrees from
            // −30 to 29.
            if (x % 20 == 0)
            {
                movingTransform.Rotate(0, 0, Random.Range(-30, 30), Space.Self);
            }

            movingTransform.Translate(transform.up * Random.Range(0.0f, speed));

            yield return new WaitForSeconds(0.025f);
        }
    }

    void reset()
    {
        // Starts between 0 and spawnRange on x and y, facing a random whole-degree heading from 0
        // to 359.
        movingTransform.localPosition = new Vector3(Random.Range(0, spawnRange), Random.Range(0, spawnRange), 0);
        movingTransform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 360));
    }

    void OnDisable()
    {
        StopCoroutine("moveAround");
        sprite.transform.localPosition = Vector3.zero;
        spriteAnimator.Stop();
    }
}

/*
 * Bobs this object up and down between points one unit above and below its starting position,
 * moving at two units per second of scaled time.
 */
using System;
using UnityEngine;

[Serializable]
public class updownballsBox1 : MonoBehaviour
{
    public Vector3 upperTarget;

    public Vector3 downTarget;

    public bool isItUping;

    public virtual void Start()
    {
        isItUping = true;
        // Both targets are fixed from the original position, before the random shift below.
        upperTarget = transform.position + new Vector3(0, 1, 0);
        downTarget = transform.position + new Vector3(0, -1, 0);
        // The random offset of -1 to 1 keeps the starting height between the two targets.
        var y = transform.position.y + UnityEngine.Random.Range(-1f, 1f);
        var pos = transform.position;

        pos.y = y;

       
        transform.position = pos;
    }

    public virtual void Update()
    {
        if (isItUping)
        {
            transform.position = Vector3.MoveTowards(transform.position, upperTarget, Time.deltaTime * 2);
            // MoveTowards stops exactly on the target instead of overshooting, so this equality
            // test succeeds and the direction flips.
            if (transform.position == upperTarget)
            {
                isItUping = false;
            }
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, downTarget, Time.deltaTime * 2);
            if (transform.position == downTarget)
            {
                isItUping = true;
            }
        }
    }

    public virtual void Main()
    {
    }
}

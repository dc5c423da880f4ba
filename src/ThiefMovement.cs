/*
 * It moves the object straight toward the player at speed units per second, but only while the
 * player is within maxDist. hAxis and vAxis are set to the signs of the direction, so an
 * AnimationController can face the thief. Its own Update calls only Movement, so no input axes are
 * read.
 */
using UnityEngine;

public class ThiefMovement : MovementController
{
    public Transform player;
    public float maxDist = 3;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Movement();
    }

    protected override void Movement()
    {
        // The Vector2 distance ignores z. Assigning the Vector2 result back to the position sets z
        // to 0.
        if (Vector2.Distance(transform.position, player.position) <= maxDist)
        {
            transform.position = Vector2.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
            UpdateAxis();
        }
        
    }

    /// <summary>
    /// When the coordinates are equal, that axis keeps its last value. It starts at 0.
    /// </summary>
    protected override void UpdateAxis()
    {
        if (transform.position.x < player.position.x)
        {
            hAxis = 1;
        }
        else if (transform.position.x > player.position.x)
        {
            hAxis = -1;
        }
        if (transform.position.y < player.position.y)
        {
            vAxis = 1;
        }
        else if (transform.position.y > player.position.y)
        {
            vAxis = -1;
        }
    }
}

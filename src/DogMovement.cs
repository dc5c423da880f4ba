/*
 * It moves the dog straight toward the player at speed units per second, but only while the player
 * is within maxDist. hAxis and vAxis are set to the signs of the direction, so an
 * AnimationController can face the dog. Its own Update calls only Movement, so no input axes are
 * read.
 */
using UnityEngine;

public class DogMovement : MovementController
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
        if (Vector2.Distance(transform.position, player.position) <= maxDist)
        {
            transform.position = Vector2.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
            // This runs after the move, so the axes compare the new position with the player.
            UpdateAxis();
        }
    }

    /// <summary>
    /// When the two coordinates are equal, that axis keeps its previous value. It starts at 0.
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

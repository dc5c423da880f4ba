/*
 * Each frame it moves the camera toward the player's position. That target is clamped to the
 * rectangle from -limitX to limitX and from -limitY to limitY.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject player;
    /// <summary>
    /// Used as the Lerp fraction on every frame. A value of 1 jumps straight to the target, and 0.5
    /// covers half the remaining gap each frame.
    /// </summary>
    public float delay = 1f;
    public float limitX = 2.2f;
    public float limitY = 2.2f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 newPos = player.transform.position;

        if (player.transform.position.x > limitX)
        {
            newPos.x = limitX;
        }
        if (player.transform.position.x < -limitX)
        {
            newPos.x = -limitX;
        }
        if (player.transform.position.y > limitY)
        {
            newPos.y = limitY;
        }
        if (player.transform.position.y < -limitY)
        {
            newPos.y = -limitY;
        }

        // The depth is fixed whatever the player's z is.
        newPos.z = -10;
        
        // Lerp clamps its fraction to [0,1]. With the camera at x 0, a target of 2 and delay 0.5,
        // the camera ends this frame at x 1.
        transform.position = Vector3.Lerp(transform.position, newPos, delay);

        

    }
}

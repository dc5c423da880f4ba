/*
 * A trigger zone that sets onIce on movers while they overlap it. At Start it collects the
 * MovementControllers that exist at that moment. Enter and exit events then match the collider's
 * GameObject against that list.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrozenSpot : MonoBehaviour
{
    [HideInInspector]
    public List<MovementController> movList;
    // Start is called before the first frame update
    void Start()
    {
        // Controllers created after this Start are not in the list, so they are never flagged.
        movList.AddRange(FindObjectsOfType<MovementController>());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("ice");
        foreach (MovementController mov in movList)
        {
            // The match is by GameObject, so the collider must sit on the same object as its
            // controller.
            if (mov.gameObject == other.gameObject)
            {
                mov.onIce = true;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        foreach (MovementController mov in movList)
        {
            if (mov.gameObject == other.gameObject)
            {
                mov.onIce = false;
            }
        }
    }
}

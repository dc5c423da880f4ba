/*
 * Moves the object up and down between its start height and distance below it. Update moves down
 * until the object is more than distance below the start, then up until it is above the start.
 * Each turn flips the Animator bool "PraFrente".
 */
using UnityEngine;

public class PenguimController : MonoBehaviour {

    bool isGoingUp = false; 
    protected Vector3 velocity; 
    public Transform _transform; 
    Vector3 _originalPosition;
    public float distance = 1.0f; 
    public float speed = 1.0f;

    public void Start()
    {
        _originalPosition = gameObject.transform.position;
        _transform = GetComponent<Transform>();
        // Translate uses local space by default, so this vertical step is relative to the object's
        // rotation.
        velocity = new Vector3(0, speed, 0);
        // A single upward step happens before any Update. isGoingUp starts false, so the first
        // Update moves down.
        _transform.Translate(0, velocity.y * Time.deltaTime, 0);
    }

    void Update()
    {
        float currentDistance = transform.position.y - _originalPosition.y; 

        if (isGoingUp) {
            // After the switch, this frame still steps up once, because the branch has already
            // been chosen. The object therefore overshoots the turning point by one step.
            if (currentDistance > 0) {
                SwitchDirection();
            }
            this._transform.Translate(0, velocity.y * Time.deltaTime, 0);
        }
        else {
            // Switches once the object is more than distance below the start.
            if (currentDistance < -distance) { 
                SwitchDirection(); 
            }
            _transform.Translate(0, -velocity.y * Time.deltaTime, 0);
        }
    } 

    void SwitchDirection()
    {
        // The bool is true while the object moves down.
        isGoingUp = !isGoingUp;

        // Muda as animações
        this.GetComponent<Animator>().SetBool("PraFrente", ! isGoingUp); 
    }
}

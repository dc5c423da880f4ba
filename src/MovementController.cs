/*
 * The base class for walking objects. Each frame it reads two named input axes into vAxis and
 * hAxis, then moves the transform by axis × speed × deltaTime in the pattern chosen by moveType.
 * Subclasses override UpdateAxis or Movement. AnimationController and PlayerMovement read the
 * axes, and FrozenSpot sets onIce.
 */
using UnityEngine;



public abstract class MovementController : MonoBehaviour
{
    public int speed;
    /// <summary>
    /// These must name axes defined in Unity's Input Manager.
    /// </summary>
    public string vertInputName, horInputName;
    public MoveType moveType;

    /// <summary>
    /// GetAxis fills these in the range [-1,1]. Chasing subclasses set them to ±1.
    /// </summary>
    public float vAxis { get; set; }
    public float hAxis { get; set; }

    public bool onIce { get; set; }


    public enum MoveType { FULL_MOVE, LIMITED_FOUR,LIMITED_H,LIMITED_V }

    

    void Start()
    {
        onIce = false;
    }


    void Update()
    {
        // Axes are read before moving, so movement uses this frame's input.
        UpdateAxis();
        Movement();
    }

    protected virtual void UpdateAxis()
    {
        vAxis = Input.GetAxis(vertInputName);
        hAxis = Input.GetAxis(horInputName);
    }
    protected virtual void Movement()
    {
        switch (moveType)
        {
            // Both axes apply together. With hAxis 1, vAxis 1, speed 2 and deltaTime 0.02 the step
            // is (0.04, 0.04), about 0.057 long, which is faster than the 0.04 of one axis alone.
            case MoveType.FULL_MOVE:
                transform.position += new Vector3(hAxis, vAxis) * speed * Time.deltaTime;
                break;

            // Only one axis moves, and horizontal wins. With both axes at zero the last branch
            // adds a zero vector.
            case MoveType.LIMITED_FOUR:
                if (hAxis > 0)
                {
                    transform.position += new Vector3(hAxis, 0, 0) * speed * Time.deltaTime;
                }
                else if (hAxis < 0)
                {
                    transform.position += new Vector3(hAxis, 0, 0) * speed * Time.deltaTime;
                }
                else if (vAxis > 0)
                {
                    transform.position += new Vector3(0, vAxis, 0) * speed * Time.deltaTime;
                }
                else if (vAxis < 0)
                {
                    transform.position += new Vector3(0, vAxis, 0) * speed * Time.deltaTime;
                }
                else
                {
                    transform.position += new Vector3(hAxis, vAxis, 0) * speed * Time.deltaTime;
                }
                    break;

            // vAxis is ignored here, just as LIMITED_V ignores hAxis.
            case MoveType.LIMITED_H:
                if (hAxis > 0)
                {
                    transform.position += new Vector3(hAxis, 0, 0) * speed * Time.deltaTime;
                }
                else if (hAxis < 0)
                {
                    transform.position += new Vector3(hAxis, 0, 0) * speed * Time.deltaTime;
                }
                break;

            case MoveType.LIMITED_V:
                if (vAxis > 0)
                {
                    transform.position += new Vector3(0, vAxis, 0) * speed * Time.deltaTime;
                }
                else if (vAxis < 0)
                {
                    transform.position += new Vector3(0, vAxis, 0) * speed * Time.deltaTime;
                }
                break;
        }
    }
}

/*
 * Each frame it reads the hAxis and vAxis values kept by the MovementController on the same object
 * and writes a single integer "Direction" parameter to the Animator. Horizontal input wins over
 * vertical, so a diagonal shows the side-facing value.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    Animator animator;
    MovementController movControl;
    // Start is called before the first frame update
    void Start()
    {
        // Both references are cached here, so Start must run before Update uses them.
        animator = GetComponent<Animator>();
        movControl = GetComponent<MovementController>();
    }

    // Update is called once per frame
    void Update()
    {
        Animate();
    }

    /// <summary>
    /// The result follows this order: hAxis &gt; 0 gives 4, hAxis &lt; 0 gives 2, vAxis &gt; 0
    /// gives 3, vAxis &lt; 0 gives 1. For example, hAxis 0.5 with vAxis -1 gives 4.
    /// </summary>
    protected virtual void Animate()
    {
        if (movControl.hAxis > 0) //direita
        {
            animator.SetInteger("Direction", 4);
        }
        else if (movControl.hAxis < 0) //esquerda
        {
            animator.SetInteger("Direction", 2);
        }
        else if (movControl.vAxis > 0)
        {
            if (movControl.hAxis > 0) //direita
            {
                animator.SetInteger("Direction", 4);
            }
            else if (movControl.hAxis < 0) //esquerda
            {
                animator.SetInteger("Direction", 2);
            }
            else
            {
                animator.SetInteger("Direction", 3);
            }
        }
        else if (movControl.vAxis < 0)
        {
            if (movControl.hAxis > 0) //direita
            {
                animator.SetInteger("Direction", 4);
            }
            else if (movControl.hAxis < 0) //esquerda
            {
                animator.SetInteger("Direction", 2);
            }
            else
            {
                animator.SetInteger("Direction", 1);
            }
        }
        else
        {
            // Both axes are exactly zero here, so the idle value 0 is set.
            animator.SetInteger("Direction", 0);

        }
    }
}

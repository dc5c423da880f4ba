/*
 * Moves the player with the base input movement, then adds an ice slide and wind-based speed. On
 * ice it pushes further in the last direction pressed on each axis. In windy weather it sets speed
 * for the next frame according to whether the player moves with or against the wind.
 */
using UnityEngine;

public class PlayerMovement : MovementController
{
    void Start()
    {
        onIce = false;
    }


    void Update()
    {
        UpdateAxis();
        Movement();
    }

    protected override void Movement()
    {
        // The base class first moves by input at the current speed. The ice push below uses that
        // same speed.
        base.Movement();

        if (onIce)
        {
            // These values change only while an axis is non-zero. After pressing right and
            // releasing, icemodX stays 2.5 and the player keeps sliding right while on ice.
            if (hAxis > 0)
            {
                icemodX = 2.5f;
            }
            else if (hAxis < 0)
            {
                icemodX = -2.5f;
            }

            if (vAxis > 0)
            {
                icemodY = 2.5f;
            }
            else if (vAxis < 0)
            {
                icemodY = -2.5f;
            }


            // With speed 2 and deltaTime 0.02 this adds 2.5 × 2 × 0.02 = 0.1 units per frame on
            // each slid axis.
            transform.position += new Vector3(icemodX, icemodY, 0) * speed * Time.deltaTime;
        }

        // speed is set after this frame's move, so it takes effect next frame and stays until
        // changed. Moving with the wind gives 5, against it 1, and otherwise 2. The strings must
        // match those set by WeatherController.WindDirection.
        if (WeatherController.WeatherToday == WeatherController.Weather.Wind)
        {
            if (WeatherController.windDirection == "ToDown")
            {
                if (vAxis > 0)
                {
                    speed = 1;
                }
                else if (vAxis < 0)
                {
                    speed = 5;
                }
                else
                {
                    speed = 2;
                }
            }
            else if (WeatherController.windDirection == "ToUp")
            {
                if (vAxis > 0)
                {
                    speed = 5;
                }
                else if (vAxis < 0)
                {
                    speed = 1;
                }
                else
                {
                    speed = 2;
                }
            }
            else if (WeatherController.windDirection == "ToLeft")
            {
                if (hAxis > 0)
                {
                    speed = 1;
                }
                else if (hAxis < 0)
                {
                    speed = 5;
                }
                else
                {
                    speed = 2;
                }
            }
            else if (WeatherController.windDirection == "ToRight")
            {
                if (hAxis > 0)
                {
                    speed = 5;
                }
                else if (hAxis < 0)
                {
                    speed = 1;
                }
                else
                {
                    speed = 2;
                }
            }
        }
    }
        /// <summary>
        /// Fields start at 0 and keep their last values between frames.
        /// </summary>
        private float icemodX = 0;
        private float icemodY = 0;

}

/*
 * Holds static game state: the delivery count, the day number and the tolerance value, plus
 * references to UI objects. PlayerController.Start calls the static Start. Static fields keep
 * their values when the scene reloads, so days and toleranceBar carry over between days, while the
 * UI references are found again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static int deliveries;
    public static int days = 1;
    public static Slider tolerance;
    /// <summary>
    /// Raised or lowered by each package's weight in VerifyTolerance, starting from 50.
    /// </summary>
    public static float toleranceBar = 50;
    public static Text dias;

    public static void Start()
    {
        // The objects are looked up by name. Each reloaded scene holds new instances, so the
        // lookup is repeated.
        tolerance = GameObject.Find("SliderTolerancia").GetComponent<Slider>();
        tolerance.value = toleranceBar;
        dias = GameObject.Find("Day").GetComponent<Text>();
        dias.text = "Dia: "+days;
    }

    void Update()
    {
        
    }


    public static void EndTheDay()
    {
        // days is incremented before the reload, so the next Start shows the new number.
        days++;
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// The weights are NormalPack 1, Fragil 3, EncomendaSeca 7 and Urgente 10. A delivery adds the
    /// weight and a loss subtracts it; for example, losing an Urgente at 50 gives 40. Any other
    /// string leaves the value unchanged.
    /// </summary>
    public static void VerifyTolerance(bool delivered, string package)
    {
        tolerance = GameObject.Find("SliderTolerancia").GetComponent<Slider>();
        if (!delivered)
        {
            switch (package)
            {
                case "NormalPack":
                    {
                        toleranceBar--;
                        break;
                    }
                case "Fragil":
                    {
                        toleranceBar -= 3; 
                            break;
                    }
                case "EncomendaSeca":
                    {
                        toleranceBar -= 7;
                            break;
                    }
                case "Urgente":
                    {
                        toleranceBar -= 10;
                            break;
                    }
            }
        }
        else
        {
            switch (package)
            {
                case "NormalPack":
                    {
                        toleranceBar += 1;
                        break;
                    }
                case "Fragil":
                    {
                        toleranceBar += 3;
                        break;
                    }
                case "EncomendaSeca":
                    {
                        toleranceBar += 7;
                        break;
                    }
                case "Urgente":
                    {
                        toleranceBar += 10;
                        break;
                    }
            }
        }

        // The Slider clamps its own value to its min and max. toleranceBar is not clamped here.
        tolerance.value = toleranceBar;
    }
}

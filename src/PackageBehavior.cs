/*
 * SpawnController adds this to a delivery point at runtime. At Start it picks a random package
 * type and appends the type and the point to PlayerController's static lists. It then writes the
 * type into HUD slot numEntrega through SpawnController. The Urgente type starts a countdown that
 * reports a loss once it runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackageBehavior : MonoBehaviour
{
    public enum PackBehavior { NormalPack, Fragil, EncomendaSeca, Urgente }

    public PackBehavior thisPackage;
    /// <summary>
    /// It drops 0.1 every 0.1 s, so it lasts about 100 seconds.
    /// </summary>
    float deliveryTime = 100f;

    public bool delivered;

    public Text UrgenteText;
    /// <summary>
    /// SpawnController sets this before Start runs. It is the index into the HUD text list.
    /// </summary>
    public int numEntrega;
    public GameObject esseBloco;

    void Start()
    {
        UrgenteText = GameObject.Find("Contador").GetComponentInChildren<Text>();
        ChoosePackType();
        // This needs an object named "Main Camera" that carries a SpawnController.
        GameObject.Find("Main Camera").GetComponent<SpawnController>().PreencherTexto(numEntrega,thisPackage.ToString());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void ChoosePackType()
    {
        

        // The integer Range excludes its maximum, so each of 0–3 has an equal chance.
        int packType = Random.Range(0, 4);
        switch (packType)
        {
            case 0:
                {
                    thisPackage = PackBehavior.NormalPack;
                    break;
                }
            case 1:
                {
                    thisPackage = PackBehavior.Fragil;
                    break;
                }
            case 2:
                {
                    thisPackage = PackBehavior.EncomendaSeca;
                    break;
                }
            case 3:
                {
                    thisPackage = PackBehavior.Urgente;
                    // The first tick comes after 1 s, then one every 0.1 s until CancelTimer.
                    InvokeRepeating("UrgenteTime", 1f, 0.1f);
                    break;
                }
        }

        // Both lists are appended together, so index i in one always matches index i in the other.
        // PlayerController's removals depend on this.
        PlayerController.dayDeliveries.Add(thisPackage.ToString());
        PlayerController.adresses.Add(gameObject);
    }

    public void CancelTimer()
    {
        CancelInvoke("UrgenteTime");
    }

    void UrgenteTime()
    {
        deliveryTime -= 0.1f;

        // From the tick where the counter reaches zero, every tick calls LostPackage("Urgente").
        // That call removes any Urgente entries still listed.
        if (deliveryTime <= 0)
        {
            PlayerController.LostPackage("Urgente");
        }

        UrgenteText.text = deliveryTime.ToString();

        
    }
}

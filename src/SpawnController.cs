/*
 * At Start it collects points tagged "Caixinhas" and turns three random ones, each in a different
 * block, into delivery points. Each gets a PackageBehavior and a marked map tile. It then places
 * ten dogs at distinct random points tagged "SurgeDog". PackageBehavior.Start later calls
 * PreencherTexto to fill the HUD slot for its delivery.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpawnController : MonoBehaviour
{
    public List<GameObject> spawDogs;
    public GameObject dog;

    public List<GameObject> spawDeliveries;
    public List<GameObject> quarteiroes;
    public List<GameObject> blocosMap;
    public List<Sprite> placasMap;
    /// <summary>
    /// Counts placed deliveries from the inspector value up to 3, and also indexes placasMap.
    /// </summary>
    public int qtdDeliveries;
    public List<GameObject> textoHud;
    void Start()
    {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Caixinhas"))
        {
            spawDeliveries.Add(go);
        }
        PlaceDeliveries();
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("SurgeDog"))
        {
            spawDogs.Add(go);
        }
        PlaceDogs();


    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PreencherTexto(int numentrega, string behavior)
    {
        // numentrega comes from PackageBehavior.numEntrega, so textoHud needs at least three
        // entries.
        textoHud[numentrega].GetComponent<Text>().text = behavior;
    }

    void PlaceDeliveries()
    {
        // It keeps drawing random points until three are accepted. A point is accepted only if it
        // is not already a DeliveryPoint and its grandparent block is still in quarteiroes. At
        // least three eligible blocks are needed, or the loop does not end.
        while (qtdDeliveries < 3)
        {
            int pointIndex = Random.Range(0, spawDeliveries.Count);

            if (spawDeliveries[pointIndex].tag != "DeliveryPoint" && quarteiroes.Contains(spawDeliveries[pointIndex].transform.parent.parent.gameObject))
            {
                spawDeliveries[pointIndex].tag = "DeliveryPoint";
                // The new component's Start runs later, so numEntrega set just below is ready when
                // Start uses it.
                spawDeliveries[pointIndex].AddComponent<PackageBehavior>();
                spawDeliveries[pointIndex].GetComponent<Animator>().SetBool("ChosenOne", true);
                spawDeliveries[pointIndex].GetComponent<PackageBehavior>().numEntrega = qtdDeliveries;


                foreach (GameObject bloco in blocosMap)
                {
                    int blockIndex = quarteiroes.IndexOf(spawDeliveries[pointIndex].transform.parent.parent.gameObject);
                    // The text after the first five characters of a name must be an integer. For
                    // example, a name whose sixth character onward reads "7" gives 7, and it is
                    // compared with the tile name parsed the same way.
                    int blockNumber = int.Parse(spawDeliveries[pointIndex].transform.parent.parent.gameObject.name.Substring(5));
                    int tileNumber = int.Parse(bloco.name.Substring(5));
                    if(blockNumber == tileNumber)
                    {
                        bloco.GetComponent<Image>().sprite = placasMap[qtdDeliveries];
                        spawDeliveries[pointIndex].GetComponent<PackageBehavior>().esseBloco = bloco;
                        // The chosen block leaves the list, so no other delivery can use it.
                        quarteiroes.RemoveAt(blockIndex);
                        break;
                    }
                   
                }

                qtdDeliveries++;
            }
        }
    }

    /// <summary>
    /// Each used spawn point is removed, so no two dogs share one. At least ten "SurgeDog" points
    /// are needed.
    /// </summary>
    void PlaceDogs()
    {
        int dogsPlaced = 0;

        while (dogsPlaced < 10)
        {
            int spawnIndex = Random.Range(0, spawDogs.Count);
            dogsPlaced++;
            GameObject newDog = Instantiate(dog, spawDogs[spawnIndex].transform.position, Quaternion.identity);
            // This requires an object named "Player".
            newDog.GetComponent<DogMovement>().player = GameObject.Find("Player").transform;
            // Sets the dog's speed to 1, whatever the prefab held.
            newDog.GetComponent<DogMovement>().speed = 1;
            spawDogs.RemoveAt(spawnIndex);
        }
    }
}

/*
 * Handles the player's triggers and collisions for deliveries and hazards. The static lists
 * dayDeliveries, holding type names, and adresses, holding points, are kept index-aligned. A
 * delivery removes its entry and raises tolerance; hazards call LostPackage, which removes entries
 * and lowers tolerance. When the list empties, GameManager.EndTheDay reloads the scene, and the
 * static lists survive that reload.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


    public class PlayerController : MonoBehaviour
    {
        public static List<string> dayDeliveries = new List<string>();
        public static List<GameObject> adresses = new List<GameObject>();
        public List<Sprite> sitPack;
        /// <summary>
        /// Index 0 is read as the delivered sprite and index 1 as the lost one. Start appends to
        /// this static list, so entries from earlier Starts stay at the front.
        /// </summary>
        private static List<Sprite> situacaoPack = new List<Sprite>();
        public AudioSource pacEntregue;
        public AudioSource pacPerdido;
        public AudioSource bueiro;

        /// <summary>
        /// The static copy lets the static LostPackage methods play the sound.
        /// </summary>
        public static AudioSource pacLost;

        void Start()
        {
            // Called here so the UI references are found again after each scene load.
            GameManager.Start();
            foreach (Sprite sprit in sitPack)
            {
                situacaoPack.Add(sprit);
            }

            pacLost = pacPerdido;
        }


        void Update()
        {

        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // The delivered flag stops one point counting twice if the player re-enters it; a point
            // whose package was lost is no longer in adresses.
            if (other.tag == "DeliveryPoint" && other.GetComponent<PackageBehavior>().delivered == false && adresses.Contains(other.gameObject))
            {
                pacEntregue.Play();
                // This point's own entry goes from both lists, so they stay in step.
                int index = adresses.IndexOf(other.gameObject);
                dayDeliveries.RemoveAt(index);
                adresses.RemoveAt(index);
                // This clears the delivery point's sprite.
                other.GetComponent<SpriteRenderer>().sprite = null;
                if (other.GetComponent<PackageBehavior>().thisPackage.ToString() == "Urgente")
                {
                    other.GetComponent<PackageBehavior>().CancelTimer();
                }
                other.GetComponent<PackageBehavior>().delivered = true;
                other.GetComponent<Animator>().SetBool("Entregou", true);
                GameManager.deliveries++;
                // The HUD block for this point shows the delivered sprite at half opacity.
                other.GetComponent<PackageBehavior>().esseBloco.GetComponentInChildren<Image>().sprite = situacaoPack[0];
                other.GetComponent<PackageBehavior>().esseBloco.GetComponentInChildren<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                GameManager.VerifyTolerance(true, other.GetComponent<PackageBehavior>().thisPackage.ToString());
                // If this was the last listed package, the day ends and the scene reloads.
                VerifiesDayEnd();
            }
            if (other.tag == "Bueiro")
            {
                // Range(0,2) yields 0 or 1, so the drain fires half the time. If any Fragil is
                // held, every Fragil is lost; otherwise only the first listed package is lost.
                int lucky = Random.Range(0, 2);
                if (lucky == 0)
                {
                    bueiro.Play();
                    if (dayDeliveries.Contains("Fragil"))
                    {
                        LostPackage("Fragil");
                    }
                    else
                    {
                        LostPackage();
                    }

                    other.GetComponent<Animator>().SetBool("FireInTheHole", true);
                }
            }
            if (other.tag == "Agua")
            {
                // Every EncomendaSeca still listed is lost.
                if (dayDeliveries.Contains("EncomendaSeca"))
                {
                    LostPackage("EncomendaSeca");
                }
            }
            if (other.tag == "Gelo")
            {
                if (dayDeliveries.Contains("Fragil"))
                {
                    LostPackage("Fragil");
                }
            }


        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            if (other.transform.tag == "Dog")
            {
                // Touching a dog loses every Fragil still listed.
                LostPackage("Fragil");
            }
        }
        
    public static void LostPackage()
        {
            pacLost.Play();
            // Entry 0 is removed from both lists, so at least one entry must exist.
            GameManager.VerifyTolerance(false, dayDeliveries[0]);
            dayDeliveries.RemoveAt(0);
            adresses[0].GetComponent<PackageBehavior>().esseBloco.GetComponentInChildren<Image>().sprite = situacaoPack[1];
            adresses[0].GetComponent<PackageBehavior>().esseBloco.GetComponentInChildren<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            adresses.RemoveAt(0);


            VerifiesDayEnd();
        }

        /// <summary>
        /// Removes every package of the given type.
        /// </summary>
        public static void LostPackage(string lostPack)
        {
            for (int i = 0; i < dayDeliveries.Count; i++)
            {
                // For example, [Fragil, NormalPack, Fragil]: i=0 removes the first Fragil, i goes
                // back to -1 and then 0, which is NormalPack; i=1 removes the second Fragil,
                // leaving [NormalPack].
                if (dayDeliveries[i] == lostPack)
                {
                    pacLost.Play();
                    dayDeliveries.RemoveAt(i);
                    adresses[i].GetComponent<PackageBehavior>().esseBloco.GetComponentInChildren<Image>().sprite = situacaoPack[1];
                    adresses[i].GetComponent<PackageBehavior>().esseBloco.GetComponentInChildren<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    adresses.RemoveAt(i);
                    // The next entry has moved into this index.
                    i--;
                    GameManager.VerifyTolerance(false, lostPack);
                    // If this removal empties the list, the day ends inside the loop. The loop
                    // condition then stops it.
                    VerifiesDayEnd();
                }
            }
        }


        static void VerifiesDayEnd()
        {
            // The day ends only once no package is left, whether it was delivered or lost.
            if (dayDeliveries.Count == 0)
            {
                GameManager.EndTheDay();
            }

        }
    
    }

/*
 * At Start it turns off every particle system, rolls a random weather and stores it in the static
 * WeatherToday, which PlayerMovement reads. Rain starts a timer that ends by losing every
 * EncomendaSeca. Sunny slows the player, Wind picks a static windDirection, and Neve turns on the
 * second particle system.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeatherController : MonoBehaviour
{
    public enum Weather { NormalDay, Rain, Sunny, Wind,Neve,Meteors}
    public static Weather WeatherToday;

    public static string windDirection;
    float exposedTime = 0;
    public Text raining;
    public List<ParticleSystem> climas;
    void Start()
    {
        foreach(ParticleSystem p in climas)
        {
            // Emission is switched off first, so only the system chosen below emits.
            p.enableEmission =false;
        }
        ChooseTodayWeather();
        print(WeatherToday);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ChooseTodayWeather()
    {
        // The roll covers 0–99. Rain gets 0–20 (21%), Sunny 21–30, Wind 31–40, Neve 41–60 (20%),
        // Meteors 61–70, and NormalDay 71–99 (29%).
        int randomWeather = Random.Range(0, 100);

        if(randomWeather >= 0 && randomWeather<= 20)
        {
            WeatherToday = Weather.Rain;
            InvokeRepeating("ItsRaining", 1f, 0.1f);
            climas[0].enableEmission = true;
        }
        else if(randomWeather > 20 && randomWeather <= 30)
        {
            WeatherToday = Weather.Sunny;
            // This sets speed once at Start, and it needs an object named "Player".
            GameObject.Find("Player").GetComponent<PlayerMovement>().speed = 1;
        }
        else if(randomWeather > 30 && randomWeather <= 40)
        {
            WeatherToday = Weather.Wind;
            WindDirection();
        }
        
        else if(randomWeather > 40 && randomWeather <= 60)
        {
            WeatherToday = Weather.Neve;
            climas[1].enableEmission = true;

        }
        else if(randomWeather > 60 && randomWeather <= 70)
        {
            WeatherToday = Weather.Meteors;
        }
        else
        {
            WeatherToday = Weather.NormalDay;
        }
    }
    void ItsRaining()
    {
        // It adds 0.5 every 0.1 s after a 1 s delay, so it reaches 100 on the 200th tick, about 21
        // s after Start.
        exposedTime += 0.5f;

        if(exposedTime >= 100)
        {
            PlayerController.LostPackage("EncomendaSeca");
            // The repeat stops, so the loss happens only once.
            CancelInvoke("ItsRaining");
        }
    }

    void WindDirection()
    {
        // Each of the four directions has a 25% chance. The strings must match the comparisons in
        // PlayerMovement.
        int randomDirection = Random.Range(0, 4);
        switch (randomDirection)
        {
            case 0 :
            {
                    windDirection = "ToDown";
                    break;
            }
            case 1:
            {
                    windDirection = "ToUp";
                    break;
            }
            case 2:
            {
                    windDirection = "ToLeft";
                    break;
            }
            case 3:
            {
                    windDirection = "ToRight";
                    break;
            }
        }
        print(windDirection);
    }
}

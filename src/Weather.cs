/*
 * Holds the current weather as static state and maps each condition to a localisation key, a
 * sprite name and an info key through three arrays indexed by the enum value. Init sets Clear, and
 * RandomizeWeather picks any of the four conditions with equal chance.
 */
using UnityEngine;
using System;

public static class Weather
{
    public enum Condition
    {
        Clear, Cloudy, Rainy, Foggy
    }

    private static Condition _current;
    /// <summary>
    /// The three arrays follow the Condition order, so Rainy (2) maps to WEATHER_RAINY,
    /// icon_weather_rainy and INFO_WEATHER_RAINY.
    /// </summary>
    public static readonly string[] WeatherNameKeys =
        new [] { "WEATHER_SUNNY", "WEATHER_CLOUDY", "WEATHER_RAINY", "WEATHER_FOGGY" };

    public static readonly string[] WeatherSpriteNames =
    new[] { "icon_weather_clear", "icon_weather_cloudy", "icon_weather_rainy", "icon_weather_foggy" };
    public static readonly string[] WeatherInfoKeys =
    new[] { "INFO_WEATHER_CLEAR", "INFO_WEATHER_CLOUDY", "INFO_WEATHER_RAINY", "INFO_WEATHER_FOGGY" };
    
    public static string GetWeatherNameKey(Condition condition)
    {
        return WeatherNameKeys[ (int)condition];        
    }

    public static string GetWeatherSpriteName(Condition condition)
    {
        return WeatherSpriteNames[(int)condition];
    }

    public static string GetWeatherInfoKey(Condition condition)
    {
        return WeatherInfoKeys[(int)condition];
    }

    public static Condition CurrentWeather
    {
        get { return _current; }
        set { _current = value; }
    }

    public static void Init()
    {
        _current = Condition.Clear;
    }

    public static void RandomizeWeather()
    {
        CurrentWeather = GetRandomWeather();
    }

    public static Condition GetRandomWeather()
    {
        var conditions = ((Condition[])Enum.GetValues(typeof(Condition)));
        return conditions[UnityEngine.Random.Range(0, conditions.Length)];
    }
}

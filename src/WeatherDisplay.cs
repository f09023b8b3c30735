/*
 * Sets its sprite and tooltip key once at Start from the current weather; nothing here updates
 * them after that.
 */
using UnityEngine;
using DalneRia.UI;

public class WeatherDisplay : MonoBehaviour
{
	private UISprite _icon;
	
	private ShowTooltipText _tooltip;
	
	private void Awake()
	{
		_icon = GetComponent<UISprite>();
		
		_tooltip = GetComponent<ShowTooltipText>();
	}
	
	private void Start()
	{
		Init();
	}
	
	private void Init()
	{
		SetWeatherIcon(Weather.CurrentWeather);
		
		_tooltip.key = Weather.GetWeatherInfoKey(Weather.CurrentWeather);
	}
	
	private void SetWeatherIcon(Weather.Condition weather)
	{
		_icon.spriteName = Weather.GetWeatherSpriteName(weather);
	}
}

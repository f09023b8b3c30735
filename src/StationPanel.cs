using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Region panel of the selected station: a tab for each station of its district (a click selects
/// it), a card for each of its units (a click selects the unit, its Remove button takes the unit
/// off the station) and buttons that assign the first unassigned unit of a kind the station takes.
/// Hidden while no station is selected.
/// </summary>
public class StationPanel : MonoBehaviour
{
	/// <summary>
	/// Tabs and cards: the most stations of a district and units of a station (keys 1 to 5).
	/// </summary>
	private const int Size = 5;

	private GameObject _content;
	private UISprite[] _tabs = new UISprite[Size];
	private UIButton[] _tabButtons = new UIButton[Size];
	private UIButton[] _cards = new UIButton[Size];
	private UISprite[] _cardSprites = new UISprite[Size];
	private UILabel[] _names = new UILabel[Size];
	private UILabel[] _states = new UILabel[Size];
	private UIButton[] _removeButtons = new UIButton[Size];
	private UIButton _assignCar;
	private UIButton _assignTowTruck;
	private UIButton _assignTruck;
	private UIButton _assignHelicopter;
	private Station _station;

	private void Awake()
	{
		_content = transform.FindByName("Content").gameObject;
		for (int i = 0; i < Size; i++)
		{
			_tabs[i] = transform.FindComponent<UISprite>("Tab" + (i + 1));
			_tabButtons[i] = _tabs[i].GetComponent<UIButton>();
			_cards[i] = transform.FindComponent<UIButton>("Unit" + (i + 1));
			_cardSprites[i] = _cards[i].transform.FindComponent<UISprite>("Card");
			_names[i] = _cards[i].transform.FindComponent<UILabel>("Name");
			_states[i] = _cards[i].transform.FindComponent<UILabel>("State");
			_removeButtons[i] = _cards[i].transform.FindComponent<UIButton>("Remove");

			EventDelegate.Add(_tabButtons[i].onClick, OnTabClicked);
			EventDelegate.Add(_cards[i].onClick, OnCardClicked);
			EventDelegate.Add(_removeButtons[i].onClick, OnRemoveClicked);
		}
		_assignCar = transform.FindComponent<UIButton>("AssignCar");
		_assignTowTruck = transform.FindComponent<UIButton>("AssignTowTruck");
		_assignTruck = transform.FindComponent<UIButton>("AssignTruck");
		_assignHelicopter = transform.FindComponent<UIButton>("AssignHelicopter");
		EventDelegate.Add(_assignCar.onClick, AssignCar);
		EventDelegate.Add(_assignTowTruck.onClick, AssignTowTruck);
		EventDelegate.Add(_assignTruck.onClick, AssignTruck);
		EventDelegate.Add(_assignHelicopter.onClick, AssignHelicopter);

		RegionController.StationSelected += OnStationSelected;
		_content.SetActive(false);
	}

	private void OnDestroy()
	{
		RegionController.StationSelected -= OnStationSelected;
	}

	private void OnStationSelected(Station station)
	{
		_station = station;
		_content.SetActive(station != null);
	}

	/// <summary>
	/// Refreshed every frame, as units come and go and change state.
	/// </summary>
	private void Update()
	{
		if (_station == null) return;

		List<Station> stations = _station.MyDistrict.Stations;
		for (int i = 0; i < Size; i++)
		{
			_tabs[i].gameObject.SetActive(i < stations.Count);
			if (i < stations.Count)
				_tabs[i].spriteName = stations[i] == _station ? stations[i].StationTabSpriteName : stations[i].StationInactiveTabSpriteName;
		}

		Unit[] units = _station.Units;
		string sheet = LocalizationSheets.Get(LocalizationSheets.Sheet.Map);
		for (int i = 0; i < Size; i++)
		{
			_cards[i].gameObject.SetActive(i < units.Length);
			if (i < units.Length)
			{
				_cardSprites[i].spriteName = units[i].CardSpriteName;
				_names[i].text = units[i].Name;
				_states[i].text = Language.Get(Unit.GetStateKey(units[i].CurrentState), sheet);
			}
		}

		// Vehicle stations keep cars and tow trucks, the others their own kind.
		_assignCar.gameObject.SetActive(_station is VehicleStation);
		_assignTowTruck.gameObject.SetActive(_station is VehicleStation);
		_assignTruck.gameObject.SetActive(_station is TruckStation);
		_assignHelicopter.gameObject.SetActive(_station is HelicopterStation);
	}

	private void OnTabClicked()
	{
		int index = Array.IndexOf(_tabButtons, UIButton.current);
		MonoSingleton<RegionController>.Instance.SelectedStation = _station.MyDistrict.Stations[index];
	}

	private void OnCardClicked()
	{
		Unit unit = _station.Units[Array.IndexOf(_cards, UIButton.current)];
		MonoSingleton<RegionController>.Instance.SelectedUnit = unit;
		MonoSingleton<MusicManager>.Instance.PlayUISound(unit.SelectSound);
	}

	private void OnRemoveClicked()
	{
		_station.RemoveUnit(_station.Units[Array.IndexOf(_removeButtons, UIButton.current)]);
	}

	private void AssignCar()
	{
		_station.Assign<Car>();
	}

	private void AssignTowTruck()
	{
		_station.Assign<TowTruck>();
	}

	private void AssignTruck()
	{
		_station.Assign<Truck>();
	}

	private void AssignHelicopter()
	{
		_station.Assign<Helicopter>();
	}
}

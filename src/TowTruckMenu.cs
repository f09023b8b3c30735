/*
 * A vehicle menu for tow trucks. A purchase costs 2 and is attempted only while fewer than 99 tow
 * trucks exist. Selling passes the same cost to SellUnit and is refused with a prompt when one or
 * no truck remains. The purchase panel unlocks after 5 completed missions.
 */
using UnityEngine;

public class TowTruckMenu : VehicleMenu
{
	const int Cost = 2;
	const int Requirements = 5;
	
	protected override void OnPurchaseClicked()
	{
		// The cap is checked first, so at 99 trucks no purchase is attempted; the amount label
		// refreshes whether or not the purchase succeeds.
		if(Unit.GetUnits<TowTruck>().Length < 99 && PlayerData.Current.PurchaseUnit<TowTruck>(Cost, 1))
			MusicManager.Instance.PlayUISound(MusicManager.Sound.Buy);
		
		UpdateAmount();
	}
	
	protected override void OnSellClicked()
	{
		if(Unit.GetUnits<TowTruck>().Length <= 1)
		{
			string popUpTexts = LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts);
			
			string prompt = Language.Get("PROMPT_ATTENTION", popUpTexts);
			string description = Language.Get("TOW_TRUCK_SELL_LIMIT", popUpTexts);
			
			PromptHolder.CreatePrompt(prompt, description);
		}
		else 
		{
			if(PlayerData.Current.SellUnit<TowTruck>(Cost, 1))
				MusicManager.Instance.PlayUISound(MusicManager.Sound.Sell);
			
			UpdateAmount();
		}
	}
	
	protected override void UpdateAvailability()
	{
		// Below 5 completed missions the inactive panel shows the unlock message with that
		// requirement.
		bool available = DalneRia.Mission.CompletedMissions() >= Requirements;
		
		_active.gameObject.SetActive(available);
		_inactive.gameObject.SetActive(!available);
		
		if(!available)
			_unlockLabel.text = string.Format(Language.Get("BUILDING_AVAILABLE", LocalizationSheets.Get(LocalizationSheets.Sheet.Buildings)), Requirements);
	}

	protected override void UpdatePrice()
	{
		_priceLabel.text = Cost.ToString();
		// The price turns red when the available budget is below the cost.
		_priceLabel.color = (Budget.Available >= Cost) ? Color.white : Color.red;
	}
	
	protected override void UpdateAmount()
	{
		int amount = Unit.GetUnits<TowTruck>().Length;
		int amountInSearch = Unit.GetUnitsInState<TowTruck>(Unit.State.Unassigned).Length;
		// Shows unassigned trucks over all trucks, e.g. 2 idle of 5 reads "2/5".
		_amountLabel.text = amountInSearch.ToString() + "/" + amount.ToString();
	}
}

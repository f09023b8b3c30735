/*
 * Vehicle menu for cars: buying and selling go through PlayerData with a cost and requirement of 1
 * each. The overrides fill the price, unlock and count labels supplied by VehicleMenu.
 */
using UnityEngine;

public class CarMenu : VehicleMenu
{
    private const int Cost = 1;
    private const int Requirements = 1;
	
	protected override void OnPurchaseClicked ()
	{		
        // No purchase is attempted once 99 cars exist, because the && skips the call. The count
        // refreshes whether or not buying succeeded.
        if (Unit.GetUnits<Car>().Length < 99 && PlayerData.Current.PurchaseUnit<Car>(Cost, Requirements))
		{
			MusicManager.Instance.PlayUISound(MusicManager.Sound.Buy);
		}
		
        UpdateAmount();
	}

    protected override void OnSellClicked()
    {
        // The last car cannot be sold: with one car or none, a localized prompt appears and the
        // count is left unchanged.
        if (Unit.GetUnits<Car>().Length <= 1)
        {
            string sheet = LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts);

            string caption = Language.Get("PROMPT_ATTENTION", sheet);
            string description = Language.Get("VEHICLE_SELL_LIMIT", sheet);

            PromptHolder.CreatePrompt(caption, description);
        }
        else
        {
            if (PlayerData.Current.SellUnit<Car>(Cost, Requirements))
            {
                MusicManager.Instance.PlayUISound(MusicManager.Sound.Sell);
            }

            UpdateAmount();
        }
    }

    protected override void UpdateAvailability()
    {
        bool available = DalneRia.Mission.CompletedMissions() >= Requirements;

        _active.gameObject.SetActive(available);
        _inactive.gameObject.SetActive(!available);

        if (!available)
        {
            string locFormat = Language.Get("BUILDING_AVAILABLE", LocalizationSheets.Get(LocalizationSheets.Sheet.Buildings));
            _unlockLabel.text = string.Format(locFormat, Requirements);
        }
    }

    protected override void UpdatePrice()
    {
        _priceLabel.text = Cost.ToString();
        _priceLabel.color = Budget.Available >= Cost ? Color.white : Color.red;
    }

    protected override void UpdateAmount()
    {
        int amount = Unit.GetUnits<Car>().Length;
        int waiting = Unit.GetUnitsInState<Car>(Unit.State.Unassigned).Length;
        
        // Shows unassigned cars over all cars, e.g. 2 idle of 5 gives "2/5".
        _amountLabel.text = waiting.ToString() + "/" + amount.ToString();
    }
}

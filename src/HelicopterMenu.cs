/*
 * Vehicle menu for helicopters with a price of 7 that unlocks after 7 completed missions.
 * PlayerData purchase and sale calls receive Cost and 1.
 */
using UnityEngine;

public class HelicopterMenu : VehicleMenu 
{
    private const int Cost = 7;
    private const int Requirements = 7;
	
	protected override void OnPurchaseClicked ()
	{
        // No purchase is attempted once 99 helicopters exist; the amount label refreshes either
        // way.
        if (Unit.GetUnits<Helicopter>().Length < 99 && PlayerData.Current.PurchaseUnit<Helicopter>(Cost, 1))
		{
			MusicManager.Instance.PlayUISound(MusicManager.Sound.Buy);
		}
		
        UpdateAmount();
	}

    protected override void OnSellClicked()
    {
        // With one helicopter or none, selling is refused with a localized prompt, and the label
        // is left as it is.
        if (Unit.GetUnits<Helicopter>().Length <= 1)
        {
            string sheet = LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts);

            string caption = Language.Get("PROMPT_ATTENTION", sheet);
            string description = Language.Get("HELICOPTER_SELL_LIMIT", sheet);

            PromptHolder.CreatePrompt(caption, description);
        }
        else
        {
            if (PlayerData.Current.SellUnit<Helicopter>(Cost, 1))
            {
                MusicManager.Instance.PlayUISound(MusicManager.Sound.Sell);
            }

            UpdateAmount();
        }
    }

    protected override void UpdateAvailability()
    {
        // Compares completed missions against Requirements; e.g. 6 completed keeps the inactive
        // panel showing the text formatted with 7.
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
        // The price turns red when the available budget is below 7.
        _priceLabel.color = Budget.Available >= Cost ? Color.white : Color.red;
    }

    protected override void UpdateAmount()
    {
        int amount = Unit.GetUnits<Helicopter>().Length;
        int waiting = Unit.GetUnitsInState<Helicopter>(Unit.State.Unassigned).Length;

        _amountLabel.text = waiting.ToString() + "/" + amount.ToString();
    }
}

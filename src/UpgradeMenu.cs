/*
 * Panel for one upgrade type. Each time it is enabled, it refreshes availability by reputation,
 * the price, the level and the bar. The price is also refreshed whenever Budget.Changed fires.
 * Purchasing tries to buy the upgrade, plays a sound on success, and then refreshes the price,
 * level and bar.
 */
using UnityEngine;

public class UpgradeMenu : MonoBehaviour
{
    public Upgrade.Type type;

    private UpgradeBar _upgradeBar;
    private UIButton _purchaseButton;
    protected UILabel _levelLabel;
    protected UILabel _priceLabel;
    protected UILabel _unlockLabel;

    protected Transform _active;
    protected Transform _inactive;

    protected virtual void Awake()
    {
        FindComponents();
        CheckComponents();
        // Handlers are registered after the lookups because they use _purchaseButton; a missing
        // Purchase child throws here even though CheckComponents has only logged it.
        RegisterEventHandlers();
    }

    protected virtual void OnEnable()
    {
        UpdateAvailability();
        UpdatePrice();
        UpdateLevel();
        UpdateBar();
    }

    protected virtual void OnDestroy()
    {
        UnregisterEventHandlers();
    }

    private void FindComponents()
    {
        _upgradeBar = GetComponentInChildren<UpgradeBar>();
        _purchaseButton = transform.FindComponent<UIButton>("Purchase");
        _levelLabel = transform.FindComponent<UILabel>("Level");
        _priceLabel = transform.FindComponent<UILabel>("Price");
        _unlockLabel = transform.FindComponent<UILabel>("Unlock");
        _inactive = transform.Find("Inactive");
        _active = transform.Find("Active");
    }

    private void CheckComponents()
    {
        if (!Toolkit.AreAllAttributesNotNull(_purchaseButton, _levelLabel, _priceLabel, _unlockLabel))
        {
            Debug.LogError("Unable to find all components, check object");
        }
    }

    private void RegisterEventHandlers()
    {
        EventDelegate.Add(_purchaseButton.onClick, OnPurchaseClicked);
        Budget.Changed += UpdatePrice;
    }

    private void UnregisterEventHandlers()
    {
        EventDelegate.Remove(_purchaseButton.onClick, OnPurchaseClicked);
        Budget.Changed -= UpdatePrice;
    }

    private void UpdateAvailability()
    {
        int minimumReputation = Upgrade.GetUpgradeRequirements(type);
        // The comparison is inclusive, so a requirement of 50 with exactly 50 reputation counts as
        // available.
        var available = Reputation.GetTotalReputation() >= minimumReputation;

        _active.gameObject.SetActive(available);
        _inactive.gameObject.SetActive(!available);

        if (!available)
        {
            string buildingsSheet = LocalizationSheets.Get(LocalizationSheets.Sheet.Buildings);
            string stringFormat = Language.Get("UPGRADE_AVAILABLE", buildingsSheet);

            // UPGRADE_AVAILABLE is a format string whose {0} is filled with the required
            // reputation. The unlock label is only updated while the upgrade is unavailable.
            _unlockLabel.text = string.Format(stringFormat, minimumReputation);
        }
    }

    private void UpdatePrice()
    {
        bool maxedUpgrade = Upgrade.GetUpgradeOfType(type).IsMaxed;

        // The achievement is set and stored every time the price refreshes on a maxed upgrade,
        // including on each budget change.
        if (Steamworks.SteamInterface != null && maxedUpgrade)
        {
            Steamworks.SteamInterface.Stats.SetAchievement("ACH_UPGRADE_MAX");
            Steamworks.SteamInterface.Stats.StoreStats();
        }

        int upgradePrice = Upgrade.GetUpgradeCost(type);

        _purchaseButton.gameObject.SetActive(!maxedUpgrade);
        // A maxed upgrade shows "-", hides the button and stays white. Otherwise the price turns
        // red when the budget is below it; for example, a budget of 90 against a price of 100
        // shows red.
        _priceLabel.text = maxedUpgrade ? "-" : upgradePrice.ToString();
        _priceLabel.color = maxedUpgrade || Budget.Available >= upgradePrice ? Color.white : Color.red;
    }

    private void UpdateLevel()
    {
        int level = Upgrade.GetUpgradeOfType(type).Level;
        _levelLabel.text = level.ToString();
    }

    private void UpdateBar()
    {
        Upgrade upgrade = Upgrade.GetUpgradeOfType(type);
        // Levels gives the slot count and Level the number of filled slots; the bar fixes its slot
        // count on the first call.
        _upgradeBar.UpdateSlots(upgrade.Levels, upgrade.Level);
    }

    private void OnPurchaseClicked()
    {
        if (Upgrade.PurchaseUpgrade(type))
        {
            MonoSingleton<MusicManager>.Instance.PlayUISound(MusicManager.Sound.Buy);
        }

        // The displays are refreshed whether or not the purchase succeeded; availability is not
        // rechecked here.
        UpdatePrice();
        UpdateLevel();
        UpdateBar();
    }
}

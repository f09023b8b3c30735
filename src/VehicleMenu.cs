/*
 * Abstract base for vehicle purchase panels. It finds the Purchase, Sell, Amount, Price and Unlock
 * children and the Active and Inactive objects. It wires the buttons to the abstract purchase and
 * sell handlers and Budget.Changed to UpdatePrice. Each enable refreshes availability, price and
 * amount. Subclasses supply the five abstract methods.
 */
using UnityEngine;

public abstract class VehicleMenu : MonoBehaviour
{
    private UIButton _purchaseButton;
    private UIButton _sellButton;
    protected UILabel _amountLabel;
    protected UILabel _priceLabel;
    protected UILabel _unlockLabel;

    protected Transform _active;
    protected Transform _inactive;

    /// <summary>
    /// Overrides must call base.Awake, or no components are found and no handlers are registered.
    /// </summary>
    protected virtual void Awake()
    {
        FindComponents();
        CheckComponents();
        // Registration uses the buttons just found, so a missing Purchase or Sell child throws
        // here even though CheckComponents only logs it.
        RegisterEventHandlers();
    }

    protected virtual void Start()
    {

    }

    /// <summary>
    /// Unity runs Awake before the first OnEnable, so the lookups are done before these refreshes.
    /// </summary>
    protected virtual void OnEnable()
    {
        UpdateAvailability();
        UpdateValues();
    }

    protected virtual void OnDestroy()
    {
        UnregisterEventHandlers();
    }

    private void FindComponents()
    {
        _purchaseButton = transform.FindComponent<UIButton>("Purchase");
        _sellButton = transform.FindComponent<UIButton>("Sell");
        _amountLabel = transform.FindComponent<UILabel>("Amount");
        _priceLabel = transform.FindComponent<UILabel>("Price");
        _unlockLabel = transform.FindComponent<UILabel>("Unlock");
        _inactive = transform.Find("Inactive");
        _active = transform.Find("Active");
    }

    private void CheckComponents()
    {
        if (!Toolkit.AreAllAttributesNotNull(_purchaseButton, _sellButton, _amountLabel, _priceLabel, _unlockLabel))
        {
            Debug.LogError("Unable to find all components, check object");
        }
    }

    private void RegisterEventHandlers()
    {
        EventDelegate.Add(_purchaseButton.onClick, OnPurchaseClicked);
        EventDelegate.Add(_sellButton.onClick, OnSellClicked);
        Budget.Changed += UpdatePrice;
    }

    private void UnregisterEventHandlers()
    {
        EventDelegate.Remove(_purchaseButton.onClick, OnPurchaseClicked);
        EventDelegate.Remove(_sellButton.onClick, OnSellClicked);
        // Budget.Changed is static, so it must be removed or the destroyed menu would still be
        // called on budget changes.
        Budget.Changed -= UpdatePrice;
    }

    private void UpdateValues()
    {
        UpdatePrice();
        UpdateAmount();
    }

    protected abstract void UpdateAvailability();
    protected abstract void OnPurchaseClicked();
    protected abstract void OnSellClicked();
    /// <summary>
    /// Besides OnEnable, UpdatePrice is called from Budget.Changed, so it can run while this panel
    /// is inactive.
    /// </summary>
    protected abstract void UpdatePrice();
    protected abstract void UpdateAmount();
}

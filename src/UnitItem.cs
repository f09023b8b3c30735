/*
 * List entry for one unit. SetItem binds the unit, builds one capacity slot per container place
 * and one usage point per part, then refreshes the fuel fill and toggles; OnValueChanged repeats
 * that refresh. Child widgets are found by name in Awake, and each frame the icon rotates to show
 * the unit's heading relative to the camera. When a Propel child exists, SetItem also starts an
 * endless rotation tween on it.
 */
using UnityEngine;
using Holoville.HOTween;


public class UnitItem : ObjectItem 
{
	private const string SlotPrefabPath  = "Prefabs/CapacitySlot";
	private const string UsagePrefabPath = "Prefabs/UsagePoint";
	
	private Unit _unit;
	
	private UILabel  _name;
	private UISprite _status;
	
	private UISprite _icon;
	
	private Transform _cameraTransform;
	
	// capacity
	
	private UIGrid _capacity;
	private CapacitySlot[] _slots;
	
	// usage
	
	private UIGrid _usage;
	private UsagePoint[] _points;
	
	private UISprite _propelSprite;
	
	private TweenParms _propelParms;
	
	private float _tweenLength = 0.3F;
	
	protected override void Awake()
	{
		base.Awake();
		
		_cameraTransform = Camera.main.transform;
		
		FindComponents();
		CheckComponents();
		// Must follow FindComponents, because the parameters are prepared only when a Propel child
		// was found.
		InitPropelTween();
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	private void InitPropelTween()
	{
		if(_propelSprite == null)
			return;
		
		_propelParms = new TweenParms();
		_propelParms.Prop("localRotation", Quaternion.Euler(0, 0, 90));
		_propelParms.Loops(-1);
		_propelParms.Ease(EaseType.Linear);		
	}
	
	protected virtual void Update() 
	{
		// Reads _unit, so it depends on SetItem having run first.
		RotateIcon();
	}
	
	private void FindComponents()
	{
		_name   = transform.FindComponent<UILabel>("Name");
		_status = transform.FindComponent<UISprite>("Status");
		
		_icon = transform.FindComponent<UISprite>("Icon");
		
		_capacity = transform.FindComponent<UIGrid>("Capacity");
		_usage    = transform.FindComponent<UIGrid>("Usage");
		
		_propelSprite = transform.FindComponent<UISprite>("Propel");
	}
	
	private void CheckComponents()
	{
		if(!Toolkit.AreAllAttributesNotNull(_name, _status, _icon))
			Debug.LogError(GetType().Name + " is missing components, check prefab");
	}

	public override void SetItem(AObject aObject)
	{
        _unit = aObject as Unit;

        _name.text = aObject.Name;
		
		CreateCapacitySlots();
		CreateUsagePoints();
		
		UpdateStatus();
		
		// The parameters are built once in Awake; the tween itself starts here, once per SetItem
		// call.
		if(_propelParms != null)
        	HOTween.To(_propelSprite.transform, _tweenLength, _propelParms);
		
		base.SetItem(aObject, aObject.MyDistrict);
	}

    protected override void OnValueChanged()
    {
        UpdateStatus();
    }
	
	private void CreateCapacitySlots()
	{
		// Units without container capacity, or prefabs without a Capacity grid, get no slots;
		// _slots then stays null and UpdateStatus skips it.
		if(_unit.ContainerCapacity <= 0 || _capacity == null)
			return;
		
		_slots = new CapacitySlot[_unit.ContainerCapacity];
		
		for(int i = 0; i < _slots.Length; i++)
		{
			GameObject slotObject = Instantiate(Resources.Load(SlotPrefabPath)) as GameObject;
			slotObject.transform.parent = _capacity.transform;
			slotObject.transform.localScale = Vector3.one;
			slotObject.transform.localPosition = Vector3.zero;
			
			_slots[i] = slotObject.GetComponent<CapacitySlot>();
		}
		
		_capacity.Reposition();
	}
	
	private void CreateUsagePoints()
	{
		if(_unit.MaxParts <= 0 || _usage == null)
			return;
		
		_points = new UsagePoint[_unit.MaxParts];
		
		for(int i = 0; i < _points.Length; i++)
		{
			GameObject pointObject = Instantiate(Resources.Load(UsagePrefabPath)) as GameObject;
			pointObject.transform.parent = _usage.transform;
			pointObject.transform.localScale = Vector3.one;
			pointObject.transform.localPosition = Vector3.zero;
			
			_points[i] = pointObject.GetComponent<UsagePoint>();
		}
		
		_usage.Reposition();
	}
	
	private void UpdateStatus()
	{
		_status.fillAmount = _unit.RelativeFuel;
		
        if(_slots != null)
        {
            for(int i = 0; i < _slots.Length; i++)
            {
                // Slots fill from the first: with Contained 2 of 4, slots 0 and 1 are on and slots
                // 2 and 3 are off.
                _slots[i].Toggle(_unit.Contained >= i + 1);
            }
        }

        if(_points != null)
        {
            for(int i = 0; i < _points.Length; i++)
            {
                // Points show consumed parts: with 5 points and 3 parts left, points 0 and 1 are
                // on and the rest are off.
                _points[i].Toggle(_points.Length - _unit.PartsAmount >= i + 1);
            }
        }
	}	
	
	private void RotateIcon()
	{
		// The camera's yaw minus the unit's move angle gives the icon's z rotation; e.g. camera 90
		// and unit 30 give 60 degrees.
		float cameraAngle = _cameraTransform.rotation.eulerAngles.y;
		
		float unitAngle = _unit.MyBehaviour.MoveAngle;
		
		_icon.transform.localRotation = Quaternion.Euler(0, 0, cameraAngle - unitAngle);
	}
}

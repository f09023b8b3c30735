/*
 * Extends Prompt with a cancel button and the Return key. Cancel reports false and Return reports
 * true through _closedDelegate, and both then call RaiseClosedEvent; input after _closed is set is
 * ignored. ClosingActions fills the placeholder in _text with the remaining time rounded to a
 * whole number, so 2.7 shows as 3.
 */
using UnityEngine;

public class Dialogue : Prompt 
{
   public UIButton buttonCancel;
	
    protected override void Awake()
    {
	base.Awake();
	EventDelegate.Add(buttonCancel.onClick, OnCancelClick);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        EventDelegate.Remove(buttonCancel.onClick, OnCancelClick);
    }

    protected virtual void OnCancelClick()
    {
        if(_closed)
            return;
        if(_closedDelegate != null)
            _closedDelegate(false);
        
	  RaiseClosedEvent();
    }

    protected override void Update()
    {
        base.Update();
	  
        if(!_closed && Input.GetKeyDown(KeyCode.Return))
        {
            if (_closedDelegate != null)
                _closedDelegate(true);
		
            RaiseClosedEvent();
	  }
    }

    protected override void ClosingActions(float timeLeft)
    {
        textLabel.text = string.Format(_text, timeLeft.ToString("F0"));
    }
}

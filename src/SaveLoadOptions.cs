/*
 * Connects a save button and a load button that open the save or load menu under the UI camera's
 * transform, which is captured once in Awake; OnDestroy removes both handlers.
 */
using UnityEngine;
using SaveGameSystem.GUI;

public class SaveLoadOptions : MonoBehaviour {
   public UIButton saveButton;
   public UIButton loadButton;
   Transform _parent;
   
	void Awake()
   	{ 
       	_parent = UICamera.mainCamera.transform;
	
       	EventDelegate.Add(saveButton.onClick, OnSaveButtonClick);
       	EventDelegate.Add(loadButton.onClick, OnLoadButtonClick);
   	}
	
   void OnDestroy()
   {
       EventDelegate.Remove(saveButton.onClick, OnSaveButtonClick);
       EventDelegate.Remove(loadButton.onClick, OnLoadButtonClick);
   }
   
	void OnLoadButtonClick()
	{ 
       LoadMenu.Open(_parent);
   	}
	
   void OnSaveButtonClick()
   { 
       SaveMenu.Open(_parent);
   }
}

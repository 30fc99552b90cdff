/*
 * Vehicle selection screen. The next and back buttons cycle a static index through 0–3 with
 * wraparound, and each GUI pass shows only the matching model. A lock overlay appears when the
 * index is not below the saved unlockVehicles count. Because the index is static, SmoothFollow
 * later reads it to choose the driven vehicle. Start loads style textures from Resources and sets
 * up a click sound, which each button plays only when the SFX preference is 1.
 */
using System;
using UnityEngine;

[Serializable]
public class Vechicle_Selection : MonoBehaviour
{
	public GUIStyle mNextNavStyle;
	public GUIStyle mBackNavStyle ;
	public GUIStyle mLockStyle;
	public GUIStyle mBuggyPointsStyle;
	public GUIStyle mTruckPointsStyle;
	public GUIStyle mPointsStyle;
	
	int w,h;
	
	/// <summary>
	/// Static and shared with other scripts; it is not saved with the component.
	/// </summary>
	[NonSerialized]
	public static int vehicle_index;

	int vehicle_unlock_index;
	
	public GameObject[] mVehicles;
	
	public GUIStyle mSelection;
	
	public GUIStyle mBackButtonStyle;
	AudioSource audioSource;

	public GameObject lockVehicle;
	
	public virtual void  Start()
	{
		h = Screen.height;
		w = Screen.width;
		
		mNextNavStyle.normal.background = Resources.Load<Texture2D>("nextnav-off");
		mNextNavStyle.hover.background = Resources.Load<Texture2D>("nextnav-on");
		
		mBackNavStyle.normal.background = Resources.Load<Texture2D>("backnav-off");
		mBackNavStyle.hover.background = Resources.Load<Texture2D>("backnav-on");
		
		mLockStyle.normal.background = Resources.Load<Texture2D>("lock-off");
		
		mBuggyPointsStyle.normal.background = Resources.Load<Texture2D>("points-buggy");
		mTruckPointsStyle.normal.background = Resources.Load<Texture2D>("points-truck");
		
		mPointsStyle.normal.background = Resources.Load<Texture2D>("points");
		
		mSelection.normal.background = Resources.Load<Texture2D>("select-normal");
		mSelection.hover.background = Resources.Load<Texture2D>("select-hover");
		
		mBackButtonStyle.normal.background = Resources.Load<Texture2D>("menu_button_normal");
		mBackButtonStyle.hover.background = Resources.Load<Texture2D>("menu_button_hover");
		mBackButtonStyle.fontSize = 30;
		mBackButtonStyle.fontStyle = FontStyle.Bold;
		mBackButtonStyle.alignment = TextAnchor.MiddleCenter;
		
		audioSource = transform.gameObject.GetComponent<AudioSource>();
		// The as cast yields null if the loaded asset is not an AudioClip.
		audioSource.clip = Resources.Load("menu_click")as AudioClip;
		audioSource.loop = false;
		audioSource.volume = 1;
		
		// Index i counts as unlocked when unlockVehicles is greater than i; unlockVehicles 2
		// unlocks 0 and 1. A missing key reads as 0, which locks every vehicle.
		if( PlayerPrefs.GetInt("unlockVehicles") > vehicle_index ){
			lockVehicle.SetActive(false);
		}else{
			lockVehicle.SetActive(true);
		}
		
	}
	
	public virtual void  Update()
	{
		
	}
	
	public virtual void  backBtnClick()
	{
		if( vehicle_index > 0 ){
			if(PlayerPrefs.GetInt("SFX") == 1){
				audioSource.Play();
			}
			vehicle_index--;
		}else{
			if(PlayerPrefs.GetInt("SFX") == 1){
				audioSource.Play();
			}
			
			// Wraps from the first vehicle to the last, 3.
			vehicle_index = 3;
		}
		
		if( PlayerPrefs.GetInt("unlockVehicles") > vehicle_index ){
			lockVehicle.SetActive(false);
		}else{
			lockVehicle.SetActive(true);
		}
		
	}
	
	public virtual void  nextBtnClick()
	{
		if( vehicle_index < 3 ){
			if(PlayerPrefs.GetInt("SFX") == 1){
				audioSource.Play();
			}
			
			vehicle_index++;
		}else{
			
			if(PlayerPrefs.GetInt("SFX") == 1){
				audioSource.Play();
			}
			
			// Wraps from the last vehicle back to 0.
			vehicle_index = 0;
		}
		
		if( PlayerPrefs.GetInt("unlockVehicles") > vehicle_index ){
			lockVehicle.SetActive(false);
		}else{
			lockVehicle.SetActive(true);
		}
	}
	
	public virtual void  menuBtnClick()
	{
		if(PlayerPrefs.GetInt("SFX") == 1){
			audioSource.Play();
		}
		
		PlayerPrefs.SetInt("NextBtn",1);
		// Both messages travel up the hierarchy; DontRequireReceiver means a missing handler
		// raises no error.
		SendMessageUpwards("showMenu",SendMessageOptions.DontRequireReceiver);
		SendMessageUpwards("showMenuOnly",SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void  startBtnClick()
	{
		// For a locked vehicle nothing happens; otherwise the saved level choice is copied before
		// gameplay is shown and the index is stored as SelectedVehicle.
		if( PlayerPrefs.GetInt("unlockVehicles") > vehicle_index ){
			
			PlayerCar_Script.mCurrentLevel = PlayerPrefs.GetInt("selectedLevel");
			
			SendMessageUpwards("showGamePlay",SendMessageOptions.DontRequireReceiver);
			PlayerPrefs.SetInt("SelectedVehicle" , vehicle_index);

		}
		
	}
	
	public virtual void  OnGUI()
	{
		showVehicle();
	}
	
	public virtual void  showVehicle()
	{
		// Expects mVehicles to hold at least four entries, ordered like vehicle_index. It runs on
		// every OnGUI call, which can happen several times per frame.
		for (int i = 0  ; i < 4  ; i++) {
			if( i == vehicle_index ){
				mVehicles[i].SetActive(true);
				vehicle_index = i;
			}else{
				mVehicles[i].SetActive(false);
			}
		}
	}
}

/*
 * Settings switch for sound effects or music. It seeds isOn from the saved player setting, and
 * each click flips both the setting and isOn, updates the switch sprite and saves the player data.
 * Turning music off stops the background music at once, and turning it on restarts the menu track.
 */
using UnityEngine;
 
public class ButtonSettingsSoundMusic : MonoBehaviour {
	public enum ToggleType{
		Sound,
		Music
	}
	
	public ToggleType toggleType;
	public UISprite sprite;
	public bool isOn = true;
	
	// Use this for initialization
	void Start () {
		//get the initial state
		init();
		updateImage();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void init() {
		switch(toggleType){
			case ToggleType.Sound:	isOn = PlayerDataManager.Instance.playerData.settingSFX;		break;
			case ToggleType.Music:	isOn = PlayerDataManager.Instance.playerData.settingBGM;		break;
		}
	}
	
	public void updateImage() {
		if(isOn){
			sprite.spriteName = "OPTION_SWITCH_ON";
		}else{
			sprite.spriteName = "OPTION_SWITCH_OFF";
		}
	}
	
	/// <summary>
	/// isOn is flipped separately from the stored setting, so the two match only because Start ran
	/// init first.
	/// </summary>
	public void OnClick() {
		if(toggleType == ToggleType.Sound){
			PlayerDataManager.Instance.playerData.settingSFX = !PlayerDataManager.Instance.playerData.settingSFX;
		}else if(toggleType == ToggleType.Music){
			PlayerDataManager.Instance.playerData.settingBGM = !PlayerDataManager.Instance.playerData.settingBGM;
			if(!PlayerDataManager.Instance.playerData.settingBGM){
				AudioManager.Instance.stopBGM();
			}else{
				AudioManager.Instance.playBGM(AudioManager.Instance.getAudioBank().bgmMenu,0.8f,true);		
			}
		}
		isOn = !isOn;
		
		if(isOn){
			AudioManager.playOneShot(AudioManager.Instance.getAudioBank().buttonGeneric);
		}else{
			AudioManager.playOneShot(AudioManager.Instance.getAudioBank().buttonGeneric);
		}
		updateImage();
		PlayerDataManager.Instance.savePlayerData();
	}
}

/*
 * Shows one GameMage in the scene. loadMage stores the mage and installs the sprite atlas loaded
 * from Resources under Mages/; after that, loadSprite, loadPortrait, playAnimation and
 * loadAudioClip act on that mage. Load failures are logged through GameHelper instead of thrown.
 * MageLoaderMenu drives this component on a menu screen and fills the name, level and ability
 * labels from the selected mage, which MageManager sets up first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/**
 * Mage Loaders
 * 		For loading mage character into the game
 */
public class MageLoaderGame : MonoBehaviour{
	
	public enum SpriteState{
		Normal,
		Happy,
		Sad
	}
	
	public enum PortraitType{
		Large_Unlocked,
		Large_Locked,
		Mini
	}
	
	/// <summary>
	/// Receives the atlas and sprite names; loadSprite and loadPortrait both write spriteName, so
	/// whichever runs last decides what is shown.
	/// </summary>
	public UISprite mageSprite;
	/// <summary>
	/// Optional; playAnimation does nothing while it is unassigned.
	/// </summary>
	public Animation mageAnimation;
	
	public List<AudioClip> mageAudioHappy;
	public List<AudioClip> mageAudioSad;

	/// <summary>
	/// Set by loadMage and read by loadSprite and loadAudioClip, so loadMage must run before them.
	/// </summary>
	private GameMage mageInfo;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void loadMage(GameMage mage){
		// Stored before the try, so the mage is kept even when its atlas fails to load.
		this.mageInfo = mage;
		try{
			GameHelper.Log("Loading mage from: \"Mages/"+mage.atlas+"\"");
			//Sprite Atlas
			GameObject atlasPrefab = (GameObject)Resources.Load("Mages/"+mage.atlas, typeof(GameObject));
			if(atlasPrefab != null){
				UIAtlas atlas = atlasPrefab.GetComponent<UIAtlas>();
				if(atlas != null){
					mageSprite.atlas = atlas;
				}else{
					GameHelper.LogError("Unable to load mage atlas component from \"Mages/"+mage.atlas+"\"");
				}
			}else{
				GameHelper.LogError("Unable to load mage from \"Mages/"+mage.atlas+"\"");
			}
		}catch(Exception e){
			GameHelper.LogError("Error occurred loading mage atlas (game)" + e.StackTrace);
		}
		
	}
	
	public void loadSprite(SpriteState spriteState){
		try{
			string spriteName = mageInfo.spriteNormal;
			// Normal, and any state not listed, keeps spriteNormal.
			switch(spriteState){
			//default normal
			case SpriteState.Happy:
				spriteName = mageInfo.spriteHappy;
				break;
			case SpriteState.Sad:
				spriteName = mageInfo.spriteSad;
				break;
			}
			mageSprite.spriteName = spriteName;
			mageSprite.MakePixelPerfect();
			
		}catch(Exception e){
			GameHelper.LogError("Error occurred loading mage sprite (game)" + e.StackTrace);
		}
	}
	
	public void loadPortrait(PortraitType pSize){
		try{
			// Portrait sprite names are fixed and are looked up in whichever atlas loadMage
			// installed.
			string spriteName = "portrait_a";
			switch(pSize){
			//default normal
			case PortraitType.Large_Unlocked:
				spriteName = "portrait_a";
				break;
			case PortraitType.Large_Locked:
				spriteName = "portrait_b";
				break;
			case PortraitType.Mini:
				spriteName = "portrait_mini";
				break;
			}
			mageSprite.spriteName = spriteName;
			mageSprite.MakePixelPerfect();
		}catch(Exception e){
			GameHelper.LogError("Error occurred loading mage portrait sprite (game)" + e.StackTrace);
		}
	}
	
	public void playAnimation(SpriteState spriteState){
		if(mageAnimation != null){
			//default normal
			switch(spriteState){
			case SpriteState.Happy:
				mageAnimation.Play("mage_happy");
				break;
			case SpriteState.Sad:
				mageAnimation.Play("mage_sad");
				break;
			case SpriteState.Normal:
				default:
				mageAnimation.Play("mage_normal");
				break;
			}
		}
	}

	public void loadAudioClip(){
		// Without a loaded mage, both clip lists are left as they are.
		if(mageInfo != null){

			// Clips from the previous mage are unloaded before the new set is loaded.
			if(mageAudioHappy != null){
				for(int i = 0; i < mageAudioHappy.Count; i++){
					Resources.UnloadAsset(mageAudioHappy[i]);
				}
				mageAudioHappy.Clear();
			}
			mageAudioHappy = new List<AudioClip>();
			if(mageInfo.audioHappy != null){
				for(int i = 0; i < mageInfo.audioHappy.Count; i++){
					// A missing resource loads as null and is still added, so the random pickers
					// can return null even when the list is not empty.
					AudioClip mageAudioClip = (AudioClip)Resources.Load("Mages/"+mageInfo.audioHappy[i], typeof(AudioClip));
					mageAudioHappy.Add(mageAudioClip);
				}
			}

			if(mageAudioSad != null){
				for(int i = 0; i < mageAudioSad.Count; i++){
					Resources.UnloadAsset(mageAudioSad[i]);
				}
				mageAudioSad.Clear();
			}
			mageAudioSad = new List<AudioClip>();
			if(mageInfo.audioSad != null){
				for(int i = 0; i < mageInfo.audioSad.Count; i++){
					AudioClip mageAudioClip = (AudioClip)Resources.Load("Mages/"+mageInfo.audioSad[i], typeof(AudioClip));
					mageAudioSad.Add(mageAudioClip);
				}
			}

		}
	}

	public AudioClip getRandomHappyAudioClip(){
		if(mageAudioHappy != null){
			if(mageAudioHappy.Count > 0){
				// Random.Range with int arguments excludes the upper bound, so the index runs from
				// 0 to Count - 1; with no clips loaded the method returns null.
				return mageAudioHappy[UnityEngine.Random.Range(0, mageAudioHappy.Count)];
			}else{
				return null;
			}
		}else{
			return null;
		}
	}
	
	public AudioClip getRandomSadAudioClip(){
		if(mageAudioSad != null){
			if(mageAudioSad.Count > 0){
				return mageAudioSad[UnityEngine.Random.Range(0, mageAudioSad.Count)];
			}else{
				return null;
			}
		}else{
			return null;
		}
	}

}

/**
 * Mage Loaders
 * 		For loading mage character into the game
 */
public class MageLoaderMenu : MonoBehaviour{

	public UILabel mageName;
	public UILabel mageLevel;
	public UILabel mageDesc;
	
	public MageLoaderGame mageLoader ;

	PlayerDataManager pdm;
	
	void Start () {
		// Cached before init, because init reads the selected mage from it.
		pdm = PlayerDataManager.Instance;
		init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void init(){
		// Makes sure the mage library is loaded and a selected mage is set before they are read
		// below.
		MageManager.Instance.checkSelectedMageNotEmpty();
		
		GameMage mage = pdm.tempSelectedMage;
		
		mageName.text = mage.mageName;
		mageLevel.text =  "Level " + mage.currentLevel;

		mageDesc.text =  mage.getAbilityDescription();
						
		// The atlas has to be installed before the sprite name is set, since the name is looked up
		// in it.
		mageLoader.loadMage(mage);
		mageLoader.loadSprite(MageLoaderGame.SpriteState.Normal);
		mageLoader.playAnimation(MageLoaderGame.SpriteState.Normal);
	}
}

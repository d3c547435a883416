/*
 * Shows the player's coin balance on a label, either set at once or rolled toward a target in
 * small steps. Awake caches PlayerDataManager and loads player data so that Start can fill the
 * label. The rolls read their start value back from the label's text, so that text must hold a
 * plain integer. Restarting a roll stops the running one by name, and the new roll starts from
 * whatever number the label shows mid-roll.
 */
using UnityEngine;
using System.Collections;

public class MenuBarVolts : MonoBehaviour
{
	public UILabel voltsLabel;
	public bool updateValueOnStart = true;

	protected PlayerDataManager pdm;

	// Use this for initialization
	void Awake () 
	{
		pdm = PlayerDataManager.Instance;
		pdm.getPlayerData();
	}

	void Start ()
	{
		if(updateValueOnStart)
		{
			this.updateLabel();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void updateLabel()
	{
		// voltsLabel is null-checked, so the catch covers a null pdm or playerData and logs an
		// error instead of throwing.
		try
		{
			if(voltsLabel != null)
				voltsLabel.text = pdm.playerData.coins.ToString();
		}
		catch(System.NullReferenceException)
		{
			GameHelper.LogError("Volts Label not found.");
		}
	}
	
	public void updateLabel(int currValue)
	{
		try
		{
			if(voltsLabel != null)
				voltsLabel.text = currValue.ToString();
		}
		catch(System.NullReferenceException)
		{
			GameHelper.LogError("Volts Label not found.");
		}
	}

	public void updateLabelAnimated(bool playAudio = true)
	{
		// StopCoroutine with a name only stops coroutines started with the same string, which is
		// why the string form of StartCoroutine is used.
		StopCoroutine("rollLabel2");
		StartCoroutine("rollLabel2", playAudio);
	}
	
	/// <summary>
	/// Moves 50 per tick every 0.03 seconds, with a sound on each tick. Example: going from 100 to
	/// 230, the label shows 150, then 200, then is clamped to 230.
	/// </summary>
	private IEnumerator rollLabel()
	{
		int labelValue = System.Convert.ToInt32(voltsLabel.text);
		int currValue = pdm.playerData.coins;

		bool isReverse = false;
		
		var diff = currValue - labelValue;
		
		//if score is being deducted...
		if(diff < 0)
		{
			isReverse = true;
		}
		
		while(true)
		{
			if(!isReverse)	//Mage volts are increasing
			{
				labelValue += 50;
				if(labelValue >= currValue)
				{
					labelValue = currValue;
					AudioManager.playOneShot(AudioManager.Instance.getAudioBank().voltsRoll);
					updateLabel(labelValue);
					break;
				}
			}
			else	//Mage volts are reducing
			{
				labelValue -= 50;
				if(labelValue <= currValue)
				{
					labelValue = currValue;
					AudioManager.playOneShot(AudioManager.Instance.getAudioBank().voltsRoll);
					updateLabel(labelValue);
					break;
				}
			}
			
			updateLabel(labelValue);
			AudioManager.playOneShot(AudioManager.Instance.getAudioBank().voltsRoll);
			yield return new WaitForSeconds(0.03f);
		}
		
	}
	
	private IEnumerator rollLabel2(bool playAudio)
	{
		int labelValue = System.Convert.ToInt32(voltsLabel.text);
		int currValue = pdm.playerData.coins;

		float timeInterval = 0.05f;	//can be configurable
		float totalTime = 1f;	//can be configurable
		
		int rollAmount = Mathf.Abs(currValue - labelValue);
		
		bool isReverse = false;
		
		var diff = currValue - labelValue;
		
		//if score is being deducted...
		if(diff < 0)
		{
			isReverse = true;
		}
		
		// Splits the gap into totalTime/timeInterval = 20 ticks, rounding the step per tick up.
		// Example: label 0 and coins 1010 give 50.5, so 51 per tick. After 19 ticks the label
		// reads 969, and the 20th tick passes 1010 and is clamped to it.
		var scorePerStep = Mathf.CeilToInt(rollAmount / (totalTime/timeInterval));
		
		while(true)
		{
			if(!isReverse)	//Mage volts are increasing
			{
				labelValue += scorePerStep;
				// With equal values the step is 0, so this test is true on the first pass: the
				// label is set once and the loop ends.
				if(labelValue >= currValue)
				{
					labelValue = currValue;

					if(playAudio)
					{
						AudioManager.playOneShot(AudioManager.Instance.getAudioBank().voltsRoll);
					}

					updateLabel(labelValue);
					break;
				}
			}
			else	//Mage volts are reducing
			{
				labelValue -= scorePerStep;
				if(labelValue <= currValue)
				{
					labelValue = currValue;

					if(playAudio)
					{
						AudioManager.playOneShot(AudioManager.Instance.getAudioBank().voltsRoll);
					}

					updateLabel(labelValue);
					break;
				}
			}
			
			updateLabel(labelValue);

			if(playAudio)
			{
				AudioManager.playOneShot(AudioManager.Instance.getAudioBank().voltsRoll);
			}

			yield return new WaitForSeconds(timeInterval);
		}
	}

	public void updateLabelAnimatedToValue(int rollToValue)
	{
		StopCoroutine("rollLabelToValue2");
		StartCoroutine("rollLabelToValue2", rollToValue);
	}
	
	/// <summary>
	/// Same approach as rollLabel2, but it ends at the given value, and the sound always plays on
	/// each tick.
	/// </summary>
	private IEnumerator rollLabelToValue2(int rollToValue)
	{
		int labelValue = System.Convert.ToInt32(voltsLabel.text);
		int currValue = rollToValue;

		float timeInterval = 0.05f;	//can be configurable
		float totalTime = 0.5f;	//can be configurable
		
		int rollAmount = Mathf.Abs(currValue - labelValue);
		
		bool isReverse = false;
		
		var diff = currValue - labelValue;
		
		//if score is being deducted...
		if(diff < 0)
		{
			isReverse = true;
		}
		
		// The 0.5 second total time gives 10 ticks, so the step is a tenth of the gap, rounded up.
		var scorePerStep = Mathf.CeilToInt(rollAmount / (totalTime/timeInterval));
		
		while(true)
		{
			if(!isReverse)	//Mage volts are increasing
			{
				labelValue += scorePerStep;
				if(labelValue >= currValue)
				{
					labelValue = currValue;
					AudioManager.playOneShot(AudioManager.Instance.getAudioBank().voltsRoll);
					updateLabel(labelValue);
					break;
				}
			}
			else	//Mage volts are reducing
			{
				labelValue -= scorePerStep;
				if(labelValue <= currValue)
				{
					labelValue = currValue;
					AudioManager.playOneShot(AudioManager.Instance.getAudioBank().voltsRoll);
					updateLabel(labelValue);
					break;
				}
			}
			
			updateLabel(labelValue);
			AudioManager.playOneShot(AudioManager.Instance.getAudioBank().voltsRoll);
			yield return new WaitForSeconds(timeInterval);
		}
	}
}

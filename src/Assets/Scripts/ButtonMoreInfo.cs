using UnityEngine;

public class ButtonMoreInfo : MonoBehaviour
{
	public Animation resultsPanelAnimation;
	private bool isClicked = false;

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	void OnClick()
	{
		if (isClicked == false)
		{
			resultsPanelAnimation.Play("resultsmoreinfo_panel_appear");
		}
        // Hiding the button's own object stops further clicks until it is reactivated.
        gameObject.SetActive(false);
	}
}

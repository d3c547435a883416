using UnityEngine;

public class RadioGroup : MonoBehaviour
{
	public GameObject selected;
	public GameObject selector;
	public string selectorPrefabName;
	public GameObject[] radioGroup = new GameObject[1];
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// The selector is created only once, then reparented to whichever object is selected.
	/// </summary>
	public void CenterSelectorOnObj(GameObject selectedObj)
	{
		if(this.selector == null)
		{
			this.selector = GameHelper.Instance.createGameObjectPrefab(
				"Prefabs/Classic/" + this.selectorPrefabName, 
			    selectedObj.transform
			    );
		}
		
		this.selector.transform.parent = selectedObj.transform;
		this.selector.transform.localPosition = new Vector3(0, 0, 0);
		// Fixed local scale, applied on every move.
		this.selector.transform.localScale = new Vector3(174, 262, 0);
	}

	/// <summary>
	/// Every entry must have a ShopItem component. Entries are compared by reference, and only the
	/// matching one is toggled on.
	/// </summary>
	public void UpdateGroupWithSelection(GameObject selectedObj)
	{
		this.selected = selectedObj;
		
		for(int i=0; i<this.radioGroup.Length; i++)
		{
			var shopItem = this.radioGroup[i].GetComponent<ShopItem>();
			if(this.radioGroup[i] != selectedObj)
			{
				shopItem.toggle(false);
			}
			else
			{
				shopItem.toggle(true);
			}
		}
	}
}

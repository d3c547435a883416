using UnityEngine;

public class SystemModalManager : MonoBehaviour
{
	/*
	IMPORTANT DEVELOPER NOTES
	
	(1) Note that this is a singleton class.  Call Instance to make sure this object
	has been created.
	(2) It shows one "please wait" message over every scene while the game talks to a server.
	*/

	private GameObject messageObj;
	private UILabel messageLabel;

	public SystemModalManager() {}

	private static SystemModalManager instance = null;
	public static SystemModalManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject();
				instance = go.AddComponent<SystemModalManager>();
				go.name = "singleton_systemmodalmanager";
				DontDestroyOnLoad(go);
			}
			
			return instance;
		}
	}
	
	void Awake()
	{
		if (instance)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;

		messageObj = new GameObject("SystemModal");
		messageObj.transform.parent = transform;
		messageLabel = messageObj.AddComponent<UILabel>();
		messageObj.SetActive(false);
	}

	// Show the busy message
	public void showMessage(string text)
	{
		messageLabel.text = text;
		messageObj.SetActive(true);
	}

	// Hide the busy message
	public void deleteMessage()
	{
		messageObj.SetActive(false);
	}
}

/*
 * Finds the object tagged "Scene Root" on start and takes its ClassicGame component into
 * gameManager.
 */
using UnityEngine;

public class ButtonNewPlayerTutorialStartGame : MonoBehaviour {

    public ClassicGame gameManager;
    public GameObject tipsObj;
	
	void Start () 
    {
        GameObject SceneRoot = GameObject.FindGameObjectWithTag("Scene Root");
        // If no object carries the tag, gameManager keeps whatever value was assigned beforehand.
        if (SceneRoot != null)
        {
            gameManager = SceneRoot.GetComponent<ClassicGame>();
        }
	}
	
	void Update () 
    {
	
	}

}

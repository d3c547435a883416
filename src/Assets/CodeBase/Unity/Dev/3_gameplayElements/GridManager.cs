using UnityEngine;

/// <summary>
/// Forwards tile and game-over calls to gameManager, which has no null check and must be assigned
/// before any call.
/// </summary>
public class GridManager : MonoBehaviour
{
	public ClassicGame gameManager;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void hideTiles()
	{
		gameManager.hideTiles();
	}

	public void destroyTiles()
	{
		gameManager.destroyTiles();
	}
	
	public void showGameOverExplosionEffect()
	{
		gameManager.showGameOverExplosionEffect();
	}
}

/*
 * Runs a timed pre-splash sequence as a coroutine: obj1 shows for timer1 seconds, then obj2 for
 * timer2, then gameSplash for timer3, after which sceneToLoad is loaded. With the default values
 * the whole sequence takes 4.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class PresplashManager : MonoBehaviour {

	public string sceneToLoad;

	public GameObject obj1;
	public GameObject obj2;
	public GameObject gameSplash;

	public float timer1 = 2;
	public float timer2 = 2;
	public float timer3 = 0.2f;

	// Use this for initialization
	void Awake () {
	}

	// Use this for initialization
	void Start () {
		initPlugins();
		StartCoroutine(goToScene());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void initPlugins() {

	}

	public IEnumerator goToScene() {
		obj1.SetActive(true);
		obj2.SetActive(false);
		gameSplash.SetActive(false);

		// WaitForSeconds counts scaled time, so Time.timeScale affects these delays.
		yield return new WaitForSeconds(timer1);

		obj1.SetActive(false);
		obj2.SetActive(true);
		gameSplash.SetActive(false);

		yield return new WaitForSeconds(timer2);

		obj1.SetActive(false);
		obj2.SetActive(false);
		gameSplash.SetActive(true);

		yield return new WaitForSeconds(timer3);

		//actually go to scene
		Application.LoadLevel(sceneToLoad);



	}
}

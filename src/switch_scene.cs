using UnityEngine;
using UnityEngine.SceneManagement;

public class switch_scene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	void OnMouseDown() 
	{
		// Loads the city scene with no fade and no city chosen in PlayerPrefs.
		SceneManager.LoadScene ("CityScene");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

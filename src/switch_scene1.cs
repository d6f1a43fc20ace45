using UnityEngine;
using UnityEngine.SceneManagement;

public class switch_scene1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	void OnMouseDown() 
	{
		// Loads the scene named here directly on click.
		SceneManager.LoadScene ("asd_test");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

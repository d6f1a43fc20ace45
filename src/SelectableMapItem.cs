/*
 * On click, starts a fade and glides the camera toward this item; within 10 units it stores the
 * city name and loads the city scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectableMapItem : MonoBehaviour
{
    public Camera MainCamera;
    public string CityName;
    private GameObject TargetPosition;
    private Vector3 targetPosition;
    private bool camera_move_enabled = false;

    public float speed = 2f;

    private void Update()
    {
        if (camera_move_enabled)
        {
            // Lerp covers a share of the remaining gap each frame, so the camera slows and never
            // quite arrives, hence the distance check.
            MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, targetPosition, speed * Time.deltaTime);
            if (Vector3.Distance(MainCamera.transform.position, targetPosition) < 10) {
                PlayerPrefs.SetString("LoadCity", CityName);
                SceneManager.LoadScene("CityScene");
            }
        }
	}

    private void OnMouseDown()
    {
        targetPosition = this.gameObject.transform.position;
        camera_move_enabled = true;
        SceneFade sceneFade = GameObject.Find("Fade").GetComponent<SceneFade>();

        sceneFade.BeginFade(1);
    }

}

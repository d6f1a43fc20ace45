/*
 * Returns to the map scene when its public method is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestButtonManager : MonoBehaviour
{

    public void BackToMap()
    {
        SceneManager.LoadScene("Map");
    }

}

using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwitcherScript : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Restart()
    {
        // Loads by build index, so the scene order in build settings matters.
        SceneManager.LoadScene(1);
    }

    public void FinishedPaintLevel()
    {

        Debug.Log("Pressed");
        // The screenshot only happens during a later render, but the scene load is requested in
        // the same call.
        ScreenShotManager.Static_TakeScreenShot(Screen.width , Screen.height);
        SceneManager.LoadScene("Finished");
    }
}

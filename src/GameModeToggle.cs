using UnityEngine;
using UnityEngine.SceneManagement;

public class GameModeToggle : MonoBehaviour
{
    public GameObject player;

    private bool toggle;
    public SceneSwitcherScript sceneSwitch;

    // Start is called before the first frame update
    void Start()
    {
        toggle = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Space and Escape are only handled once spectator mode is on.
        if(toggle)
        {
            if(Input.GetKeyDown(KeyCode.Space))
            {
                sceneSwitch.Restart();
            }

            if(Input.GetKeyDown(KeyCode.Escape))
            {
                // Application.Quit does nothing in the editor.
                Application.Quit();
            }
        }
    }

    public void SpectatorMode()
    {
        // Turning off the player also stops its shooting scripts.
        player.SetActive(false);
        toggle = true;
    }
}

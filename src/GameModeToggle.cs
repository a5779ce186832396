using UnityEngine;
using UnityEngine.SceneManagement;

public class GameModeToggle : MonoBehaviour
{
    public GameObject player;

    private bool isSpectating;
    public SceneSwitcherScript sceneSwitch;

    // Start is called before the first frame update
    void Start()
    {
        isSpectating = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Space and Escape are only handled once spectator mode is on.
        if(isSpectating)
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
        isSpectating = true;
    }
}

using UnityEngine;

public class PauseManager : MonoBehaviour
{

    public bool isPaused;
    public GameObject pausedMenu;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The cursor is shown only while paused and is reapplied every frame.
        Cursor.visible = isPaused;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseToggle();
        }
    }
    /// <summary>
    /// Public so a menu button can resume as well as Escape.
    /// </summary>
    public void PauseToggle()
    {
        isPaused = !isPaused;
        pausedMenu.SetActive(isPaused);
    }

}

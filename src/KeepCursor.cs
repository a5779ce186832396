using UnityEngine;

public class KeepCursor : MonoBehaviour
{
    public SceneSwitcherScript sceneTransition;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            // Shown again on each click in case something hid it.
            Cursor.visible = true;
        }

        if(Input.GetKeyDown(KeyCode.Space))
        {
            sceneTransition.Restart();
        }
    }
}

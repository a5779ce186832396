using UnityEngine;

public class Shooting : MonoBehaviour
{
    public GameObject paintBlob;
    public Color paintColor;
    public PauseManager pausedManager;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Blocks firing while the pause menu is open.
        if (Input.GetMouseButtonDown(0) && !pausedManager.isPaused)
        {
            Launch();
        }
    }

    void Launch()
    {
        GameObject BlobPaint = Instantiate(paintBlob, transform.position, transform.rotation);
        // The colour is set before the blob's Start runs, so Start applies it.
        BlobPaint.GetComponent<PaintBlob>().color = paintColor;
    }
}

using UnityEngine;
using UnityEngine.UI;

public class SetScreenShotImage : MonoBehaviour
{
    public RawImage displayImage;
    public Texture image;
    // Start is called before the first frame update
    void Start()
    {
        displayImage.texture = image;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class SetScreenShotImage : MonoBehaviour
{
    public RawImage displayImage;
    public Texture image;
    // Start is called before the first frame update
    void Start()
    {
        Texture2D shot = new Texture2D(2, 2, TextureFormat.ARGB32, false);
        shot.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/ScreenShot.png"));
        image = shot;
        displayImage.texture = image;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

/*
 * Saves one camera frame as a PNG when asked through a static call. Static_TakeScreenShot goes
 * through the instance stored in Start; TakeScreenShot gives the camera a temporary render texture
 * and raises a flag. The render pipeline's frame-begin event, subscribed while enabled, calls
 * OnPostRender, which sees the flag, writes ScreenShot.png under persistentDataPath, then releases
 * the texture. Static calls need some instance's Start to have run first.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Experimental.Rendering;
using UnityEngine.SceneManagement;

public class ScreenShotManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so the last instance started is the one that gets used.
    /// </summary>
    private static ScreenShotManager instance;
    public Camera myCamera;
    private bool screenShotTheFrame;
    // Start is called before the first frame update
    void Start()
    { 
        instance = this;
        myCamera = gameObject.GetComponent<Camera>();
    }

    void OnEnable()
    {
        RenderPipeline.beginFrameRendering += RenderPipeline_beginFrameRendering;
    }

    void OnDisable()
    {
        RenderPipeline.beginFrameRendering -= RenderPipeline_beginFrameRendering;
    }

    private void RenderPipeline_beginFrameRendering(Camera[] obj)
    {
        OnPostRender();
    }

    void OnPostRender()
    {
        if(screenShotTheFrame)
        {
            // Cleared first so only one frame is captured per request.
            screenShotTheFrame = false;

            RenderTexture targetTexture = myCamera.targetTexture;

            Texture2D renderResult = new Texture2D(targetTexture.width, targetTexture.height, TextureFormat.ARGB32, false);
            Rect rect = new Rect(0, 0, targetTexture.width, targetTexture.height);
            renderResult.ReadPixels(rect, 0, 0);

            byte[] byteArray = renderResult.EncodeToPNG();
            File.WriteAllBytes(Application.persistentDataPath + "/ScreenShot.png", byteArray);
            Debug.Log("Camer Flash");

            // Releases the texture from TakeScreenShot; the camera then renders normally again.
            RenderTexture.ReleaseTemporary(targetTexture);

            myCamera.targetTexture = null;
        }
    }

    void TakeScreenShot(int width, int height)
    {
        myCamera.targetTexture = RenderTexture.GetTemporary(width, height, 20);
        screenShotTheFrame = true;
    }

    public static void Static_TakeScreenShot(int width, int height)
    {
        instance.TakeScreenShot(width, height);
        Debug.Log("Static");
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.HDPipeline;

public class PaintStain : MonoBehaviour
{
    public Color currentColor;
    public Color targetColor;
    public Material[] splatMaterial;
    public Color splatColor;
    /// <summary>
    /// The projector's material is swapped and recoloured directly, so OnValidate must follow each
    /// change for it to show.
    /// </summary>
    public DecalProjectorComponent projector;

    int randomMat;
    float changeTime = 1.0f;
    float wait = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
        // Range's int overload excludes the max, so the index stays within splatMaterial; an empty
        // array would make SetMaterial fail.
        randomMat = Random.Range(0, splatMaterial.Length);
        SetMaterial();
        StartCoroutine("LerpColor");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Fades from the current colour to a random one over changeTime seconds, waits, then starts
    /// itself again, so the stain cycles colours for as long as the object lives.
    /// </summary>
    IEnumerator LerpColor()
    {
        //Set the target color to another random color
        currentColor = projector.m_Material.GetColor("_BaseColor");

        //Random targetColor
        float red = Random.Range(0.0f, 1.0f);
        float green = Random.Range(0.0f, 1.0f);
        float blue = Random.Range(0.0f, 1.0f);
        targetColor = new Color(red, green, blue);

        // shiftTime goes from 0 to 1; with changeTime 1 and 60 fps it grows by about 0.0167 per
        // frame.
        float shiftTime = 0.0f; //Used to shift the lerp function

        while (shiftTime < 1.0f)
        {
            projector.m_Material.SetColor("_BaseColor", Color.Lerp(currentColor, targetColor, shiftTime));
            // Dividing by changeTime makes the fade take changeTime seconds at any frame rate.
            shiftTime += Time.deltaTime / changeTime;
            projector.OnValidate();
            yield return null; //Go to the next frame
        }

        yield return new WaitForSeconds(wait);
        // A fresh coroutine is started rather than looping, so each cycle reads the colour left by
        // the last.
        StartCoroutine("LerpColor");
    }

    /// <summary>
    /// Public so PaintBlob can call it before Start; at that point randomMat is still 0.
    /// </summary>
    public void SetMaterial()
    {
        projector.m_Material = new Material(splatMaterial[randomMat]);
        projector.m_Material.SetColor("_BaseColor", splatColor);
        projector.OnValidate();

    }

    private void SetRandomScale()
    {
        transform.localScale += new Vector3(Random.Range(0.5f, 0.7f),0.0f, Random.Range(0.5f, 0.7f));
    }
}

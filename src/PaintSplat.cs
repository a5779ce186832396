using UnityEngine;

/// <summary>
/// Holds no behaviour; the stain logic lives in PaintStain.
/// </summary>
public class PaintSplat : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

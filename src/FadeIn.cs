using UnityEngine;
using UnityEngine.UI;

public class FadeIn : MonoBehaviour
{
    public Image fadeImage;
    float alpha;

    // Start is called before the first frame update
    void Start()
    {
        alpha = 1;
    }

    // Update is called once per frame
    void Update()
    {
        fadeImage.color = new Color(0, 0, 0, alpha);
        // Alpha drops from 1 to 0 in 2 seconds, then keeps going negative, which shows the same as
        // clear.
        alpha -= Time.deltaTime / 2;
    }
}

using UnityEngine;

public class PaintBlob : MonoBehaviour
{
    Rigidbody rb;
    public float force;
    public float upForce;

    public GameObject splater;
    public Color color;
    public Renderer ren;

    // Start is called before the first frame update
    void Start()
    {
        // Both forces are applied once at spawn, so the blob flies ballistically after; force and
        // upForce are impulse sizes, not speeds.
        rb = GetComponent<Rigidbody>();
        rb.AddForce(transform.forward * force);
        rb.AddForce(transform.up * upForce);
        // Reading ren.material gives this blob its own material copy, so each blob keeps its own
        // colour.
        ren.material.SetColor("_BaseColor", color);
    }

    // Update is called once per frame
    void Update()
    {
        //Set the rotation of the blob to be the direction of the blob
       transform.rotation = Quaternion.LookRotation(rb.velocity);
       
    }

    private void OnCollisionEnter(Collision collision)
    {
        Splat();
    }

    void Splat()
    {
        // The splat is spawned at the blob's position before the blob is destroyed, so the
        // position is still valid.
        GameObject splatNew = Instantiate(splater, transform.position, Quaternion.identity);
        splatNew.GetComponent<PaintStain>().splatColor = color;
        splatNew.GetComponent<PaintStain>().SetMaterial();
        // The splat's up axis points back along the flight path, facing the surface that was hit.
        splatNew.transform.up = -transform.forward;
        Destroy(gameObject);
    }
}

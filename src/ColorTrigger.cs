/*
 * While a collider stays in this trigger, its Shooting component is given this pallet's color.
 */
using UnityEngine;

public class ColorTrigger : MonoBehaviour
{
    public Color palletColor;

    void Start()
    {
    }

    void Update()
    {
    }

    void OnTriggerStay(Collider other)
    {
        // Searches the collider's object and its children.
        Shooting shooting = other.GetComponentInChildren<Shooting>();
        if (shooting != null)
        {
            shooting.paintColor = palletColor;
        }
    }
}

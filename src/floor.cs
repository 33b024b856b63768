/*
 * Destroys any object tagged L2O or L2X that reaches this trigger.
 */
using UnityEngine;

public class floor : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "L2O" || other.gameObject.tag == "L2X")
        {
            Destroy(other.gameObject);
        }
    }
}

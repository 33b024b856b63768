/*
 * Destroys its own game object boom seconds after the object starts.
 */
using UnityEngine;

public class Boom : MonoBehaviour
{
    public int boom=1;
    void Start()
    {
        Destroy(gameObject, boom);
    }
}

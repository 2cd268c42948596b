/*
 * Destroys its GameObject Time seconds after Start, or after one second by default. Inside this
 * class, Time means the float field.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, Time);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public float Time = 1.0f;
}

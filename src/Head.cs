/*
 * Spins its object about the z axis at 10 degrees per second, independent of frame rate, so a full
 * turn takes 36 seconds.
 */
using UnityEngine;

public class Head : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.forward, 10f * Time.deltaTime);
    }
}

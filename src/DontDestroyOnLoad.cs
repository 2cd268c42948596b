/*
 * Keeps the first instance's GameObject alive across scene loads. Any later copy destroys itself
 * in Awake, so reloading the scene does not duplicate it.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    private static DontDestroyOnLoad s_Instance;

    void Awake()
    {
        if(s_Instance)
        {
            DestroyImmediate(gameObject);
            return;
        }
        s_Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}

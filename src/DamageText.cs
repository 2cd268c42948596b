/*
 * Floating damage number. It shows damage as text, rises at Movespeed units per second, fades its
 * alpha toward zero, and destroys itself after 2 seconds.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class DamageText : MonoBehaviour
{
    public float Movespeed;
    public float alphaSpeed;

    private TextMeshPro text;
    private Color alpha;
    public float damage;

    void Start()
    {
        text = GetComponent<TextMeshPro>();
        alpha = text.color;
        // damage must be set before the first frame, because the text is written only once, here.
        text.text = damage.ToString();
        Destroy(gameObject, 2f);
    }

    void Update()
    {
        transform.Translate(new Vector3(0, Movespeed * Time.deltaTime, 0));
        // Lerping toward 0 by deltaTime × alphaSpeed gives an exponential fade that slows as the
        // text gets fainter.
        alpha.a = Mathf.Lerp(alpha.a, 0, Time.deltaTime * alphaSpeed);
        text.color = alpha;
    }

    
}

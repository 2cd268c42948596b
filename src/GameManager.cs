/*
 * Tracks stage progress and runs the start and clear flow. Once EnemyCount reaches 100, Update
 * runs StageClear, which shows Button after 1 second, and pressing R resets the Player and loads
 * Ready. StartButton fades image to black in 0.03 alpha steps, then hides Button and loads Ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public GameObject Button;
    public float EnemyCount;
    public Image image;
    bool isDie = false;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // ItemF also reads EnemyCount from this component, and it opens the golden chest once the
        // count reaches 5.
        if(EnemyCount >= 100f)
        {
            // While the count stays at 100 or more, a new StageClear starts every frame. Each one
            // only reactivates Button after its own 1-second wait.
            StartCoroutine("StageClear");
            if(Input.GetKeyDown(KeyCode.R))
            {
                // Reset runs before the scene changes, because LoadScene takes effect on the next
                // frame.
                FindObjectOfType<Player>().Reset();
                SceneManager.LoadScene("Ready");
            }
        }
    }
    public void StartButton()
    {
        Debug.Log("버튼 클릭");
        StartCoroutine(FadeControl());
    }

    IEnumerator FadeControl()
    {
        float fadeCount = 0f;
        while (fadeCount < 1f)
        {
            fadeCount += 0.03f;
            yield return new WaitForSeconds(0.01f);
            image.color = new Color(0, 0, 0, fadeCount);
        }
        // Button is hidden only after the image is fully opaque, right before Ready loads.
        Button.SetActive(false);
        SceneManager.LoadScene("Ready");
    }

    IEnumerator StageClear()
    {
        yield return new WaitForSeconds(1f);
        Button.SetActive(true);
    }
}

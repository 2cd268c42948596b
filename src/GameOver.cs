/*
 * On the game-over screen, pressing R loads the scene named Ready and calls Reset on the first
 * Player found. LoadScene completes on the next frame, so Reset still reaches a Player present
 * now.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown("r"))
        {
            SceneManager.LoadScene("Ready");
            FindObjectOfType<Player>().Reset();
        }
    }
}

/*
 * Interactable item typed as chest, head or gate. Every frame it shows FText while
 * Player.doChestText is set. The object named Chest Golden also opens once Player.chestOpen is set
 * and the GameManager on EventSystem counts at least 5. It then plays isOpenChest and activates
 * Head half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemF : MonoBehaviour
{
    public Type type;
    public static int value;

    public GameObject FText;

    public GameObject Head;

    bool isSpawn;

    public enum Type
    {
        chest, head, gate
    }

    Animator anim;
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if (Player.doChestText)
        {
            FText.SetActive(true);
        }
        else if(!Player.doChestText)
        {
            FText.SetActive(false);
        }

        // The opening logic is keyed on the object's name, so only an object named exactly Chest
        // Golden opens.
        if(gameObject.name == "Chest Golden")
        {
            if(Player.chestOpen)
            {
                if (GameObject.Find("EventSystem").GetComponent<GameManager>().EnemyCount >= 5f)
                {
                    anim.SetBool("isOpenChest", true);
                    // OpenHead sets isSpawn at its start, so this branch, which runs every frame,
                    // starts the coroutine only once.
                    if (!isSpawn)
                    {
                        StartCoroutine("OpenHead");
                    }
                }
                
            }
        }
    }

    IEnumerator OpenHead()
    {
        isSpawn = true;
        
        yield return new WaitForSeconds(0.5f);
        this.Head.SetActive(true);
    }
}

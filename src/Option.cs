/*
 * An answer button. A left-button release over its collider during a live round plays the Pop
 * animation and a tap sound, then calls Main.win if setOptions marked it right, or Main.gameOver
 * if not.
 */
using UnityEngine;
using UnityEngine.UI;

public class Option : MonoBehaviour
{
    public bool isTheRight;

    public Text optionText;

    private Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void OnMouseOver()
    {
        if(Input.GetMouseButtonUp(0) && Main.main.isAlive)
        {
            anim.Play("Pop");
            AudioManager.audioManager.playTapSound();

            if(isTheRight)
            {
                Main.main.win();
            } else
            {
                if (!isTheRight && Main.main.isAlive)
                {
                    Main.main.gameOver();
                }
            }
        }
    }
}

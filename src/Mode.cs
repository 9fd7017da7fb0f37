/*
 * Plays a tap sound, then loads the scene named in modeName, when the left mouse button is
 * released over this object's collider.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mode : MonoBehaviour
{
    public string modeName;

    void Start()
    {
        
    }

    void OnMouseOver()
    {
        if(Input.GetMouseButtonUp(0))
        {
            if(modeName != null)
            {
                AudioManager.audioManager.playTapSound();
                SceneManager.LoadScene(modeName);
            }
        }
    }
}

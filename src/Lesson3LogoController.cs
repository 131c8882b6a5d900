/*
 * Intro scene that hides the Android status bar and activates JieShao; its buttons load either the
 * Lesson3 scene or the BaoBaoMain scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Lesson3LogoController : MonoBehaviour
{
    public GameObject JieShao;
    void Start()
    {
        AndroidStatusBar.dimmed = false;
        AndroidStatusBar.statusBarState = AndroidStatusBar.States.Hidden;
        JieShao.SetActive(true);
    }

    public void OnStartClick()
    {
        SceneManager.LoadScene("Lesson3");
    }

    public void OnBack()
    {
        SceneManager.LoadScene("BaoBaoMain");
    }
}

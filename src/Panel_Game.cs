/*
 * Loads the PinTu scene when its button is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Panel_Game : MonoBehaviour
{
    public void OnPinTuClick()
    {
        SceneManager.LoadScene("PinTu");
    }
}

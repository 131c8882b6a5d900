/*
 * Loads the BaoBaoMain scene whenever OnBack is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class BackToStart : MonoBehaviour
{
    public void OnBack()
    {
        SceneManager.LoadScene("BaoBaoMain");
    }
}

/*
 * Keeps its object alive across scene loads, and OnBack loads Start and then reactivates the
 * object tagged read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DontDestroy : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    public void OnBack()
    {
        SceneManager.LoadScene("Start");
        GameObject.FindWithTag("read").SetActive(true);
    }

}

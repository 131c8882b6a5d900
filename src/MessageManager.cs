/*
 * Shows a timed pop-up message through one shared instance that other code reaches via Instance.
 * The panel hides itself at start and reappears, scaling up, on each Show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MessageManager : MonoBehaviour
{
    private static MessageManager instance;
    public static MessageManager Instance
    {
        get
        {
            return instance;
        }
    }

    private Text messageText;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Show writes to this cached text, so it must not be called before Start runs.
        messageText = this.transform.GetChild(0).GetChild(0).GetComponent<Text>();
        this.gameObject.SetActive(false);
    }

    public void Show(string message,float showtime=2)
    {
        messageText.text = message;
        this.gameObject.SetActive(true);
        // Cancels any pending hide so that a new message gets its full showtime.
        StopAllCoroutines();
        StartCoroutine(showTxt(showtime));
    }

    IEnumerator showTxt(float showtime)
    {
        this.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        this.transform.DOScale(1f, 0.3f);
        yield return new WaitForSeconds(showtime);
        this.transform.localScale = new Vector3(0f, 0f, 0f);
        this.gameObject.SetActive(false);
    }

    public void CloseMessagePanel()
    {
        this.gameObject.SetActive(false);
    }
    
}

/*
 * Makes a UI element draggable across a canvas. On start, the three letter texts grow to 1.3 and
 * shrink back after 0.6 seconds while the first clip plays. The press stores the grab offset,
 * dragging moves the element by it, and the end of a drag snaps the element back to a fixed
 * anchored position. When its 2D collider enters a trigger, the texts are cleared and the hand is
 * hidden. A_obj then appears with the second clip and Effect after 0.3 seconds, and NextBtn after
 * 0.8 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Lessoin2C : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler
{
    public RectTransform canvas;
    private RectTransform imgRect;
    public AudioClip[] audioList;
    public AudioSource audioPlayer;
    public GameObject A_obj;
    public Text Bg_A;
    public Text XiaoA;
    public GameObject Hand;
    public Text DaA;
    public GameObject Effect;
    public GameObject NextBtn;

    void Start()
    {
        imgRect = gameObject.GetComponent<RectTransform>();
        DaA.transform.DOScale(1.3f, 0.3f);
        Bg_A.transform.DOScale(1.3f, 0.3f);
        XiaoA.transform.DOScale(1.3f, 0.3f);
        audioPlayer.clip = audioList[0];
        audioPlayer.Play();
        StartCoroutine(waitToSuoXiao());

    }

    /// <summary>
    /// The 0.6-second delay lets the 0.3-second grow tween finish and hold for 0.3 seconds before
    /// the texts scale back to 1.
    /// </summary>
    IEnumerator waitToSuoXiao()
    {
        yield return new WaitForSeconds(0.6f);
        DaA.transform.DOScale(1f, 0.3f);
        Bg_A.transform.DOScale(1f, 0.3f);
        XiaoA.transform.DOScale(1f, 0.3f);
    }
    /// <summary>
    /// Offset from the pointer's canvas point to the element's anchored position, set on press and
    /// reset to zero on release.
    /// </summary>
    private Vector2 offset = new Vector3();
    public void OnPointerDown(PointerEventData eventData)
    {
        Vector2 mousePos = eventData.position;
        Vector2 dstPos;
        // 得到最新的偏移位置
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas, mousePos, eventData.enterEventCamera, out dstPos))
        {
            // Example: an element at (-176, 0) pressed at (-150, 20) stores (-26, -20), so
            // dragging to (-100, 50) puts it at (-126, 30).
            offset = imgRect.anchoredPosition - dstPos;

        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 mousePos = eventData.position;
        Vector2 dstPos;
        // 得到最新的偏移位置
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas, mousePos, eventData.enterEventCamera, out dstPos))
        {
            // An unmappable pointer position leaves the element where it is.
            imgRect.anchoredPosition = offset + dstPos;
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        offset = Vector2.zero;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        offset = Vector2.zero;
        // Every drag end returns the element to (-176, 0).
        imgRect.anchoredPosition = new Vector3(-176, 0, 0);
    }


    public void OnPointerEnter(PointerEventData eventData)
    {

    }

    public void OnPointerExit(PointerEventData eventData)
    {

    }
    /// <summary>
    /// Fires for any entering collider with no filter, and again on each re-entry, restarting both
    /// coroutines.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        DaA.text = string.Empty;
        XiaoA.text = string.Empty;
        Hand.SetActive(false);
        Bg_A.text = string.Empty;
        StartCoroutine(waitToShowObj());
        StartCoroutine(waitToShowNextBtn());
    }

    IEnumerator waitToShowObj()
    {
        yield return new WaitForSeconds(0.3f);
        A_obj.SetActive(true);
        // Needs at least two clips in audioList: index 0 for the intro and index 1 for the match.
        audioPlayer.clip = audioList[1];
        audioPlayer.Play();
        A_obj.transform.DOScale(1.5f, 0.5f);
        Effect.SetActive(true);

    }

    IEnumerator waitToShowNextBtn()
    {
        yield return new WaitForSeconds(0.8f);
        NextBtn.SetActive(true);

    }
    private void OnDestroy()
    {
        StopCoroutine(waitToSuoXiao());
        StopCoroutine(waitToShowObj());
        StopCoroutine(waitToShowNextBtn());
    }
}

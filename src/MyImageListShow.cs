/*
 * Runs a five-page horizontal ScrollRect carousel: a coroutine advances pages every three seconds,
 * drags snap to the nearest page, and toggle handlers jump to a page. Each path only sets
 * targetHorizontalPos, which Update eases the scroll position toward.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MyImageListShow : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public Toggle[] toggleArray;
    private ScrollRect scrollRect;
    private float targetHorizontalPos;
    private bool isDraging;
    /// <summary>
    /// Cleared by a drag or by destroy and never set true again, so auto-play exits after its
    /// current wait.
    /// </summary>
    private bool isStart;
    //所有子元素的位置
    private float[] pageArray = { 0, 1f / 4, 2f / 4, 3f / 4, 4f / 4 };
    // Use this for initialization
    void Start()
    {
        scrollRect = GetComponent<ScrollRect>();
        isStart = true;
        StartCoroutine(AutoMovePage());
    }
    /// <summary>
    /// 轮播
    /// </summary>
    /// <returns></returns>
    IEnumerator AutoMovePage()
    {
        for (int i = 0; i < 4; i++)
        {
            yield return new WaitForSeconds(3);
            if (isStart)
            {
                // After page 4, i becomes -2 and the loop increment makes it -1, so the next tick
                // shows page 0 and the cycle repeats.
                targetHorizontalPos = pageArray[i + 1];
                toggleArray[i + 1].isOn = true;
                if (i == 3)
                {//防止数组下标溢出
                    i = -2;
                }
            }
            else
            {
                break;
            }
        }
    }
    void OnDestroy()
    {
        isStart = false;
        StopCoroutine(AutoMovePage());
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        isDraging = true;
        isStart = false;
        StopCoroutine(AutoMovePage());
    }
    //拖拽结束时调用
    public void OnEndDrag(PointerEventData eventData)
    {
        isDraging = false;
        float posX = scrollRect.horizontalNormalizedPosition;
        int index = 0;
        // Picks the nearest page: posX 0.6 gives offsets 0.6, 0.35, 0.1, 0.15, 0.4, so page 2 at
        // 0.5 wins; ties keep the lower index because the test is strict.
        float offset = Mathf.Abs(pageArray[index] - posX);
        for (int i = 1; i < pageArray.Length; i++)
        {
            float offsetTemp = Mathf.Abs(pageArray[i] - posX);
            if (offsetTemp < offset)
            {
                index = i;
                offset = offsetTemp;
            }
        }
        targetHorizontalPos = pageArray[index];
        toggleArray[index].isOn = true;
    }

    void Update()
    {
        if (!isDraging)
        {
            // Closes a deltaTime*5 share of the remaining gap each frame, about 0.083 at 60 fps;
            // skipped while dragging so it does not fight the pointer.
            scrollRect.horizontalNormalizedPosition = Mathf.Lerp(scrollRect.horizontalNormalizedPosition, targetHorizontalPos, Time.deltaTime * 5f);
        }
    }
    //点击Toggle调用的方法
    public void OnMoveToPage1(bool isOn)
    {
        // Handlers act only when their toggle turns on, so the toggle that is switched off does
        // not move the page.
        if (isOn)
        {
            targetHorizontalPos = pageArray[0];
        }
    }
    public void OnMoveToPage2(bool isOn)
    {
        if (isOn)
        {
            targetHorizontalPos = pageArray[1];
        }
    }
    public void OnMoveToPage3(bool isOn)
    {
        if (isOn)
        {
            targetHorizontalPos = pageArray[2];
        }
    }
    public void OnMoveToPage4(bool isOn)
    {
        if (isOn)
        {
            targetHorizontalPos = pageArray[3];
        }
    }
    public void OnMoveToPage5(bool isOn)
    {
        if (isOn)
        {
            targetHorizontalPos = pageArray[4];
        }
    }
}

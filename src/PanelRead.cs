/*
 * Each public handler loads one story scene by name; the names must match scenes added to the
 * build settings, or LoadScene fails.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelRead : MonoBehaviour {

	public void OnAliBaBaClick()
    {
        SceneManager.LoadScene("阿里巴巴");
    }
    public void OnBaiXueGongZhuClick()
    {
        SceneManager.LoadScene("白雪公主");
    }
    public void OnBaoLianDengClick()
    {
        SceneManager.LoadScene("宝莲灯");
    }
    public void OnAilceManYouClick()
    {
        SceneManager.LoadScene("爱丽丝漫游奇境记");
    }
}

/*
 * Plays audioClip through the attached AudioSource and shows its progress twice: on a Text as
 * elapsed/total HH:MM:SS, and on a Slider as a 0–1 fraction of the clip. Start must run first to
 * fetch the AudioSource and hook up the slider. OnPlayClick then fixes the total and sets
 * canStart, after which Update refreshes the display every frame. Dragging the slider seeks by the
 * same fraction.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(AudioSource))]
public class AudioTimeController : MonoBehaviour
{
    private AudioSource audioSource;
    private int currentHour = 0;
    private int currentMinute = 0;
    private int currentSecond = 0;
    private int clipHour = 0;
    private int clipMinute = 0;
    private int clipSecond = 0;

    public AudioClip audioClip;
    public Text audioTimeText;
    public Slider audioTimeSlider;
    public bool canStart;
    void Start()
    {
        //在initialize获取AudioSource
        audioSource = GetComponent<AudioSource>();
        //slider 方法
        audioTimeSlider.onValueChanged.AddListener((float value) => { 
            SetAudioTimeValueChange (); } );
    }

    public void OnPlayClick()
    {
        if(!audioSource.isPlaying)
        {
            audioSource.clip = audioClip;
            // The total length is split into parts by truncation: 3725.4 s gives 1 h, then 125.4 /
            // 60 → 2 min, then 5.4 → 5 s, shown as 01:02:05.
            clipHour = (int)(audioSource.clip.length / 3600);
            clipMinute = (int)((audioSource.clip.length - clipHour * 3600) / 60);
            clipSecond = (int)(audioSource.clip.length - clipHour * 3600 - clipMinute * 60);
            audioSource.Play();
            // Pause and Stop never clear canStart, so the display keeps refreshing after playback
            // halts.
            canStart = true;
        }

    }



    void SetAudioTimeValueChange()
    {
        audioSource.time = audioTimeSlider.value*audioSource.clip.length;
    }
    public void OnPauseClick()
    {

        audioSource.Pause();
    }

    public void Stop()
    {
        audioSource.Stop();
    }

    /// <summary>
    /// The slider reset seeks to 0 through the listener; a paused or stopped source is played again.
    /// </summary>
    public void OnRePlayClick()
    {
        if (!audioSource.isPlaying)
        {
            audioTimeSlider.value = 0;
            OnPlayClick();
        }
        //slider设置为穿入的初始值0     
        audioTimeSlider.value = 0;
    }
    
    void Update()
    {
        if (canStart)
        {
            ShowAudioTime();
        }
    }

    //显示音频时长方法
    void ShowAudioTime()
    {   //Time属性返回以秒为单位AudioSource的播放位置，两位数格式
        currentHour = (int)audioSource.time / 3600;
        currentMinute = (int)((audioSource.time - currentHour * 3600) / 60);
        currentSecond = (int)(audioSource.time - currentHour * 3600 - currentMinute * 60);
        audioTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}/{3:D2}:{4:D2}:{5:D2}",
            currentHour,currentMinute, currentSecond, clipHour, clipMinute, clipSecond);
        // SetValueWithoutNotify keeps this per-frame sync from firing the onValueChanged listener,
        // which would otherwise seek to the position that was just read.
        audioTimeSlider.SetValueWithoutNotify(audioSource.time/ audioSource.clip.length);
    }
}

/*
 * Drives a lesson page where each caption or translation panel is toggled by its own button and
 * plays a narration clip when it appears. Start hides the background panels and calls OnBtn取消翻译,
 * so the page opens with every named panel hidden and only the show-all button visible. The
 * show-all and hide-all handlers switch every named panel together and swap which of the two
 * buttons is shown. The per-panel handlers each toggle one object and share the single
 * audioPlayer. Update casts a ray on each primary click and, when a collider tagged "sam" is hit,
 * pops SamUI in with a scale tween.
 */
using DG.Tweening;
using UnityEngine;

public class AR1Contrller : MonoBehaviour {

    /// <summary>
    /// TextList and audioList are read with the same index in OnBtn翻译, so entry i of each must
    /// belong together. The named handlers below read fixed audioList slots from 10 to 24, so
    /// audioList needs at least 25 clips.
    /// </summary>
    public GameObject[] TextList;
    public GameObject Text_ConTents;
    public GameObject Hello;
    public GameObject ImLiuTao;
    public GameObject MyFriend;
    public GameObject MyFamliy;
    public GameObject MyfamilyAndFriends;
    public GameObject LookAtMe;
    public GameObject Colours;
    public GameObject WouldYouLikeAPie;
    public GameObject HappyNewYear;
    public GameObject APuppetShow;
    public GameObject LearningTips;
    public GameObject TheEnglishAlphabet;
    public GameObject WordLists;
    public GameObject Hello2;
    public GameObject StoryTime;
    public GameObject GoodMorningMissLi;
    public GameObject GoodMorningMike;
    public GameObject HiMike;
    public GameObject Hello3;
    public GameObject HelloMike;
    public GameObject GoodAfternoonClass;
    public GameObject GoodAfternoonMissLi;
    /// <summary>
    /// Btn全部翻译 and Btn取消翻译 are kept in opposite states, because each of the two bulk handlers shows
    /// one and hides the other.
    /// </summary>
    public GameObject Btn全部翻译;
    public GameObject Btn取消翻译;

    /// <summary>
    /// BG_UI1 to BG_UI6 are only hidden in Start; nothing in this class shows them again.
    /// </summary>
    public GameObject BG_UI1;
    public GameObject BG_UI2;
    public GameObject BG_UI3;
    public GameObject BG_UI4;
    public GameObject BG_UI5;
    public GameObject BG_UI6;
    public GameObject SamUI;

    /// <summary>
    /// isDianJiSam gates the click in Update, and OnDianJISam clears it again before returning, so
    /// it stays true only while that call runs.
    /// </summary>
    private bool isDianJiSam;

    /// <summary>
    /// Every handler shares this one audioPlayer, so assigning a new clip and calling Play replaces
    /// whatever narration was running.
    /// </summary>
    public AudioSource audioPlayer;
    public AudioClip[] audioList;

    // Start is called before the first frame update
    void Start() {
        BG_UI1.SetActive(false);
        BG_UI2.SetActive(false);
        BG_UI3.SetActive(false);
        BG_UI4.SetActive(false);
        BG_UI5.SetActive(false);
        BG_UI6.SetActive(false);
        // Reusing the hide-all handler puts both buttons and every named panel into their starting
        // state. It does not iterate TextList, so those entries stay as the scene has them.
        OnBtn取消翻译();
    }

    /// <summary>
    /// Shows every named panel at once without playing any audio, and swaps the buttons so only the
    /// hide option remains visible.
    /// </summary>
    public void OnBtn全部翻译()
    {
        Btn取消翻译.SetActive(true);
        Btn全部翻译.SetActive(false);
        Text_ConTents.SetActive(true);
        Text_ConTents.SetActive(true);
        Hello.SetActive(true);
        ImLiuTao.SetActive(true);
        MyFriend.SetActive(true);
        MyFamliy.SetActive(true);
        MyfamilyAndFriends.SetActive(true);
        LookAtMe.SetActive(true);
        Colours.SetActive(true);
        WouldYouLikeAPie.SetActive(true);
        HappyNewYear.SetActive(true);
        APuppetShow.SetActive(true);
        LearningTips.SetActive(true);
        TheEnglishAlphabet.SetActive(true);
        WordLists.SetActive(true);
        Hello2.SetActive(true);
        StoryTime.SetActive(true);
        GoodMorningMissLi.SetActive(true);
        GoodMorningMike.SetActive(true);
        HiMike.SetActive(true);
        Hello3.SetActive(true);
        HelloMike.SetActive(true);
        GoodAfternoonClass.SetActive(true);
        GoodAfternoonMissLi.SetActive(true);
    }

    /// <summary>
    /// Does the reverse of OnBtn全部翻译: it hides every named panel and shows the show-all button
    /// again. Like that handler, it does not iterate TextList.
    /// </summary>
    public void OnBtn取消翻译()
    {
        Btn取消翻译.SetActive(false);
        Btn全部翻译.SetActive(true);
        Text_ConTents.SetActive(false);
        Hello.SetActive(false);
        ImLiuTao.SetActive(false);
        MyFriend.SetActive(false);
        MyFamliy.SetActive(false);
        MyfamilyAndFriends.SetActive(false);
        LookAtMe.SetActive(false);
        Colours.SetActive(false);
        WouldYouLikeAPie.SetActive(false);
        HappyNewYear.SetActive(false);
        APuppetShow.SetActive(false);
        LearningTips.SetActive(false);
        TheEnglishAlphabet.SetActive(false);
        WordLists.SetActive(false);
        Hello2.SetActive(false);
        StoryTime.SetActive(false);
        GoodMorningMissLi.SetActive(false);
        GoodMorningMike.SetActive(false);
        HiMike.SetActive(false);
        Hello3.SetActive(false);
        HelloMike.SetActive(false);
        GoodAfternoonClass.SetActive(false);
        GoodAfternoonMissLi.SetActive(false);
    }

    /// <summary>
    /// Generic toggle for buttons that pass an index; an index outside either array throws
    /// IndexOutOfRangeException. For index 3, a visible TextList[3] is hidden silently, while a
    /// hidden one is shown and audioList[3] starts playing.
    /// </summary>
    public void OnBtn翻译(int index)
    {
        // Audio plays only on the reveal branch, so hiding a panel leaves any current clip
        // running.
        if (TextList[index].activeSelf==true)
        {
            TextList[index].SetActive(false);
        }
        else
        {
            TextList[index].SetActive(true);
            audioPlayer.clip = audioList[index];
            audioPlayer.Play();
        }
    }
    /// <summary>
    /// Each named handler below follows the same toggle as OnBtn翻译 but with a fixed field and a
    /// fixed clip slot. Contents uses 11, Hello 12 and ImLiuTao 13, and so on up to WordLists at
    /// 24.
    /// </summary>
    public void OnBtnContents()
    {
        if (Text_ConTents.activeSelf == true)
        {
            Text_ConTents.SetActive(false);
        }
        else
        {
            Text_ConTents.SetActive(true);
            audioPlayer.clip =  audioList[11];
            audioPlayer.Play();
        }
    }
    public void OnBtnHello()
    {
        if (Hello.activeSelf == true)
        {
            Hello.SetActive(false);
        }
        else
        {
            Hello.SetActive(true);
            audioPlayer.clip =  audioList[12];
            audioPlayer.Play();
        }
    }
    public void OnBtnImLiuTao()
    {
        if (ImLiuTao.activeSelf == true)
        {
            ImLiuTao.SetActive(false);
        }
        else
        {
            ImLiuTao.SetActive(true);
            audioPlayer.clip =  audioList[13];
            audioPlayer.Play();
        }
    }
    public void OnBtnMyFriend()
    {
        if (MyFriend.activeSelf == true)
        {
            MyFriend.SetActive(false);
        }
        else
        {
            MyFriend.SetActive(true);
            audioPlayer.clip =  audioList[14];
            audioPlayer.Play();
        }
    }
    public void OnBtnMyFamily()
    {
        if (MyFamliy.activeSelf == true)
        {
            MyFamliy.SetActive(false);
        }
        else
        {
            MyFamliy.SetActive(true);
            audioPlayer.clip =  audioList[15];
            audioPlayer.Play();
        }
    }
    public void OnBtnMyFamilyAndFriends()
    {
        if (MyfamilyAndFriends.activeSelf == true)
        {
            MyfamilyAndFriends.SetActive(false);
        }
        else
        {
            MyfamilyAndFriends.SetActive(true);
            audioPlayer.clip =  audioList[16];
            audioPlayer.Play();
        }
    }
    public void OnBtnLookAtMe()
    {
        if (LookAtMe.activeSelf == true)
        {
            LookAtMe.SetActive(false);
        }
        else
        {
            LookAtMe.SetActive(true);
            audioPlayer.clip =  audioList[17];
            audioPlayer.Play();
        }
    }
    public void OnBtnColours()
    {
        if (Colours.activeSelf == true)
        {
            Colours.SetActive(false);
        }
        else
        {
            Colours.SetActive(true);
            audioPlayer.clip = audioList[18];
            audioPlayer.Play();
        }
    }
    public void OnBtnWouldYouLikeAPie()
    {
        if (WouldYouLikeAPie.activeSelf == true)
        {
            WouldYouLikeAPie.SetActive(false);
        }
        else
        {
            WouldYouLikeAPie.SetActive(true);
            audioPlayer.clip = audioList[19];
            audioPlayer.Play();
        }
    }
    public void OnBtnHappyNewYear()
    {
        if (HappyNewYear.activeSelf == true)
        {
            HappyNewYear.SetActive(false);
        }
        else
        {
            HappyNewYear.SetActive(true);
            audioPlayer.clip = audioList[20];
            audioPlayer.Play();
        }
    }
    public void OnBtnAPuppetShow()
    {
        if (APuppetShow.activeSelf == true)
        {
            APuppetShow.SetActive(false);
        }
        else
        {
            APuppetShow.SetActive(true);
            audioPlayer.clip = audioList[21];
            audioPlayer.Play();
        }
    }
    public void OnBtnLearningTips()
    {
        if (LearningTips.activeSelf == true)
        {
            LearningTips.SetActive(false);
        }
        else
        {
            LearningTips.SetActive(true);
            audioPlayer.clip = audioList[22];
            audioPlayer.Play();
        }
    }
    public void OnBtnTheEnglishAlahabet()
    {
        if (TheEnglishAlphabet.activeSelf == true)
        {
            TheEnglishAlphabet.SetActive(false);
        }
        else
        {
            TheEnglishAlphabet.SetActive(true);
            audioPlayer.clip = audioList[23];
            audioPlayer.Play();
        }
    }
    public void OnBtnWordLists()
    {
        if (WordLists.activeSelf == true)
        {
            WordLists.SetActive(false);
        }
        else
        {
            WordLists.SetActive(true);
            audioPlayer.clip = audioList[24];
            audioPlayer.Play();
        }
    }
    /// <summary>
    /// Hello2 reuses clip slot 12, the same slot as OnBtnHello, so both play the same narration.
    /// </summary>
    public void OnHello2()
    {
        if (Hello2.activeSelf == true)
        {
            Hello2.SetActive(false);
        }
        else
        {
            Hello2.SetActive(true);
            audioPlayer.clip = audioList[12];
            audioPlayer.Play();
        }
    }
    /// <summary>
    /// StoryTime and the greeting handlers after it, all except Hello3, share clip slot 10.
    /// </summary>
    public void OnBtnStoryTime()
    {
        if (StoryTime.activeSelf == true)
        {
            StoryTime.SetActive(false);
        }
        else
        {
            StoryTime.SetActive(true);
            audioPlayer.clip = audioList[10];
            audioPlayer.Play();
        }
    }
    public void OnBtnGoodMorningMissLi()
    {
        if (GoodMorningMissLi.activeSelf == true)
        {
            GoodMorningMissLi.SetActive(false);
        }
        else
        {
            GoodMorningMissLi.SetActive(true);
            audioPlayer.clip = audioList[10];
            audioPlayer.Play();
        }
    }
    public void OnBtnGoodMorningMike()
    {
        if (GoodMorningMike.activeSelf == true)
        {
            GoodMorningMike.SetActive(false);
        }
        else
        {
            GoodMorningMike.SetActive(true);
            audioPlayer.clip = audioList[10];
            audioPlayer.Play();
        }
    }
    public void OnBtnHiMike()
    {
        if (HiMike.activeSelf == true)
        {
            HiMike.SetActive(false);
        }
        else
        {
            HiMike.SetActive(true);
            audioPlayer.clip = audioList[10];
            audioPlayer.Play();
        }
    }
    /// <summary>
    /// Like Hello2, Hello3 reuses slot 12.
    /// </summary>
    public void OnBtnHello3()
    {
        if (Hello3.activeSelf == true)
        {
            Hello3.SetActive(false);
        }
        else
        {
            Hello3.SetActive(true);
            audioPlayer.clip = audioList[12];
            audioPlayer.Play();
        }
    }
    public void OnBtnHelloMike()
    {
        if (HelloMike.activeSelf == true)
        {
            HelloMike.SetActive(false);
        }
        else
        {
            HelloMike.SetActive(true);
            audioPlayer.clip = audioList[10];
            audioPlayer.Play();
        }
    }
    public void OnBtnGoodAfternoonClass()
    {
        if (GoodAfternoonClass.activeSelf == true)
        {
            GoodAfternoonClass.SetActive(false);
        }
        else
        {
            GoodAfternoonClass.SetActive(true);
            audioPlayer.clip = audioList[10];
            audioPlayer.Play();
        }
    }
    public void OnBtnGoodAfternoonMissLi()
    {
        if (GoodAfternoonMissLi.activeSelf == true)
        {
            GoodAfternoonMissLi.SetActive(false);
        }
        else
        {
            GoodAfternoonMissLi.SetActive(true);
            audioPlayer.clip = audioList[10];
            audioPlayer.Play();
        }
    }

    /// <summary>
    /// Polled every frame. GetButtonDown on the Input Manager's Fire1 button is true only on the
    /// frame the press starts, so holding the button does not repeat the raycast.
    /// </summary>
    private void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            //声明射线对象，并通过摄像机发射的一条射线赋给起
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;//用于储存射击射线碰撞到的物体信息
            //摄像机发射一条射线
            if (Physics.Raycast(ray, out hit))
            {
                GameObject ob = hit.transform.gameObject;
                // The tag comparison is exact and case-sensitive.
                if (ob.transform.tag == "sam" && isDianJiSam == false)
                {
                    isDianJiSam = true;
                    OnDianJISam();
                    // No clip is assigned here, so Play restarts whichever clip a text handler set
                    // last. Before any such call, it plays whatever clip the scene assigned to
                    // audioPlayer.
                    audioPlayer.Play();
                }
            }
        }
    }

    /// <summary>
    /// Public, so it can also be wired to a button, and it then runs without the guard in Update.
    /// </summary>
    public void OnDianJISam()
    {
        Debug.Log("haha");
        SamUI.SetActive(true);
        // Zeroing the scale first makes the tween grow SamUI from nothing to the target size over
        // 0.4 seconds. Each click therefore replays the pop-in, even when SamUI is already shown.
        SamUI.transform.localScale=new Vector3(0,0,0);
        SamUI.transform.DOScale(0.0002341598f, 0.4f);
        isDianJiSam = false;
    }
}

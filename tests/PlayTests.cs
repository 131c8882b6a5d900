/*
 * Plays through the rest of the program with the same Do commands: panel and tab navigation, the
 * scene buttons, the main page carousel, the Lesson2 letters, the shu1 book page, the audio bands
 * of the stories and the Game1 race. Each test checks what is shown, the active Scene, audio clips
 * and playback, and positions or scales after given waits. A few steps call pointer handlers
 * directly with a PointerEventData instead of going through Do.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PlayTests : World
{
    static T Get<T>(string path) => GameObject.Find(path).GetComponent<T>();

    [Fact]
    public void PanelsTabsAndTheQuitDialogGoWhereTheySay()
    {
        // Opening login hides the main panel. The register and forgot-password panels open from
        // it, and each back button returns one step.
        Do("click BaoBaoManager OnLoginPanelShow");
        Assert.False(Shown("Canvas/MainPanel"));
        Do("click BaoBaoManager OnRigsterPanelShow");
        Assert.True(Shown("Canvas/RigsterPanel"));
        Do("click BaoBaoManager OnBackToLoginPanel", "click BaoBaoManager OnForgotPwdPanelShow");
        Assert.True(Shown("Canvas/ForgotPwdPanel"));
        Assert.False(Shown("Canvas/LoginPanel"));
        Do("click BaoBaoManager OnBackToLoginPanel", "click BaoBaoManager OnBackToMainPanel");
        Assert.True(Shown("Canvas/MainPanel"));
        Assert.False(Shown("Canvas/LoginPanel"));

        // Each tab click must move MainBG to the listed local y.
        foreach (var (tab, y) in new[] { ("OnKeChen", -580f), ("OnTushu", 1170f), ("OnYouXi", 330f), ("OnShouYe", -1135f) })
        {
            Do("click BaoBaoManager " + tab);
            Assert.Equal(y, GameObject.Find("BaoBaoManager/MainBG").transform.localPosition.y);
        }

        // Escape opens the quit dialog; OnNotQuit closes it, and OnQuit raises
        // Application.quitting.
        Do("key Escape");
        Assert.True(Shown("Canvas/QuitPanel"));
        Do("click BaoBaoManager OnNotQuit");
        Assert.False(Shown("Canvas/QuitPanel"));
        bool quit = false;
        Application.quitting += () => quit = true;
        Do("click BaoBaoManager OnQuit");
        Assert.True(quit);
    }

    [Fact]
    public void SceneButtonsMakeTheirSceneTheActiveOne()
    {
        // Each row loads a start scene, clicks an object's method and expects the named scene to
        // be active. Rows whose target equals their start check that reset reloads the same scene.
        foreach (var (start, click, scene) in new[]
        {
            ("BaoBaoMain", "BaoBaoManager OnLesson1Click", "Logo"), ("BaoBaoMain", "BaoBaoManager OnLesson2Click", "Lesson2Logo"),
            ("BaoBaoMain", "BaoBaoManager OnLesson3Click", "Lesson3Logo"), ("BaoBaoMain", "BaoBaoManager OnGame1Click", "Game1"),
            ("BaoBaoMain", "BaoBaoManager OnGame2Click", "Game2"), ("BaoBaoMain", "BaoBaoManager OnGame3Click", "Game3"),
            ("BaoBaoMain", "BaoBaoManager OnGushi1Click", "shu1"), ("BaoBaoMain", "Canvas/Panel_Game OnPinTuClick", "PinTu"),
            ("Lesson3Logo", "Lesson3LogoController OnStartClick", "Lesson3"), ("Lesson3Logo", "Lesson3LogoController OnBack", "BaoBaoMain"),
            ("Lesson2", "Lesson2Controller OnReset", "Lesson2"), ("Lesson2", "Lesson2Controller OnBack", "BaoBaoMain"),
            ("Game1", "game1Controller Reset", "Game1"), ("Game1", "game1Controller Onback", "BaoBaoMain"),
            ("白雪公主", "BackToStart OnBack", "BaoBaoMain"),
        })
        {
            Do("scene " + start, "wait 0.02", "click " + click);
            Assert.Equal(scene, Scene);
        }

        // Loading Lesson3Logo must show JieShao and hide the status bar.
        Do("scene Lesson3Logo", "wait 0.02");
        Assert.True(Shown("Lesson3LogoController/JieShao"));
        Assert.Equal(AndroidStatusBar.States.Hidden, AndroidStatusBar.statusBarState);

        var stories = new[] { ("OnAliBaBaClick", "阿里巴巴"), ("OnBaiXueGongZhuClick", "白雪公主"), ("OnBaoLianDengClick", "宝莲灯"), ("OnAilceManYouClick", "爱丽丝漫游奇境记") };
        foreach (var (click, scene) in stories)
        {
            // Each story is reached from BaoBaoMain through the reading panel, which needs the
            // short wait before it shows, as the main page tests check.
            Do("scene BaoBaoMain", "click BmobEngine(Clone) OnBackMassage", "wait 0.02", "click Cav/Panel_Read " + click);
            Assert.Equal(scene, Scene);
        }
        // Going back from the last story leads to the Start scene, with Read still shown.
        Do("click Read OnBack");
        Assert.Equal("Start", Scene);
        Assert.True(Shown("Read"));
    }

    [Fact]
    public void CarouselTurnsSnapsAfterADragAndFollowsItsToggles()
    {
        var rect = Get<ScrollRect>("Canvas/MainPanel/Carousel");
        // The carousel turns by itself after about three seconds: Toggle2 comes on, Toggle1 goes
        // off, and a second later the scroll stands at 0.25. With five pages, each page sits at
        // (page - 1) / 4, so Toggle3 is at 0.5 and Toggle5 at 1.
        Do("wait 3.05");
        Assert.True(Get<Toggle>("Canvas/MainPanel/Carousel/Toggle2").isOn);
        Assert.False(Get<Toggle>("Canvas/MainPanel/Carousel/Toggle1").isOn);
        Do("wait 1");
        Assert.Equal(0.25f, rect.horizontalNormalizedPosition, 1);

        // Leaving the carousel at 0.6 must end, after the wait, at the nearest page position, 0.5,
        // with Toggle3 on.
        Do("value Canvas/MainPanel/Carousel 0.6", "wait 3.5");
        Assert.True(Get<Toggle>("Canvas/MainPanel/Carousel/Toggle3").isOn);
        Assert.Equal(0.5f, rect.horizontalNormalizedPosition, 2);

        // Switching Toggle5 on turns Toggle3 off through their group and moves the scroll to 1.
        Do("click Canvas/MainPanel/Carousel/Toggle5 isOn true", "wait 2");
        Assert.False(Get<Toggle>("Canvas/MainPanel/Carousel/Toggle3").isOn);
        Assert.Equal(1f, rect.horizontalNormalizedPosition, 2);
    }

    [Fact]
    public void ALetterPlaysFollowsTheFingerMeetsItsTargetAndLeadsToTheNext()
    {
        Do("scene Lesson2", "wait 0.2");
        // On load, the letter A clip plays and DaA is scaled above 1.1, settling back to 1 after a
        // second.
        var sound = Get<AudioSource>("canvas/A/LetterA/audioPlayer");
        Assert.Equal("A", sound.clip.name);
        Assert.True(sound.isPlaying);
        Assert.True(GameObject.Find("canvas/A/LetterA/DaA").transform.localScale.x > 1.1f);
        Do("wait 1");
        Assert.Equal(1f, GameObject.Find("canvas/A/LetterA/DaA").transform.localScale.x);

        var letter = Get<Lessoin2A>("canvas/A/LetterA");
        // The press is made at the letter's own position, so any kept finger offset is zero and
        // the drag must put the letter exactly at 600, 400. OnEndDrag gets null and must return
        // the letter to anchored -176, 0.
        letter.OnPointerDown(new PointerEventData { position = letter.transform.position });
        letter.OnDrag(new PointerEventData { position = new Vector2(600, 400) });
        Assert.Equal(new Vector2(600, 400).ToString(), ((Vector2)letter.transform.position).ToString());
        letter.OnEndDrag(null);
        Assert.Equal(new Vector2(-176, 0).ToString(), letter.GetComponent<RectTransform>().anchoredPosition.ToString());

        // Touching the target finishes the letter: DaA's text is cleared, Hand hides, A_obj and
        // the effect show, A_word plays and NextBtn appears.
        Do("touch canvas/A/LetterA", "wait 1");
        Assert.Equal("", Text("canvas/A/LetterA/DaA"));
        Assert.False(Shown("canvas/A/LetterA/Hand"));
        Assert.True(Shown("canvas/A/LetterA/A_obj"));
        Assert.True(Shown("canvas/Effect"));
        Assert.Equal("A_word", sound.clip.name);
        Assert.True(Shown("canvas/A/LetterA/NextBtn"));

        Do("click Lesson2Controller OnAToB", "wait 0.1");
        Assert.False(Shown("canvas/Effect"));
        Assert.Equal("B", Get<AudioSource>("canvas/B/LetterB/audioPlayer").clip.name);
        // For i = 2 this clicks OnBToC and for i = 25 OnYToZ, so after OnAToB every step through Z
        // is taken. At the end Z is shown, and only one active object has a one-letter name.
        const string letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        for (int i = 2; i < 26; i++) Do($"click Lesson2Controller On{letters[i - 1]}To{letters[i]}");
        Assert.True(Shown("Lesson2Controller/Z"));
        Assert.Single(Engine.Objects.Where(g => g.name.Length == 1 && g.activeSelf));
    }

    [Fact]
    public void BookPageTranslatesPhrasesAndPopsSamOnATap()
    {
        Do("scene shu1", "wait 0.02");
        Assert.False(Shown("AR1/Hello"));
        // Translating all shows every phrase and the cancel button in place of the translate-all
        // button; cancelling hides them again.
        Do("click AR1 OnBtn全部翻译");
        Assert.True(Shown("AR1/Hello") && Shown("AR1/GoodAfternoonMissLi") && Shown("AR1/Btn取消翻译"));
        Assert.False(Shown("AR1/Btn全部翻译"));
        Do("click AR1 OnBtn取消翻译");
        Assert.False(Shown("AR1/Hello") || Shown("AR1/Btn取消翻译"));

        // OnBtn翻译 with 3 shows Line3 and plays page3. The same call again hides Line3, and
        // OnBtnHello plays page12.
        Do("click AR1 OnBtn翻译 3");
        Assert.True(Shown("AR1/Line3"));
        Assert.Equal("page3", Get<AudioSource>("AR1/audioPlayer").clip.name);
        Do("click AR1 OnBtn翻译 3", "click AR1 OnBtnHello");
        Assert.False(Shown("AR1/Line3"));
        Assert.Equal("page12", Get<AudioSource>("AR1/audioPlayer").clip.name);

        // A tap at 100, 100 must not show SamUI. One at 540, 960 pops it in, reaching scale
        // 0.0002341598 after half a second.
        Do("tap 100 100");
        Assert.False(Shown("AR1/SamUI"));
        Do("tap 540 960", "wait 0.5");
        Assert.True(Shown("AR1/SamUI"));
        Assert.Equal(0.0002341598f, GameObject.Find("AR1/SamUI").transform.localScale.x, 7);
    }

    [Fact]
    public void StoryPlaysTheSectionOfTheBandAndItsTimeFollowsPlayback()
    {
        Do("scene 宝莲灯", "wait 0.02");
        int seeks = 0;
        // Counting onValueChanged shows whether playback moves the time slider while raising the
        // event; the count must stay 0, so no seek happens while the clip runs.
        Get<Slider>("Canvas/Section0/audioTimeSlider").onValueChanged.AddListener(v => seeks++);
        // Bar 0.845 selects Section0, a 20-second clip. After 1.5 s the text shows whole seconds,
        // 00:00:01 of 00:00:20, and the slider lies between 1.45 / 20 = 0.0725 and 1.5 / 20 =
        // 0.075.
        Do("value Canvas/bar 0.845", "wait 1.5");
        Assert.True(Get<AudioSource>("Canvas/Section0").isPlaying);
        Assert.Equal(0, seeks);
        Assert.Equal("00:00:01/00:00:20", Text("Canvas/Section0/audioTimeText"));
        Assert.InRange(Get<Slider>("Canvas/Section0/audioTimeSlider").value, 1.45f / 20, 1.5f / 20);

        // Moving the bar to 0.815 stops Section0 and starts Section1.
        Do("value Canvas/bar 0.815", "wait 0.1");
        Assert.False(Get<AudioSource>("Canvas/Section0").isPlaying);
        Assert.True(Get<AudioSource>("Canvas/Section1").isPlaying);

        // Setting 0.5 on the 27-second Section1 seeks to 13.5 s. A second spent paused adds
        // nothing, so the text still reads 00:00:13/00:00:27, and replay starts again near 0.
        Do("value Canvas/Section1/audioTimeSlider 0.5");
        Assert.Equal(13.5f, Get<AudioSource>("Canvas/Section1").time, 2);
        Do("click Canvas/Section1 OnPauseClick", "wait 1", "click Canvas/Section1 OnPlayClick", "wait 0.02");
        Assert.Equal("00:00:13/00:00:27", Text("Canvas/Section1/audioTimeText"));
        Do("click Canvas/Section1 OnRePlayClick", "wait 0.02");
        Assert.True(Get<AudioSource>("Canvas/Section1").time < 0.1f);
    }

    [Fact]
    public void OnlyTheLatestBandPlaysAndTheGapsBetweenBandsPlayNothing()
    {
        // Bar 0.83 falls between bands, so nothing may play. After 0.09 and then 0.6, Section4
        // plays and Section13 is stopped.
        Do("scene 阿里巴巴", "wait 0.02", "value Canvas/bar 0.83", "wait 0.1");
        Assert.DoesNotContain(Engine.Objects, g => g.GetComponent<AudioSource>()?.isPlaying == true);
        Do("value Canvas/bar 0.09", "wait 0.1", "value Canvas/bar 0.6", "wait 0.1");
        Assert.False(Get<AudioSource>("Canvas/Section13").isPlaying);
        Assert.True(Get<AudioSource>("Canvas/Section4").isPlaying);
    }

    [Fact]
    public void TimeTextSplitsHoursMinutesAndSeconds()
    {
        Do("scene 宝莲灯", "wait 0.02");
        // The clip has 3725000 samples at 1000 Hz, which is 3725 s or 01:02:05. 0.999 of it is
        // 3721.275 s, shown as 01:02:01.
        Get<AudioTimeController>("Canvas/Section2").audioClip = AudioClip.Create("long", 3725000, 1, 1000, false);
        Do("click Canvas/Section2 OnPlayClick", "value Canvas/Section2/audioTimeSlider 0.999", "wait 0.02");
        Assert.Equal("01:02:01/01:02:05", Text("Canvas/Section2/audioTimeText"));
    }

    /// <summary>
    /// The 4.6 s covers the 2.1 s until a question shows plus the 2.5 s until its answers do. The
    /// last wait lets the rabbit or the wolf finish moving.
    /// </summary>
    static void Answer(string method, float seconds = 3) => Do("wait 4.6", "click game1Controller " + method, "wait " + seconds);

    [Fact]
    public void RaceAsksAQuestionThenItsAnswersAndMovesRabbitOrWolf()
    {
        Do("scene Game1", "wait 2.1");
        // Exactly one of Ti1 to Ti5 must be shown, or Single fails. Its Da answers stay hidden for
        // another 2.5 s.
        var question = Enumerable.Range(1, 5).Single(i => Shown("Canvas/Ti" + i));
        Assert.False(Shown("Canvas/Da" + question));
        Do("wait 2.5");
        Assert.True(Shown("Canvas/Da" + question));

        // A right answer moves TuZi to x 3 and drops the question, leaving 4 in tiList.
        Do("click game1Controller OnDui", "wait 3");
        Assert.Equal(3f, GameObject.Find("TuZi").transform.position.x, 1);
        Assert.Equal(4, Get<game1Controller>("game1Controller").tiList.Count);

        var camera = GameObject.Find("game1Controller/Cam").transform;
        // A wrong answer briefly shakes the camera off x 0 and moves Lang to x -6.
        Do("wait 2", "click game1Controller OnCuo", "wait 0.15");
        Assert.NotEqual(0f, camera.position.x);
        Do("wait 3");
        Assert.Equal(0f, camera.position.x);
        Assert.Equal(-6f, GameObject.Find("Lang").transform.position.x, 1);
    }

    [Fact]
    public void RaceIsWonWhenTheQuestionsRunOut()
    {
        Do("scene Game1");
        // Five answers use up every question, which wins even with two wrong, shows no GameOver
        // and disables the first mover. One right and four wrong also wins, leaving Lang at x -2.
        foreach (var method in new[] { "OnDui", "OnCuo", "OnDui", "OnCuo", "OnDui" }) Answer(method);
        Assert.True(Shown("game1Controller/Win"));
        Assert.False(Shown("game1Controller/GameOver"));
        Assert.False(Get<game1Controller>("game1Controller").moveList[0].enabled);

        Do("scene Game1");
        foreach (var method in new[] { "OnDui", "OnCuo", "OnCuo", "OnCuo", "OnCuo" }) Answer(method);
        Assert.True(Shown("game1Controller/Win"));
        Assert.Equal(-2f, GameObject.Find("Lang").transform.position.x, 1);
    }

    [Fact]
    public void RaceIsWonWhenTheRabbitReachesItsFourthStop()
    {
        Do("scene Game1");
        // After the fourth right answer, the win waits for the move: it is not there at 0.5 s but
        // is shown 3 s later. Lang is hidden and one question is still in tiList, so the fourth
        // stop wins, not running out of questions.
        for (int i = 0; i < 3; i++) Answer("OnDui");
        Answer("OnDui", 0.5f);
        Assert.False(Shown("game1Controller/Win"));
        Do("wait 3");
        Assert.True(Shown("game1Controller/Win"));
        Assert.False(Shown("Lang"));
        Assert.Single(Get<game1Controller>("game1Controller").tiList);
    }

    [Fact]
    public void RaceIsLostWhenTheWolfCatchesTheRabbit()
    {
        Do("scene Game1");
        // Four wrong answers in a row let Lang catch TuZi: GameOver and DaDou show, TuZi hides and
        // there is no Win.
        for (int i = 0; i < 4; i++) Answer("OnCuo");
        Assert.True(Shown("game1Controller/GameOver"));
        Assert.True(Shown("game1Controller/DaDou"));
        Assert.False(Shown("TuZi") || Shown("game1Controller/Win"));
    }
}

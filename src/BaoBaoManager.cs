/*
 * Drives the main menu scene. On first load it spawns the BmobEngine prefab once per process. It
 * then reads PlayerPrefs to choose between showing the locally saved coin count and logging in
 * again with the stored credentials. After any login, this class and Panel_Login both push the
 * current GameUser's coin and daynum into the text fields through Show, and OnPlayInfoChanged
 * repeats that whenever BmobEngine raises a coin, level or daynum change. The remaining handlers
 * switch panels with a 0.98-to-1 scale tween, move MainBG between fixed offsets, load other scenes
 * by name and confirm quitting.
 */
using cn.bmob.api;
using cn.bmob.exception;
using cn.bmob.http;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BaoBaoManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than in Awake, so it stays null until this manager's Start has run,
    /// and each reload of the scene overwrites it with the newest manager.
    /// </summary>
    static BaoBaoManager instance = null;//单例模式，全局
    public static BaoBaoManager Instance
    {
        get
        {
            return instance;
        }
    }

    public GameObject MainPanel;
    public GameObject LoginPanel;
    public GameObject RigsterPanel;
    public GameObject ForgotPwdPanel;
    public GameObject QuitPanel;

    public Transform MainBG;
    public Text Text_Qiandao;
    public GameObject Btn_QianDao;
    public Text Text_CoinText;
    /// <summary>
    /// Static, so it survives scene loads: only the first manager's Awake in the process spawns the
    /// BmobEngine prefab, and coming back to this scene does not spawn it again.
    /// </summary>
    public static bool _IsClone = false;
    private GameObject bmobEngine;

    private void Awake()
    {
        if (!_IsClone)
        {
            bmobEngine = Resources.Load("BmobEngine") as GameObject;
            Instantiate(bmobEngine);
            DontDestroyOnLoad(bmobEngine);
            _IsClone = true;
        }
    }
    void Start()
    {
        Application.targetFrameRate = 60;
        Screen.orientation = ScreenOrientation.Portrait;
        // Same offset as OnShouYe, so the background always starts at that position when the scene
        // loads.
        MainBG.localPosition = new Vector3(-1.627288f, -1135f, 0f);
        AndroidStatusBar.dimmed = false;
        AndroidStatusBar.statusBarState = AndroidStatusBar.States.TranslucentOverContent;//显示状态栏;
        MainPanel.transform.localScale = new Vector3(0.98f, 0.98f, 0.98f);
        MainPanel.transform.DOScale(1f, 0.1f);
        instance = this;

        // Subscribed on every scene start and removed again in OnDestroy, so a destroyed manager's
        // handler does not stay attached to the event.
        BmobEngine.Instance.OnPlayInfoChanged += OnPlayInfoChanged;

        Init();//检查是否自动登录
    }

    private void OnDestroy()
    {
        BmobEngine.Instance.OnPlayInfoChanged -= OnPlayInfoChanged;
    }

    private void Update()
    {
        // On Android the back button arrives as KeyCode.Escape; it only opens the quit
        // confirmation and never quits directly.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            OnQuitWen();
        }
    }
    /// <summary>
    /// Only coin, level and daynum changes trigger a refresh, and every other PlayInfoType is
    /// ignored. Show always rewrites both the coin and daynum text, even for a level change.
    /// </summary>
    public void OnPlayInfoChanged(PlayInfoType type)
    {
        if (type == PlayInfoType.Coin || type == PlayInfoType.Level || type == PlayInfoType.Daynum)
        {
            Show();
        }
    }

    private void Init()
    {
        // GetInt returns 0 when the key was never written, so a first launch takes the same
        // offline branch as a failed or cleared login.
        if (PlayerPrefs.GetInt("IsLogin") == 0)//如果未登录
        {
            Debug.Log("未登录");
            Text_Qiandao.text = "0";
            // A stored coin count of 0 and a missing count both display 0; the two branches differ
            // only in their log message.
            if (PlayerPrefs.GetInt("Coin") == 0)//如果没有金币
            {
                Text_CoinText.text = "0";
                Debug.Log("第一次玩，没有更新过钱");
            }
            else
            {
                Text_CoinText.text = PlayerPrefs.GetInt("Coin").ToString();
                Debug.Log("单机，保存过钱了");
            }

        }
        else
        {
            AutoLogin();//如果上次已登录
        }
    }

    public void AutoLogin()//自动登录，如果检查到上次登录成功，直接登录账户
    {
        Debug.Log(PlayerPrefs.GetString("Username", string.Empty));
        string username = PlayerPrefs.GetString("Username", string.Empty);
        string password = PlayerPrefs.GetString("Password", string.Empty);

        Debug.Log(username);
        BmobUnity bmob = BmobEngine.Instance.bmobUnity;
        // Sends the username and password that Panel_Login.LoginSucess saved, passing empty
        // strings if none were saved. On failure it clears IsLogin, so the next launch starts
        // offline. On success it stores the server user as CurrGameUser before Show reads it.
        bmob.Login<GameUser>(
            username,
            password,
            (resp, exception) =>
            {
                if (exception != null)
                {
                    MessageManager.Instance.Show("用户名或密码错误", 2);
                    PlayerPrefs.SetInt("IsLogin", 0);
                    return;
                }
                BmobEngine.Instance.CurrGameUser = resp;
                Debug.Log("自动登录成功！");
                PlayerPrefs.SetInt("IsLogin", 1);
                Show();//主界面具体数据显示
            });
    }

    /// <summary>
    /// Reads coin and daynum from the GameUser held by BmobEngine, so it depends on a login having
    /// already stored that user.
    /// </summary>
    public void Show()
    {
        GameUser user = BmobEngine.Instance.CurrGameUser;
        Text_CoinText.text = user.coin.Get().ToString();
        Text_Qiandao.text = user.daynum.Get().ToString();
    }

    public void OnQianDaoClick()
    {

        // Offline users get the login panel instead of a check-in; unlike OnLoginPanelShow, this
        // leaves MainPanel active underneath.
        if (PlayerPrefs.GetInt("IsLogin") == 0)//1表示已经登录
        {
            LoginPanel.SetActive(true);
            LoginPanel.transform.localScale = new Vector3(0.98f, 0.98f, 0.98f);
            LoginPanel.transform.DOScale(1f, 0.1f);

        }
        else
        {
            // QianDao runs only when QianDaoSpanDays returns a positive span. Zero or a negative
            // value shows the already-checked-in message instead.
            int span = BmobEngine.Instance.QianDaoSpanDays();
            if (span > 0)
            {
                BmobEngine.Instance.QianDao();
            }
            else
            {
                MessageManager.Instance.Show("今天已签到", 0.8f);
            }
        }
    }

    /// <summary>
    /// Uses the same pop as the other panels: the scale is set to 0.98, then tweened to 1 over 0.1
    /// seconds.
    /// </summary>
    public void OnLoginPanelShow()
    {
        MainPanel.SetActive(false);
        LoginPanel.SetActive(true);
        LoginPanel.transform.localScale = new Vector3(0.98f, 0.98f, 0.98f);
        LoginPanel.transform.DOScale(1f, 0.1f);
    }
    public void OnRigsterPanelShow()
    {
        LoginPanel.SetActive(false);
        RigsterPanel.SetActive(true);
    }

    public void OnForgotPwdPanelShow()
    {
        LoginPanel.SetActive(false);
        ForgotPwdPanel.SetActive(true);
        ForgotPwdPanel.transform.localScale = new Vector3(0.98f, 0.98f, 0.98f);
        ForgotPwdPanel.transform.DOScale(1f, 0.1f);
    }

    /// <summary>
    /// Closes the login and register panels together, but leaves ForgotPwdPanel as it is.
    /// </summary>
    public void OnBackToMainPanel()//返回到主菜单，目前只有登陆版块需要
    {
        LoginPanel.SetActive(false);
        RigsterPanel.SetActive(false);
        MainPanel.SetActive(true);
        MainPanel.transform.localScale = new Vector3(0.98f, 0.98f, 0.98f);
        MainPanel.transform.DOScale(1f, 0.1f);
    }
    public void OnBackToLoginPanel()
    {
        RigsterPanel.SetActive(false);
        ForgotPwdPanel.SetActive(false);
        LoginPanel.SetActive(true);
    }

    /// <summary>
    /// The lesson and game buttons each replace this scene with LoadScene; every name must match a
    /// scene included in the build.
    /// </summary>
    public void OnLesson1Click()
    {
        SceneManager.LoadScene("Logo");
    }

    public void OnLesson2Click()
    {
        SceneManager.LoadScene("Lesson2Logo");
    }

    public void OnLesson3Click()
    {
        SceneManager.LoadScene("Lesson3Logo");
    }

    public void OnGame1Click()
    {
        SceneManager.LoadScene("Game1");
    }

    public void OnGame2Click()
    {
        SceneManager.LoadScene("Game2");
    }
    public void OnGame3Click()
    {
        SceneManager.LoadScene("Game3");
    }
    public void OnGushi1Click()
    {
        SceneManager.LoadScene("shu1");
    }

    /// <summary>
    /// The four tab handlers move MainBG to a fixed y offset with no tween, keeping the x value and
    /// the z value set in Start.
    /// </summary>
    public void OnKeChen()
    {
        MainBG.localPosition = new Vector3(-1.627288f, -580, 0f);
    }
    public void OnTushu()
    {
        MainBG.localPosition = new Vector3(-1.627288f, 1170, 0f);
    }
    public void OnYouXi()
    {
        MainBG.localPosition = new Vector3(-1.627288f, 330, 0f);
    }
    public void OnShouYe()
    {
        MainBG.localPosition = new Vector3(-1.627288f, -1135, 0f);
    }
    /// <summary>
    /// Called from both Update and the UI; calling it again while the panel is open just restarts
    /// the pop tween.
    /// </summary>
    public void OnQuitWen()
    {
        QuitPanel.SetActive(true);
        QuitPanel.transform.localScale = new Vector3(0.98f, 0.98f, 0.98f);
        QuitPanel.transform.DOScale(1f, 0.1f);
    }

    /// <summary>
    /// Application.Quit has no effect inside the editor; it only ends a built player.
    /// </summary>
    public void OnQuit()
    {
        Application.Quit();
    }

    public void OnNotQuit()
    {
        QuitPanel.SetActive(false);
    }
}

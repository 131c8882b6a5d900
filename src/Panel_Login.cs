/*
 * Login panel that fills its inputs from the credentials saved in PlayerPrefs, then logs in
 * through BmobEngine's BmobUnity client. On success it stores the user as CurrGameUser and writes
 * the username, the password and IsLogin back to PlayerPrefs for BaoBaoManager.AutoLogin. It then
 * tells the main manager to return to the main panel and refresh its counters. Instance is set in
 * Awake, before any Start runs.
 */
using cn.bmob.api;
using cn.bmob.exception;
using cn.bmob.http;
using UnityEngine;
using UnityEngine.UI;
public class Panel_Login : MonoBehaviour
{
    static Panel_Login instance;

    public InputField nameInput;
    public InputField pwdInput;

    private string username;
    private string password;
    static BmobCallback<GameUser> bs;
    public static Panel_Login Instance//单例便于其他脚本调用；
    {
        get
        {
            return instance;
        }
    }
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        Init();
    }

    public void OnLoginBtnClick()
    {
        string nametext = nameInput.text;//用局部变量来传值，保证信息的完整性
        string pwdtext = pwdInput.text;
        // Both fields must be non-empty; text made only of spaces still passes this check.
        if (string.IsNullOrEmpty(nametext) || string.IsNullOrEmpty(pwdtext))
        {
            MessageManager.Instance.Show("用户名或密码为空！", 2);
        }
        else
        {
            username = nametext;
            password = pwdtext;
            UserLogin(username, password);
        }
    }

    public void UserLogin(string username, string password)//独立成一个方法，让AutoLogin()方法可以掉用
    {
        BmobUnity bmob = BmobEngine.Instance.bmobUnity;
        bmob.Login<GameUser>(
            username,
            password,
            (resp, exception) =>
            {
                // A failed login clears IsLogin but keeps the stored username and password
                // untouched.
                if (exception != null)
                {
                    MessageManager.Instance.Show("用户名或密码错误", 2);
                    PlayerPrefs.SetInt("IsLogin", 0);
                    return;
                }
                BmobEngine.Instance.CurrGameUser = resp;
                // Credentials are saved only after a successful response, so a failed attempt
                // never overwrites the stored account.
                LoginSucess(username, password);//登录成功后保存账号

                BaoBaoManager.Instance.OnBackToMainPanel();
                // Daynum is one of the types that makes OnPlayInfoChanged call Show, so this
                // refreshes both the coin and day counters for the new user.
                BaoBaoManager.Instance.OnPlayInfoChanged(PlayInfoType.Daynum);

            });
    }

    public void LoginSucess(string username, string password)
    {
        nameInput.text = username;
        pwdInput.text = password;
        PlayerPrefs.SetString("Username", username);
        PlayerPrefs.SetInt("IsLogin", 1);
        PlayerPrefs.SetString("Password", password);
    }

    public void Init()//保存的账户信息的显示;
    {
        string oldAccount = PlayerPrefs.GetString("Username", string.Empty);
        string oldPwd = PlayerPrefs.GetString("Password", string.Empty);

        // Each field is restored independently, so a saved username without a saved password still
        // fills the name field.
        if (oldAccount != string.Empty)
        {
            username = oldAccount;
            nameInput.text = username;
        }
        if (oldPwd != string.Empty)
        {
            password = oldPwd;
            pwdInput.text = password;
        }
    }
}

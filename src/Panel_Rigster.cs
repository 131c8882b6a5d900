/*
 * Validates a registration form and, if every field passes, signs the user up through Bmob,
 * carrying the locally saved coin and level into the new account. On success it saves login state
 * to PlayerPrefs and hands off to Panel_Login to log in.
 */
using UnityEngine;
using UnityEngine.UI;
using cn.bmob.api;
using cn.bmob.io;
using cn.bmob.response;
using cn.bmob.http;
using cn.bmob.exception;

using System.Text.RegularExpressions;

public class Panel_Rigster : MonoBehaviour {
	public InputField nameInput;
	public InputField emailInput;
	public InputField pwd1Input;
	
	public GameObject nameDebug;
	public GameObject emailDebug;
	public GameObject pwd1Debug;

    public void OnRegisterBtnClick()
    {
        string name = nameInput.text;
        string email = emailInput.text;
        string pwd1 = pwd1Input.text;

        // Checks run in the order phone, email, password; only the first failing field's hint is
        // shown, and later fields are left untouched. The phone pattern wants 11 digits starting
        // with 1 and then 3 to 9.
        Regex nameRegex= new Regex(@"^1[3-9]\d{9}$");//手机号正则
        Regex emailRegex= new Regex(@"^\s*([A-Za-z0-9_-]+(\.\w+)*@(\w+\.)+\w{2,5})\s*$");
        Regex pwd1Regex= new Regex(@"^[0-9a-zA-Z`~!@#$%\^&*()_+-={}|\[\]:"";'<>?,.]{6,20}$");//密码6-20位数字，字母，符号重复

        if (nameRegex.IsMatch(name))
        {
            nameDebug.SetActive(false);
            if (emailRegex.IsMatch(email))
            {
                emailDebug.SetActive(false);
                if (pwd1Regex.IsMatch(pwd1))
                {
                    pwd1Debug.SetActive(false);
					
					RegUserNow(name,pwd1,email);	
                }
                else
                {
                    pwd1Debug.SetActive(true);
                    return;
                }
            }
            else
            {
                emailDebug.SetActive(true);
                return;
            }
        }
        else
        {
            nameDebug.SetActive(true);
            return;
        }
    }


    void RegUserNow(string username,string pwd,string email)
    {
        //实例化BmobUnity对象
        BmobUnity bu = BmobEngine.Instance.bmobUnity;

        GameUser user = new GameUser();
        user.username = username;
        user.password = pwd;
        user.email = email;
        user.daynum = 0;
        // PlayerPrefs.GetInt returns 0 for a missing key, so each branch yields the saved value or
        // 0.
        if (PlayerPrefs.GetInt("Coin") != 0)
        {
            user.coin = PlayerPrefs.GetInt("Coin");
        }
        else
        {
            user.coin = 0;
        }
        if (PlayerPrefs.GetInt("Level") != 0)
        {
            user.level = PlayerPrefs.GetInt("Level");
        }
        else
        {
            user.level = 0;

        }
        //注册账号
        bu.Signup<GameUser>(user, (resp, exception) =>
        {
            // Any signup error shows the duplicate-name message and marks the player logged out.
            if (exception != null)
            {
                MessageManager.Instance.Show("用户名重复，注册失败！", 2);

                PlayerPrefs.SetInt("IsLogin", 0);

                return;
            }
            MessageManager.Instance.Show("注册并登录成功！", 2);

            // The credentials are saved before the Panel_Login call, so they persist even if that
            // login fails.
            PlayerPrefs.SetInt("IsLogin", 1);
            PlayerPrefs.SetString("Username", username);
            PlayerPrefs.SetString("Password", pwd);

            Panel_Login.Instance.UserLogin(username, pwd);
        });
    }
}

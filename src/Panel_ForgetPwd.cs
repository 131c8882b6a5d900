/*
 * Sends a Bmob password-reset request for the address in emailText, after a check that only
 * requires an @ sign. On success it hides this panel and reactivates Main; failures show an error
 * message and leave the panel open.
 */
using cn.bmob.api;
using cn.bmob.exception;
using cn.bmob.http;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Panel_ForgetPwd : MonoBehaviour
{
    public InputField emailText;
    public GameObject Main;


    public void OnResetPwdBtnClick()
    {
        string email = emailText.text;
        if (email.Contains("@") == false)
        {
            MessageManager.Instance.Show("邮箱格式错误！", 2);
        }
        else
            ResetPwd(email);
    }

    private void ResetPwd(string email)//重置密码
    {
        // IsLogin is cleared before the request is sent, so the next launch starts logged out even
        // if the reset fails.
        PlayerPrefs.SetInt("IsLogin", 0);
        BmobUnity bmob = BmobEngine.Instance.bmobUnity;
        bmob.Reset(
            email,
            (resp, exception) =>
            {
                if (exception != null)
                {
                    MessageManager.Instance.Show("邮箱错误，重置失败！", 2);
                    return;
                }

                MessageManager.Instance.Show("密码重置成功！请到邮箱里面修改密码～", 2);
                gameObject.SetActive(false);
                Main.SetActive(true);
            }
            );
    }


}

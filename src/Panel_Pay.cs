/*
 * Both handlers call the static Java pay method on an Android helper class, passing title,
 * description, amount, a flag and a listener name; only those texts and the flag differ.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pay : MonoBehaviour
{
    /**
    * 支付宝支付
    */
    public void OnZhiFuBaoPayTest()
        {
            AndroidJavaClass jc = new AndroidJavaClass("cn.bmob.pay.UnityHelper");
            jc.CallStatic("pay", new object[] { "0.02元充值", "0.02元300金币", "0.02", "0", "BmobListener" });
        }
    /**
    * 微信支付
    */
    public void OnWeiXinPayTest()
        {
            AndroidJavaClass jc = new AndroidJavaClass("cn.bmob.pay.UnityHelper");
            jc.CallStatic("pay", new object[] { "2.2元充值", "2.2元300金币", "2.2", "1", "BmobListener" });
        }
}

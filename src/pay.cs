/*
 * A test screen with immediate-mode buttons that start payments or an order query through the
 * static Java helper, and that quits when Escape is pressed.
 */
using UnityEngine;

public class pay : MonoBehaviour
{

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // On Android the back key arrives as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

    }

    private void OnGUI()
    {

        // OnGUI can run more than once per frame, and GUI.Button returns true only in the pass
        // that handles the click.
        if (GUI.Button(new Rect(50, 100, 120, 40), "支付宝支付"))
        {
            print("zhifubao");
            AndroidJavaClass jc = new AndroidJavaClass("cn.bmob.pay.UnityHelper");
            // The arguments are product name, description, amount as a string, a code that differs
            // per button, and the name of a scene object.
            jc.CallStatic("pay", "商品名1", "描述1", "0.02", "0", "Main Camera");
        }
        if (GUI.Button(new Rect(200, 100, 120, 40), "微信支付"))
        {
            print("weixin");
            AndroidJavaClass jc = new AndroidJavaClass("cn.bmob.pay.UnityHelper");
            jc.CallStatic("pay", "商品名2", "描述2", "2.2", "1", "Main Camera");
        }
        if (GUI.Button(new Rect(350, 100, 120, 40), "QQ支付"))
        {
            print("QQ");
            AndroidJavaClass jc = new AndroidJavaClass("cn.bmob.pay.UnityHelper");
            jc.CallStatic("pay", "商品名3", "描述3", "2.2", "2", "Main Camera");
        }

        if (GUI.Button(new Rect(500, 100, 120, 40), "查询订单"))
        {
            AndroidJavaClass jc = new AndroidJavaClass("cn.bmob.pay.UnityHelper");
            jc.CallStatic("query", "1234567890", "Main Camera");
        }

    }
}

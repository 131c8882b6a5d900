/*
 * Holds payment and query callbacks that are invoked by name, since nothing here calls them, and
 * each shows its result in the message panel for two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class listener : MonoBehaviour
{
    /// <summary>
    /// 返回订单号
    /// </summary>
    /// <param name="orderId">Order identifier.</param>
    void OnPay_OrderId(string orderId)
    {
        MessageManager.Instance.Show("订单号： " + orderId, 2);
    }

    /**
	 * 支付成功后会回调用的OnSucceed
	 **/
    void OnPay_Succeed(string s)
    {
        MessageManager.Instance.Show("支付成功！", 2);
        // Each successful payment credits 300 coins through BmobEngine.
        BmobEngine.Instance.AddCoin(300);
    }

    /**
	 * 支付失败后会回调的onFail
	 **/
    void OnPay_Fail(string reason)
    {
        MessageManager.Instance.Show("支付失败： " + reason, 2);
    }

    void OnQuery_Succeed(string state)
    {
        MessageManager.Instance.Show("Query Succeed,state is" + state, 2);
    }

    void OnQuery_Fail(string reason)
    {
        MessageManager.Instance.Show("Query Fail, " + reason, 2);
    }

}

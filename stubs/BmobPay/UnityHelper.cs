// Stand-in for the Bmob Pay Android plug-in (cn.bmob.pay.UnityHelper), reached through the engine
// stand-in's AndroidJavaClass. Billing is not rebuilt: it answers unpaid, and only a test's own
// call may set paid. Replies go to the named GameObject as UnitySendMessage's do.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cn.bmob.pay
{
    public static class UnityHelper
    {
        /// <summary>Set by tests only; no start, setting or command switches it.</summary>
        internal static bool paid;
        static readonly Dictionary<string, string> orders = new Dictionary<string, string>();

        /// <summary>type "0" Alipay, "1" WeChat, "2" QQ.</summary>
        public static void pay(string name, string description, string price, string type, string listener)
        {
            var target = GameObject.Find(listener);
            if (!paid)
            {
                target?.SendMessage("OnPay_Fail", "not paid: " + price + " by type " + type);
                return;
            }
            var orderId = Guid.NewGuid().ToString("N");
            orders[orderId] = "SUCCESS";
            target?.SendMessage("OnPay_OrderId", orderId);
            target?.GetComponent<MonoBehaviour>().StartCoroutine(Succeed(target, name));
        }

        // The payer confirms in the payment app a moment after the order is made.
        static IEnumerator Succeed(GameObject target, string name)
        {
            yield return new WaitForSeconds(1);
            target.SendMessage("OnPay_Succeed", name);
        }

        public static void query(string orderId, string listener)
        {
            var target = GameObject.Find(listener);
            if (paid && orders.TryGetValue(orderId, out var state)) target?.SendMessage("OnQuery_Succeed", state);
            else target?.SendMessage("OnQuery_Fail", "no paid order " + orderId);
        }
    }
}

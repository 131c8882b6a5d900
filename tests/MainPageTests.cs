/*
 * Drives the main page and its account, check-in, coin and payment flows through the text commands
 * handed to Do, then checks the page texts, the panels shown, Message, PlayerPrefs and the
 * server-side records in BmobUnity.users. Most tests begin with Register so that a signed-in user
 * exists. Anything that depends on a server reply is checked only after a short wait following the
 * click, while checks made on the page alone are asserted at once.
 */
using System;
using System.Linq;
using cn.bmob.api;
using cn.bmob.pay;
using UnityEngine;
using Xunit;

public class MainPageTests : World
{
    [Fact]
    public void MainPageOpensWithTheKeptEngineAndTheGuestsCoins()
    {
        // The orientation and status bar are first set to other values, so the asserts below pass
        // only if the scenes set portrait and the translucent bar themselves.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        AndroidStatusBar.statusBarState = AndroidStatusBar.States.Hidden;
        // With no one signed in, the 120 kept under Coin is expected on Text_CoinText, and the
        // check-in count shows 0.
        PlayerPrefs.SetInt("Coin", 120);
        Do("scene Logo", "scene BaoBaoMain", "wait 0.1");

        // Passing through Logo before BaoBaoMain checks that the second load adds no second
        // BmobEngine clone, and that the one left is the object BmobEngine.Instance points at.
        Assert.Single(Engine.Objects, g => g.name == "BmobEngine(Clone)");
        Assert.Same(BmobEngine.Instance.gameObject, GameObject.Find("BmobEngine(Clone)"));
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Assert.Equal(AndroidStatusBar.States.TranslucentOverContent, AndroidStatusBar.statusBarState);
        Assert.Equal("0", Text("BaoBaoManager/Text_Qiandao"));
        Assert.Equal("120", Text("BaoBaoManager/Text_CoinText"));
    }

    [Fact]
    public void RegisterSignsUpThenLogsInAndRefusesATakenName()
    {
        Register();
        Assert.Equal("注册并登录成功！", Message);
        Assert.Equal("13912345678", User.username);
        Assert.Equal("kid@example.com", Stored("email"));
        Assert.True(Shown("Canvas/MainPanel"));

        // A second Register with the same phone number must be refused, leave IsLogin at 0 and add
        // no second record.
        Register();
        Assert.Equal("用户名重复，注册失败！", Message);
        Assert.Equal(0, PlayerPrefs.GetInt("IsLogin"));
        Assert.Single(BmobUnity.users);
    }

    [Fact]
    public void EachBadRegisterFieldShowsItsHintAndSendsNothing()
    {
        Do("click BaoBaoManager OnLoginPanelShow", "click BaoBaoManager OnRigsterPanelShow");
        // Each call breaks one rule: a number starting with 2, a twelve-digit number, an email
        // without @, then a five-character password. Every later case also checks that the
        // previous field's hint went away.
        Fill("23912345678", "kid@example.com", "secret1");
        Assert.True(Shown("Canvas/RigsterPanel/nameDebug"));
        Fill("139123456789", "kid@example.com", "secret1");
        Assert.True(Shown("Canvas/RigsterPanel/nameDebug"));
        Fill("18812345678", "kid.example.com", "secret1");
        Assert.False(Shown("Canvas/RigsterPanel/nameDebug"));
        Assert.True(Shown("Canvas/RigsterPanel/emailDebug"));
        Fill("13912345678", "kid@example.com", "12345");
        Assert.False(Shown("Canvas/RigsterPanel/emailDebug"));
        Assert.True(Shown("Canvas/RigsterPanel/pwd1Debug"));
        Do("wait 0.1");
        // Even after the wait, none of the refused forms has reached the server.
        Assert.Empty(BmobUnity.users);
    }

    [Fact]
    public void LoginSavesTheAccountShowsTheUserAndFillsThePanelNextTime()
    {
        Register();
        // The server record gets 70 coins and the saved login is wiped, so the 70 shown after
        // logging in can only come from the server's reply.
        BmobUnity.users[0]["coin"] = 70;
        PlayerPrefs.SetInt("IsLogin", 0);
        PlayerPrefs.SetString("Username", "");
        PlayerPrefs.SetString("Password", "");
        Do("scene BaoBaoMain", "wait 0.1", "click BaoBaoManager OnLoginPanelShow", "wait 0.1",
            "type Canvas/LoginPanel/nameInput 13912345678", "type Canvas/LoginPanel/pwdInput secret1",
            "click Canvas/LoginPanel OnLoginBtnClick", "wait 0.1");

        Assert.Equal("13912345678", PlayerPrefs.GetString("Username"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsLogin"));
        Assert.True(Shown("Canvas/MainPanel"));
        Assert.False(Shown("Canvas/LoginPanel"));
        Assert.Equal("70", Text("BaoBaoManager/Text_CoinText"));

        // Reloading and reopening the login panel checks that the saved username prefills the name
        // field.
        Do("scene BaoBaoMain", "wait 0.1", "click BaoBaoManager OnLoginPanelShow", "wait 0.1");
        Assert.Equal("13912345678", GameObject.Find("Canvas/LoginPanel/nameInput").GetComponent<UnityEngine.UI.InputField>().text);
    }

    [Fact]
    public void LoginRefusesAnEmptyFieldAndAWrongPassword()
    {
        Register();
        // The command ends in a space, so pwdInput becomes empty and the empty-field message is
        // expected without any wait.
        Do("click BaoBaoManager OnLoginPanelShow", "type Canvas/LoginPanel/pwdInput ", "click Canvas/LoginPanel OnLoginBtnClick");
        Assert.Equal("用户名或密码为空！", Message);
        // A wrong password is known only from the server's reply, hence the wait before the check.
        Do("type Canvas/LoginPanel/pwdInput wrong1", "click Canvas/LoginPanel OnLoginBtnClick", "wait 0.1");
        Assert.Equal("用户名或密码错误", Message);
        Assert.Equal(0, PlayerPrefs.GetInt("IsLogin"));
    }

    [Fact]
    public void ASavedLoginSignsInByItself()
    {
        // Saved credentials for an account that does not exist yet make the automatic sign-in
        // fail, so the user stays a guest and check-in opens the login panel.
        PlayerPrefs.SetInt("IsLogin", 1);
        PlayerPrefs.SetString("Username", "13912345678");
        PlayerPrefs.SetString("Password", "secret1");
        Do("scene BaoBaoMain", "wait 0.1");
        Assert.Equal("用户名或密码错误", Message);
        Do("click BaoBaoManager OnQianDaoClick");
        Assert.True(Shown("Canvas/LoginPanel"));

        Register();
        // Once registered, a daynum of 4 set on the server must reach both the page and User when
        // the saved login signs in again on reload, still with a single engine clone.
        BmobUnity.users[0]["daynum"] = 4;
        Do("scene BaoBaoMain", "wait 0.1");
        Assert.Equal("4", Text("BaoBaoManager/Text_Qiandao"));
        Assert.Equal(4, User.daynum.Get());
        Assert.Single(Engine.Objects, g => g.name == "BmobEngine(Clone)");
    }

    [Fact]
    public void ResetPasswordForAKnownEmailClosesThePanel()
    {
        Register();
        Do("click BaoBaoManager OnLoginPanelShow", "click BaoBaoManager OnForgotPwdPanelShow",
            "type Canvas/ForgotPwdPanel/emailText kid@example.com", "click Canvas/ForgotPwdPanel OnResetPwdBtnClick", "wait 0.1");
        // Only the start is compared because more text follows the success words.
        Assert.StartsWith("密码重置成功！", Message);
        Assert.False(Shown("Canvas/ForgotPwdPanel"));
        Assert.True(Shown("Canvas/MainPanel"));
    }

    [Fact]
    public void ResetPasswordRefusesAnAddressWithoutAtAndAnUnknownEmail()
    {
        Register();
        Do("click BaoBaoManager OnLoginPanelShow", "click BaoBaoManager OnForgotPwdPanelShow",
            "type Canvas/ForgotPwdPanel/emailText kid.example.com", "click Canvas/ForgotPwdPanel OnResetPwdBtnClick");
        // An address without @ is refused on the page before any wait; an unknown address is
        // refused only after the reply, and the panel stays open.
        Assert.Equal("邮箱格式错误！", Message);
        Do("type Canvas/ForgotPwdPanel/emailText who@example.com", "click Canvas/ForgotPwdPanel OnResetPwdBtnClick", "wait 0.1");
        Assert.Equal("邮箱错误，重置失败！", Message);
        Assert.True(Shown("Canvas/ForgotPwdPanel"));
    }

    [Fact]
    public void CheckInAsksAGuestToLogInAndPaysASignedInUser()
    {
        Do("click BaoBaoManager OnQianDaoClick");
        Assert.True(Shown("Canvas/LoginPanel"));

        Register();
        Do("click BaoBaoManager OnQianDaoClick", "wait 0.1");
        // A first check-in pays 200 coins, sets daynum to 1 and stores today's date as
        // ToShortDateString text, the format the next test writes into User.enterday.
        Assert.Equal("签到成功，获得200金币", Message);
        Assert.Equal("1", Text("BaoBaoManager/Text_Qiandao"));
        Assert.Equal("200", Text("BaoBaoManager/Text_CoinText"));
        Assert.Equal(200, Stored("coin"));
        Assert.Equal(1, Stored("daynum"));
        Assert.Equal(DateTime.Today.ToShortDateString(), Stored("enterday"));
    }

    [Fact]
    public void CheckInCountsOnlyDaysInARow()
    {
        Register();
        // A second click on the same day is refused, and the coins stay at 200.
        Do("click BaoBaoManager OnQianDaoClick", "click BaoBaoManager OnQianDaoClick");
        Assert.Equal("今天已签到", Message);
        Assert.Equal(200, User.coin.Get());

        // With enterday set to yesterday, the streak grows to 2 and another 200 is paid (200 + 200
        // = 400). Three days back breaks the streak and daynum falls back to 1.
        User.enterday = DateTime.Today.AddDays(-1).ToShortDateString();
        Do("click BaoBaoManager OnQianDaoClick");
        Assert.Equal(2, User.daynum.Get());
        Assert.Equal(400, User.coin.Get());

        User.enterday = DateTime.Today.AddDays(-3).ToShortDateString();
        Do("click BaoBaoManager OnQianDaoClick");
        Assert.Equal(1, User.daynum.Get());
    }

    [Fact]
    public void CoinsChangeOnThePageAndTheServerButNeverBelowZero()
    {
        Register();
        // Adding 50 then taking 20 gives 30 on the page and the server. Taking 31 would leave -1,
        // so it is refused and both stay at 30.
        Do("click BmobEngine(Clone) AddCoin 50", "click BmobEngine(Clone) JianCoin 20", "wait 0.1");
        Assert.Equal("30", Text("BaoBaoManager/Text_CoinText"));
        Assert.Equal(30, Stored("coin"));

        Do("click BmobEngine(Clone) JianCoin 31", "wait 0.1");
        Assert.Equal("金币不足～", Message);
        Assert.Equal(30, User.coin.Get());
        Assert.Equal(30, Stored("coin"));

        // After a reload, the kept engine must still update the new page's coin text: 30 + 5 = 35.
        Do("scene BaoBaoMain", "wait 0.1", "click BmobEngine(Clone) AddCoin 5", "wait 0.1");
        Assert.Equal("35", Text("BaoBaoManager/Text_CoinText"));
        Assert.Equal(35, Stored("coin"));
    }

    [Fact]
    public void BuyingCoinsFailsUnpaidAndAddsThreeHundredWhenPaid()
    {
        Register();
        // Before UnityHelper.paid is set, the first pay test fails and no coins are added. Once it
        // is set, the second shows an order number first and credits 300 coins about a second
        // later.
        Do("click Canvas/Panel_Pay OnZhiFuBaoPayTest");
        Assert.StartsWith("支付失败： ", Message);
        Assert.Equal(0, User.coin.Get());

        UnityHelper.paid = true;
        Do("click Canvas/Panel_Pay OnWeiXinPayTest");
        Assert.StartsWith("订单号： ", Message);
        Do("wait 1.1");
        Assert.Equal("支付成功！", Message);
        Assert.Equal("300", Text("BaoBaoManager/Text_CoinText"));
        Assert.Equal(300, Stored("coin"));
    }

    [Fact]
    public void PayTestPageButtonsReachPayAndQueryAndEscapeQuits()
    {
        Do("scene PayTest", "wait 0.1");
        // Taps at y 1800 and x 110, 260 and 410 must each give a failure message ending in pay
        // type 0, 1 or 2. A tap at x 560 must give a failed query.
        foreach (var (x, type) in new[] { (110, "0"), (260, "1"), (410, "2") })
        {
            Do($"tap {x} 1800");
            Assert.StartsWith("支付失败： ", Message);
            Assert.EndsWith("type " + type, Message);
        }
        Do("tap 560 1800");
        Assert.StartsWith("Query Fail, ", Message);

        // Quitting is seen through Application.quitting, which the Escape key must raise.
        bool quit = false;
        Application.quitting += () => quit = true;
        Do("key Escape");
        Assert.True(quit);
    }

    [Fact]
    public void BackMessageShowsTheReadingPanelOnTheNextFrame()
    {
        Do("click BmobEngine(Clone) OnBackMassage");
        // The reading panel is still hidden right after the call and shows only after a short
        // wait, so it appears a frame later rather than at once.
        Assert.False(Shown("Cav/Panel_Read"));
        Do("wait 0.02");
        Assert.True(Shown("Cav/Panel_Read"));
    }

    [Fact]
    public void AMessagePopsInAndHidesAfterItsTime()
    {
        MessageManager.Instance.Show("你好", 1);
        Assert.Equal("你好", Text("Canvas/Message/Box/Text"));
        // For a one-second message, the box starts at scale 0.6, reaches 1 by half a second and is
        // hidden after 1.05 seconds in all.
        Assert.Equal(0.6f, MessageManager.Instance.transform.localScale.x, 3);
        Do("wait 0.5");
        Assert.Equal(1f, MessageManager.Instance.transform.localScale.x, 3);
        Do("wait 0.55");
        Assert.False(Shown("Canvas/Message"));
    }
}

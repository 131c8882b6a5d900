/*
 * Keeps one object alive across scene loads that holds the logged-in GameUser, changes its coins
 * and daily check-in streak, and pushes those changes to Bmob through the BmobUnity component on
 * the same GameObject. CurrGameUser must be assigned before any coin or check-in method runs. Each
 * change raises OnPlayInfoChanged and then calls UpdateUser, whose callback raises it again on
 * success.
 */
using cn.bmob.api;
using cn.bmob.io;
using System;
using UnityEngine;

public class BmobEngine : MonoBehaviour
{
    //单例模式
    private static BmobEngine instance;
    public static BmobEngine Instance
    {
        get
        {
            return instance;
        }
    }

    //网络信息
    private BmobUnity _bmobUnity;
    public BmobUnity bmobUnity
    {
        get { return _bmobUnity; }
    }

    /// <summary>
    /// Set through OnBackMassage and consumed on the next Update, which opens Panel_Read under the
    /// object tagged "cav" and clears the flag.
    /// </summary>
    public bool isReadBack;
    private GameUser gameuser;

    public GameUser CurrGameUser
    {
        get { return gameuser; }
        set { gameuser = value; }
    }

    public delegate void OnPlayerInfoChangedEvent(PlayInfoType type);
    public event OnPlayerInfoChangedEvent OnPlayInfoChanged;

    void Awake()
    {
        instance = this;
        _bmobUnity = transform.GetComponent<BmobUnity>();
        DontDestroyOnLoad(transform.gameObject);
    }

    private void Update()
    {
        if (isReadBack)
        {
            GameObject.FindWithTag("cav").transform.Find("Panel_Read").gameObject.SetActive(true);
            isReadBack = false;
        }
    }

    public void OnBackMassage()
    {
        isReadBack = true;
    }

    #region 基本信息
    public void AddCoin(int addcoin)
    {
        CurrGameUser.coin = new BmobInt(CurrGameUser.coin.Get() + addcoin);
        // The event is invoked without a null check, so at least one handler must be subscribed
        // before coins change.
        OnPlayInfoChanged(PlayInfoType.Coin);
        UpdateUser();
    }

    public void JianCoin(int jiancoin)
    {
        // A balance may reach exactly zero. With 150 coins and a cost of 200 the difference is
        // -50, so the message shows and nothing is changed or sent.
        if (CurrGameUser.coin.Get()- jiancoin<0)
        {
            MessageManager.Instance.Show("金币不足～", 2);
            return;
        }
        CurrGameUser.coin = new BmobInt(CurrGameUser.coin.Get() - jiancoin);
        OnPlayInfoChanged(PlayInfoType.Coin);
        UpdateUser();
    }
    private void UpdateUser()
    {
        // A fresh GameUser carries only the four custom fields, so only those are written, against
        // the current objectId and sessionToken.
        GameUser gu = new GameUser();
        gu.coin = CurrGameUser.coin;
        gu.level = CurrGameUser.level;
        gu.daynum = CurrGameUser.daynum;
        gu.enterday = CurrGameUser.enterday;
        _bmobUnity.UpdateUser(CurrGameUser.objectId, gu, CurrGameUser.sessionToken, (response, exception) =>
        {
            if (exception != null) //更新出错
            {
                MessageManager.Instance.Show("更新失败！", 2);
            }
            else
            {
                Debug.Log("更新信息成功！");
                OnPlayInfoChanged(PlayInfoType.Daynum);
            }
        });
    }
    #endregion

    #region 签到
    public int QianDaoSpanDays() //间隔天数
    {
        // Convert.ToDateTime parses with the current culture, and QianDao writes enterday with
        // ToShortDateString. For a check-in yesterday the span is 1 day, for the same day 0, and a
        // future date gives a negative span.
        DateTime lastday = Convert.ToDateTime(CurrGameUser.enterday);
        TimeSpan span = DateTime.Today.Subtract(lastday);

        return span.Days;

    }

    public void QianDao()
    {
        int days = QianDaoSpanDays();
        // Zero or negative spans skip the check-in, so it pays out at most once per calendar day.
        if (days > 0)
        {
            // A gap of exactly one day extends the streak, while a gap of two or more restarts it
            // at 1.
            if (days == 1) //连着1天
            {
                CurrGameUser.daynum = new BmobInt(CurrGameUser.daynum.Get() + 1);
            }
            else //重新计算
            {
                CurrGameUser.daynum = new BmobInt(1);
            }
            CurrGameUser.enterday = DateTime.Today.ToShortDateString();
            AddCoin(200);
            MessageManager.Instance.Show("签到成功，获得200金币", 2);
            // AddCoin has already sent one update that holds the new date; this call sends it again.
            UpdateUser();
        }

        
    }

    #endregion
}

#region 服务器相关
public enum PlayInfoType
{
    Level,
    Coin,
    Daynum
}
public class GameUser : BmobUser
{
    public BmobInt coin { get; set; }
    public BmobInt level { get; set; }
    public BmobInt daynum { get; set; }
    public string enterday { get; set; }

    public override void write(BmobOutput output, bool all)
    {
        base.write(output, all);

        output.Put("coin", coin);
        output.Put("level", level);
        output.Put("daynum", daynum);
        output.Put("enterday", enterday);
    }

    //在收到请求时用户信息会存在这个方法中，用get+对象来获取
    public override void readFields(BmobInput input)
    {
        base.readFields(input);

        this.coin = input.getInt("coin");
        this.level = input.getInt("level");
        this.daynum = input.getInt("daynum");
        this.enterday = input.getString("enterday");
    }
}

#endregion

/*
 * Base for scene tests: the constructor clears engine, clone, stored-user and payment state before
 * booting the host, so each test sees a fresh game. Tests drive it with text commands such as
 * type, click and wait, then read back objects, texts, the scene name and stored columns.
 */
using System.Linq;
using cn.bmob.api;
using cn.bmob.pay;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh world, booted by the example as the game starts.</summary>
public abstract class World
{
    protected World()
    {
        Engine.Reset();
        BaoBaoManager._IsClone = false;
        BmobUnity.users.Clear();
        UnityHelper.paid = false;
        Host.Boot();
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Do(command);
    }

    /// <summary>
    /// Paths are GameObject.Find hierarchy paths; Text throws if the object is absent.
    /// </summary>
    protected static bool Shown(string path) => GameObject.Find(path) != null;
    protected static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static string Message => MessageManager.Instance.transform.GetChild(0).GetChild(0).GetComponent<Text>().text;
    protected static GameUser User => BmobEngine.Instance.CurrGameUser;
    /// <summary>
    /// Single throws unless exactly one user is stored.
    /// </summary>
    protected static object Stored(string column) => BmobUnity.users.Single()[column];

    protected static void Fill(string name, string email, string password) =>
        Do("type Canvas/RigsterPanel/nameInput " + name, "type Canvas/RigsterPanel/emailInput " + email,
            "type Canvas/RigsterPanel/pwd1Input " + password, "click Canvas/RigsterPanel OnRegisterBtnClick");

    /// <summary>Signs up through the register panel, which then logs in.</summary>
    protected static void Register()
    {
        Do("click BaoBaoManager OnLoginPanelShow", "click BaoBaoManager OnRigsterPanelShow");
        Fill("13912345678", "kid@example.com", "secret1");
        // Gives the register and the login that follows time to finish before the test checks.
        Do("wait 0.1");
    }
}

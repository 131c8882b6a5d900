/*
 * Steps a landscape lesson through 26 objects, A to Z. Each OnXToY handler hides the shared Effect
 * object and the current letter, then shows the next letter. None of the handlers checks which
 * letter is showing, so the sequence stays consistent only when each button calls the handler for
 * its own letter. OnReset reloads the Lesson2 scene, and OnBack returns to the BaoBaoMain scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Lesson2Controller : MonoBehaviour
{
    /// <summary>
    /// Hidden on every step before the next letter is activated, so an effect shown for one letter
    /// never carries over into the next.
    /// </summary>
    public GameObject Effect;
    public GameObject A;
    public GameObject B;
    public GameObject C;
    public GameObject D;
    public GameObject E;
    public GameObject F;
    public GameObject G;
    public GameObject H;
    public GameObject I;
    public GameObject J;
    public GameObject K;
    public GameObject L;
    public GameObject M;
    public GameObject N;
    public GameObject O;
    public GameObject P;
    public GameObject Q;
    public GameObject R;
    public GameObject S;
    public GameObject T;
    public GameObject U;
    public GameObject V;
    public GameObject W;
    public GameObject X;
    public GameObject Y;
    public GameObject Z;

    /// <summary>
    /// Switches to landscape, unlike the portrait orientation set by the main menu, and keeps the
    /// same 60 fps target.
    /// </summary>
    void Start()
    {
        Application.targetFrameRate = 60;
        Screen.orientation = ScreenOrientation.LandscapeLeft;

    }

    /// <summary>
    /// Reloading the scene puts every letter object back into the state saved in the scene, rather
    /// than resetting the objects one by one.
    /// </summary>
    public void OnReset()
    {
        SceneManager.LoadScene("Lesson2");
    }

    public void OnBack()
    {
        // Loads BaoBaoMain by name; that scene's Start sets portrait orientation again.
        SceneManager.LoadScene("BaoBaoMain");
    }
    /// <summary>
    /// Order inside each handler: Effect off, current letter off, next letter on. If the current
    /// letter were left active, two letters would show at once.
    /// </summary>
    public void OnAToB()
    {
        Effect.SetActive(false);
        A.SetActive(false);
        B.SetActive(true);
    }

    public void OnBToC()
    {
        Effect.SetActive(false);
        B.SetActive(false);
        C.SetActive(true);
    }

    public void OnCToD()
    {
        Effect.SetActive(false);
        C.SetActive(false);
        D.SetActive(true);
    }

    public void OnDToE()
    {
        Effect.SetActive(false);
        D.SetActive(false);
        E.SetActive(true);
    }

    public void OnEToF()
    {
        Effect.SetActive(false);
        E.SetActive(false);
        F.SetActive(true);
    }
    public void OnFToG()
    {
        Effect.SetActive(false);
        F.SetActive(false);
        G.SetActive(true);
    }
    public void OnGToH()
    {
        Effect.SetActive(false);
        G.SetActive(false);
        H.SetActive(true);
    }
    public void OnHToI()
    {
        Effect.SetActive(false);
        H.SetActive(false);
        I.SetActive(true);
    }
    public void OnIToJ()
    {
        Effect.SetActive(false);
        I.SetActive(false);
        J.SetActive(true);
    }
    public void OnJToK()
    {
        Effect.SetActive(false);
        J.SetActive(false);
        K.SetActive(true);
    }
    public void OnKToL()
    {
        Effect.SetActive(false);
        K.SetActive(false);
        L.SetActive(true);
    }
    public void OnLToM()
    {
        Effect.SetActive(false);
        L.SetActive(false);
        M.SetActive(true);
    }
    public void OnMToN()
    {
        Effect.SetActive(false);
        M.SetActive(false);
        N.SetActive(true);
    }
    public void OnNToO()
    {
        Effect.SetActive(false);
        N.SetActive(false);
        O.SetActive(true);
    }
    public void OnOToP()
    {
        Effect.SetActive(false);
        O.SetActive(false);
        P.SetActive(true);
    }
    public void OnPToQ()
    {
        Effect.SetActive(false);
        P.SetActive(false);
        Q.SetActive(true);
    }
    public void OnQToR()
    {
        Effect.SetActive(false);
        Q.SetActive(false);
        R.SetActive(true);
    }
    public void OnRToS()
    {
        Effect.SetActive(false);
        R.SetActive(false);
        S.SetActive(true);
    }
    public void OnSToT()
    {
        Effect.SetActive(false);
        S.SetActive(false);
        T.SetActive(true);
    }
    public void OnTToU()
    {
        Effect.SetActive(false);
        T.SetActive(false);
        U.SetActive(true);
    }
    public void OnUToV()
    {
        Effect.SetActive(false);
        U.SetActive(false);
        V.SetActive(true);
    }
    public void OnVToW()
    {
        Effect.SetActive(false);
        V.SetActive(false);
        W.SetActive(true);
    }
    public void OnWToX()
    {
        Effect.SetActive(false);
        W.SetActive(false);
        X.SetActive(true);
    }
    public void OnXToY()
    {
        Effect.SetActive(false);
        X.SetActive(false);
        Y.SetActive(true);
    }
    /// <summary>
    /// Z has no outgoing handler, so after the last letter the only ways on are OnReset or OnBack.
    /// </summary>
    public void OnYToZ()
    {
        Effect.SetActive(false);
        Y.SetActive(false);
        Z.SetActive(true);
    }
}

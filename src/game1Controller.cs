/*
 * Runs a timed quiz: a random question from tiList appears, its matching daList answer follows,
 * and OnDui or OnCuo records the result. Each call removes the current pair, hides everything and
 * restarts waitForFirstQuestion. Correct answers move tuzi through tupos1–4 and wrong ones move
 * lang through langpos1–6, both eased each frame in Update. The game ends in Win when the lists
 * empty or tuzi reaches tupos4, and in GameOver when lang comes within 0.5 units of tuzi. Every
 * end stops the question coroutine and disables the ParallaxOffset components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class game1Controller : MonoBehaviour
{
    /// <summary>
    /// Questions and their answers are paired by index: tiList[i] goes with daList[i]. Both lists
    /// must start with the same length, and every removal takes the same index from both.
    /// </summary>
    public List<GameObject> tiList;
    public List<GameObject> daList;
    /// <summary>
    /// Cleared on any end state. waitForFirstQuestion checks it after its first wait, so a
    /// coroutine already running shows nothing more.
    /// </summary>
    private bool Continue = true;
    private int questionIndex;
    private int langMove = 3;
    

    public GameObject Cam;

    public GameObject dui;
    public GameObject cuo;

    public GameObject title;

    public GameObject GameOver;
    public GameObject Win;

    public Transform lang;
    public Transform langpos1;
    public Transform langpos2;
    public Transform langpos3;
    public Transform langpos4;
    public Transform langpos5;
    public Transform langpos6;

    public Transform tupos1;
    public Transform tupos2;
    public Transform tupos3;
    public Transform tupos4;

    public ParallaxOffset[] moveList;

    public GameObject TuZi;
    public GameObject Lang;
    public GameObject DaDou;
    public GameObject YanWu;
    public Animator ani;
    public ParticleScaler hui;
    public Animator aniLang;
    public Transform tuzi;
    public void Onback()
    {
        SceneManager.LoadScene("BaoBaoMain");
    }
    void Start()
    {
        Application.targetFrameRate = 60;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        // Started by name so that the StopCoroutine("waitForFirstQuestion") calls on win or loss
        // can stop it; Unity stops a coroutine started by name only through the string overload.
        StartCoroutine("waitForFirstQuestion");
    }


private int cuoIndex;
    private int duiIndex;
    private bool canlangMove;
    private bool canTuMove;
    private bool isJvLiDao;
    public void OnDui()
    {
        // duiIndex picks the target in Update: 1–3 go to tupos1–3, and 4 ends the game at tupos4.
        // Higher counts match no branch.
        duiIndex++;
        dui.SetActive(true);
        ani.speed = 1.8f;
        hui.particleScale = 0.8f;
        // The speed-ups last one second. waitToSlow then sets ani to 1.2, aniLang to 0.8 and the
        // scale to 0.4, the same values whichever handler started it.
        StartCoroutine(waitToSlow());
        canTuMove = true;
        // Hidden before the removal, so the shown question and answer are switched off while they
        // are still in the lists.
        HideALL();
        // Removing by value drops the first matching entry; this is index questionIndex only while
        // every list entry is a distinct object.
        tiList.Remove(tiList[questionIndex]);
        daList.Remove(daList[questionIndex]);
        if(tiList.Count==0)
        {
            canTuMove = false;
            Continue = false;
            StopCoroutine("waitForFirstQuestion");
            HideALL();
            for(var i=0;i<moveList.Length;i++)
            {
                moveList[i].enabled = false;
            }
            Win.SetActive(true);
            // Starts from scale 0, and DOScale(1, 1) grows it to full size over one second. The
            // loss panel and the Update win path start from 0.5 instead.
            Win.transform.localScale = new Vector3(0, 0, 0);
            Win.transform.DOScale(1,1);
        }
        else
        {
            StartCoroutine("waitForFirstQuestion");
        }
        
    }
    public void OnCuo()
    {
        cuoIndex++;
        cuo.SetActive(true);
        aniLang.speed = 1.2f;
        canlangMove = true;
        StartCoroutine(waitToSlow());
        // Shakes the camera for 1 s with strength 1.5 on x and y, vibrato 10 and randomness 90,
        // with no snapping and with fade-out.
        Cam.transform.DOShakePosition(1, new Vector3(1.5f, 1.5f, 0), 10,90, false, true);
        HideALL();
        tiList.Remove(tiList[questionIndex]);
        daList.Remove(daList[questionIndex]);
        if (tiList.Count == 0)
        {
            canTuMove = false;
            canlangMove = false;
            Continue = false;
            StopCoroutine("waitForFirstQuestion");
            HideALL();
            for (var i = 0; i < moveList.Length; i++)
            {
                moveList[i].enabled = false;
            }
            Win.SetActive(true);
            Win.transform.localScale = new Vector3(0, 0, 0);
            Win.transform.DOScale(1, 1);
        }
        else
        {
            StartCoroutine("waitForFirstQuestion");
        }
    }

    IEnumerator waitToSlow()
    {
        yield return new WaitForSeconds(1f);
        ani.speed = 1.2f;
        aniLang.speed = 0.8f;
        hui.particleScale = 0.4f;
    }

    public void HideALL()
    {
        for (var i = 0; i < tiList.Count; i++)
        {
            tiList[i].SetActive(false);
            daList[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (canlangMove)
        {
            if(cuoIndex==1)
            {
                // Lerping by 2·deltaTime closes a fixed share of the remaining gap each frame,
                // about 3.3% at 60 fps, so lang eases in and stops once within 0.05 units.
                // cuoIndex above 6 matches no branch.
                lang.position = Vector3.Lerp(lang.position, langpos1.position, 2 * Time.deltaTime);
                if (Vector3.Distance(lang.position, langpos1.position) < 0.05f)
                {
                    canlangMove = false;
                }
            }
            if (cuoIndex == 2)
            {
                lang.position = Vector3.Lerp(lang.position, langpos2.position, 2 * Time.deltaTime);
                if (Vector3.Distance(lang.position, langpos2.position) < 0.05f)
                {
                    canlangMove = false;
                }
            }
            if (cuoIndex == 3)
            {
                lang.position = Vector3.Lerp(lang.position, langpos3.position, 2 * Time.deltaTime);
                if (Vector3.Distance(lang.position, langpos3.position) < 0.05f)
                {
                    canlangMove = false;
                }
            }
            if (cuoIndex == 4)
            {
                lang.position = Vector3.Lerp(lang.position, langpos4.position, 2 * Time.deltaTime);
                if (Vector3.Distance(lang.position, langpos4.position) < 0.05f)
                {
                    canlangMove = false;
                }
            }
            if (cuoIndex == 5)
            {
                lang.position = Vector3.Lerp(lang.position, langpos5.position, 2 * Time.deltaTime);
                if (Vector3.Distance(lang.position, langpos5.position) < 0.05f)
                {
                    canlangMove = false;
                }
            }
            if (cuoIndex == 6)
            {
                lang.position = Vector3.Lerp(lang.position, langpos6.position, 2 * Time.deltaTime);
                if (Vector3.Distance(lang.position, langpos6.position) < 0.05f)
                {
                    canlangMove = false;
                }
            }
        }
        if (canTuMove)
        {
            if (duiIndex == 1)
            {
                tuzi.position = Vector3.Lerp(tuzi.position, tupos1.position, 2 * Time.deltaTime);
                if (Vector3.Distance(tuzi.position, tupos1.position) < 0.05f)
                {
                    canTuMove = false;
                }
            }
            if (duiIndex == 2)
            {
                tuzi.position = Vector3.Lerp(tuzi.position, tupos2.position, 2 * Time.deltaTime);
                if (Vector3.Distance(tuzi.position, tupos2.position) < 0.05f)
                {
                    canTuMove = false;
                }
            }
            if (duiIndex == 3)
            {
                tuzi.position = Vector3.Lerp(tuzi.position, tupos3.position, 2 * Time.deltaTime);
                if (Vector3.Distance(tuzi.position, tupos3.position) < 0.05f)
                {
                    canTuMove = false;
                }
            }

            if (duiIndex == 4)
            {
                // Set at once on the fourth correct answer, so no further question appears while
                // tuzi is still travelling to tupos4.
                Continue = false;
                tuzi.position = Vector3.Lerp(tuzi.position, tupos4.position, 2 * Time.deltaTime);
                if (Vector3.Distance(tuzi.position, tupos4.position) < 0.05f)
                {
                    canTuMove = false;
                    StopCoroutine("waitForFirstQuestion");
                    HideALL();
                    for (var i = 0; i < moveList.Length; i++)
                    {
                        moveList[i].enabled = false;
                    }
                    Win.SetActive(true);
                    Win.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    Win.transform.DOScale(1, 1);
                    lang.gameObject.SetActive(false);
                }
            }
        }
        // This loss check runs every frame whatever the movement flags are. Once tuzi and lang are
        // closer than 0.5 units, it fires a single time, guarded by isJvLiDao.
        if(!isJvLiDao&&Vector3.Distance(tuzi.position, lang.position)<0.5f)
        {
            isJvLiDao = true;
            Continue = false;
            StopCoroutine("waitForFirstQuestion");
            HideALL();
            for (var i = 0; i < moveList.Length; i++)
            {
                moveList[i].enabled = false;
            }
            GameOver.SetActive(true);
            GameOver.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
            GameOver.transform.DOScale(1,1);
            TuZi.SetActive(false);
            Lang.SetActive(false);
            YanWu.SetActive(false);
            DaDou.SetActive(true);
        }
    }
    IEnumerator waitForFirstQuestion()
    {
        Debug.Log(tiList.Count);
        // Two seconds lets the dui or cuo feedback stay visible before it is hidden; the answer
        // then follows its question after 2.5 s more.
        yield return new WaitForSeconds(2f);
        title.SetActive(false);
        dui.SetActive(false);
        cuo.SetActive(false);
        if (Continue)
        {
            // Random.Range with int arguments excludes the upper bound, so questionIndex is always a
            // valid index while tiList is non-empty.
            questionIndex = Random.Range(0, tiList.Count);
            tiList[questionIndex].SetActive(true);
            yield return new WaitForSeconds(2.5f);
            daList[questionIndex].SetActive(true);
        }
    }

    public void Reset()
    {
        // Restarts by reloading the scene named Game1, which recreates this component with its
        // initial lists and counters.
        SceneManager.LoadScene("Game1");
    }
}

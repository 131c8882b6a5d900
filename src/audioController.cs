/*
 * Turns the position of a Scrollbar into a choice among fourteen AudioTimeController entries. Each
 * frame, Update tests bar.value against fourteen narrow open bands, from (0.84, 0.853) at the top
 * down to (0.082, 0.096), and band k belongs to audioSourceList[k]. Entering a band stops every
 * other entry and plays that one. The matching isFirstPlay flag then goes false so the band does
 * not fire again on later frames, and every other flag goes back to true so those bands can fire
 * once more. The bands do not overlap, so at most one block runs per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class audioController : MonoBehaviour
{
    /// <summary>
    /// Indexed 0 to 13 directly by the Update blocks, so the array needs at least fourteen assigned
    /// entries.
    /// </summary>
    public AudioTimeController[] audioSourceList;
    public Scrollbar bar;
    /// <summary>
    /// One flag per band; true means the band may fire on its next entry. All start true, so the
    /// first band reached plays at once.
    /// </summary>
    bool isFirstPlay0 = true;
    bool isFirstPlay1 = true;
    bool isFirstPlay2 = true;
    bool isFirstPlay3 = true;
    bool isFirstPlay4 = true;
    bool isFirstPlay5 = true;
    bool isFirstPlay6 = true;
    bool isFirstPlay7 = true;
    bool isFirstPlay8 = true;
    bool isFirstPlay9 = true;
    bool isFirstPlay10 = true;
    bool isFirstPlay11 = true;
    bool isFirstPlay12 = true;
    bool isFirstPlay13 = true;

    private void Update()
    {
        // Band 0, for example bar.value 0.845. The stops are listed as 10, 1–9, 11–13, which
        // together cover every index but 0, before entry 0 starts.
        if(bar.value < 0.853f && bar.value > 0.84f && isFirstPlay0)
        {
            audioSourceList[10].Stop();
            isFirstPlay10 = true;
            audioSourceList[1].Stop();
            isFirstPlay1 = true;
            audioSourceList[2].Stop();
            isFirstPlay2 = true;
            audioSourceList[3].Stop();
            isFirstPlay3 = true;
            audioSourceList[4].Stop();
            isFirstPlay4 = true;
            audioSourceList[5].Stop();
            isFirstPlay5 = true;
            audioSourceList[6].Stop();
            isFirstPlay6 = true;
            audioSourceList[7].Stop();
            isFirstPlay7 = true;
            audioSourceList[8].Stop();
            isFirstPlay8 = true;
            audioSourceList[9].Stop();
            isFirstPlay9 = true;
            audioSourceList[11].Stop();
            isFirstPlay11 = true;
            audioSourceList[12].Stop();
            isFirstPlay12 = true;
            audioSourceList[13].Stop();
            isFirstPlay13 = true;
            // OnPlayClick assigns the entry's clip, recomputes its HH:MM:SS total and starts
            // playback, but only when that source is not already playing.
            audioSourceList[0].OnPlayClick();
            // Cleared after playing, so staying inside (0.84, 0.853) on later frames does nothing
            // until another band fires and resets this flag.
            isFirstPlay0 = false;
        }

        // Band 1 covers (0.812, 0.820) and is only 0.008 wide, the narrowest of the fourteen. A
        // value of 0.816 stops index 0 and indexes 2–13, then plays entry 1. In the gap from 0.820
        // to 0.840 no block runs, so nothing here stops the last started clip while the bar
        // crosses it.
        if (bar.value < 0.820f && bar.value > 0.812f && isFirstPlay1)
        {
            audioSourceList[0].Stop();
            isFirstPlay0 = true;
            audioSourceList[10].Stop();
            isFirstPlay10 = true;
            audioSourceList[2].Stop();
            isFirstPlay2 = true;
            audioSourceList[3].Stop();
            isFirstPlay3 = true;
            audioSourceList[4].Stop();
            isFirstPlay4 = true;
            audioSourceList[5].Stop();
            isFirstPlay5 = true;
            audioSourceList[6].Stop();
            isFirstPlay6 = true;
            audioSourceList[7].Stop();
            isFirstPlay7 = true;
            audioSourceList[8].Stop();
            isFirstPlay8 = true;
            audioSourceList[9].Stop();
            isFirstPlay9 = true;
            audioSourceList[11].Stop();
            isFirstPlay11 = true;
            audioSourceList[12].Stop();
            isFirstPlay12 = true;
            audioSourceList[13].Stop();
            isFirstPlay13 = true;
            audioSourceList[1].OnPlayClick();
            isFirstPlay1 = false;
        }


        // Band 2 is (0.749, 0.763), 0.014 wide and among the widest; 0.755 lands here. Index 10
        // again takes the place of the block's own index in the stop list, so all thirteen other
        // entries are stopped.
        if (bar.value < 0.763f && bar.value > 0.749f && isFirstPlay2)
        {
            audioSourceList[0].Stop();
            isFirstPlay0 = true;
            audioSourceList[1].Stop();
            isFirstPlay1 = true;
            audioSourceList[10].Stop();
            isFirstPlay10 = true;
            audioSourceList[3].Stop();
            isFirstPlay3 = true;
            audioSourceList[4].Stop();
            isFirstPlay4 = true;
            audioSourceList[5].Stop();
            isFirstPlay5 = true;
            audioSourceList[6].Stop();
            isFirstPlay6 = true;
            audioSourceList[7].Stop();
            isFirstPlay7 = true;
            audioSourceList[8].Stop();
            isFirstPlay8 = true;
            audioSourceList[9].Stop();
            isFirstPlay9 = true;
            audioSourceList[11].Stop();
            isFirstPlay11 = true;
            audioSourceList[12].Stop();
            isFirstPlay12 = true;
            audioSourceList[13].Stop();
            isFirstPlay13 = true;
            audioSourceList[2].OnPlayClick();
            isFirstPlay2 = false;
        }

        // Band 3 is (0.688, 0.702) and plays entry 3. Both comparisons are strict, so a bar value
        // exactly equal to 0.688 or 0.702 fires no block.
        if (bar.value < 0.702f && bar.value > 0.688f && isFirstPlay3)
        {
            audioSourceList[0].Stop();
            isFirstPlay0 = true;
            audioSourceList[1].Stop();
            isFirstPlay1 = true;
            audioSourceList[2].Stop();
            isFirstPlay2 = true;
            audioSourceList[10].Stop();
            isFirstPlay10 = true;
            audioSourceList[4].Stop();
            isFirstPlay4 = true;
            audioSourceList[5].Stop();
            isFirstPlay5 = true;
            audioSourceList[6].Stop();
            isFirstPlay6 = true;
            audioSourceList[7].Stop();
            isFirstPlay7 = true;
            audioSourceList[8].Stop();
            isFirstPlay8 = true;
            audioSourceList[9].Stop();
            isFirstPlay9 = true;
            audioSourceList[11].Stop();
            isFirstPlay11 = true;
            audioSourceList[12].Stop();
            isFirstPlay12 = true;
            audioSourceList[13].Stop();
            isFirstPlay13 = true;
            audioSourceList[3].OnPlayClick();
            isFirstPlay3 = false;
        }

        // Band 4 is (0.598, 0.611) and plays entry 4. The gap above it, 0.688 − 0.611 = 0.077, is
        // the largest between neighbouring bands; most other gaps are about 0.047.
        if (bar.value < 0.611f && bar.value > 0.598f && isFirstPlay4)
        {
            audioSourceList[0].Stop();
            isFirstPlay0 = true;
            audioSourceList[1].Stop();
            isFirstPlay1 = true;
            audioSourceList[2].Stop();
            isFirstPlay2 = true;
            audioSourceList[3].Stop();
            isFirstPlay3 = true;
            audioSourceList[10].Stop();
            isFirstPlay10 = true;
            audioSourceList[5].Stop();
            isFirstPlay5 = true;
            audioSourceList[6].Stop();
            isFirstPlay6 = true;
            audioSourceList[7].Stop();
            isFirstPlay7 = true;
            audioSourceList[8].Stop();
            isFirstPlay8 = true;
            audioSourceList[9].Stop();
            isFirstPlay9 = true;
            audioSourceList[11].Stop();
            isFirstPlay11 = true;
            audioSourceList[12].Stop();
            isFirstPlay12 = true;
            audioSourceList[13].Stop();
            isFirstPlay13 = true;
            audioSourceList[4].OnPlayClick();
            isFirstPlay4 = false;
        }

        // Band 5 is (0.538, 0.551) and plays entry 5. Each stop goes through
        // AudioTimeController.Stop, which stops that entry's AudioSource but leaves its canStart
        // set, so its time text keeps updating.
        if (bar.value < 0.551f && bar.value > 0.538f && isFirstPlay5)
        {
            audioSourceList[0].Stop();
            isFirstPlay0 = true;
            audioSourceList[1].Stop();
            isFirstPlay1 = true;
            audioSourceList[2].Stop();
            isFirstPlay2 = true;
            audioSourceList[3].Stop();
            isFirstPlay3 = true;
            audioSourceList[4].Stop();
            isFirstPlay4 = true;
            audioSourceList[10].Stop();
            isFirstPlay10 = true;
            audioSourceList[6].Stop();
            isFirstPlay6 = true;
            audioSourceList[7].Stop();
            isFirstPlay7 = true;
            audioSourceList[8].Stop();
            isFirstPlay8 = true;
            audioSourceList[9].Stop();
            isFirstPlay9 = true;
            audioSourceList[11].Stop();
            isFirstPlay11 = true;
            audioSourceList[12].Stop();
            isFirstPlay12 = true;
            audioSourceList[13].Stop();
            isFirstPlay13 = true;
            audioSourceList[5].OnPlayClick();
            isFirstPlay5 = false;
        }

        // Band 6 is (0.477, 0.490) and plays entry 6. If the bar leaves this band and returns
        // without touching another band, isFirstPlay6 is still false and the clip is not
        // restarted.
        if (bar.value < 0.490f && bar.value > 0.477f && isFirstPlay6)
        {
            audioSourceList[0].Stop();
            isFirstPlay0 = true;
            audioSourceList[1].Stop();
            isFirstPlay1 = true;
            audioSourceList[2].Stop();
            isFirstPlay2 = true;
            audioSourceList[3].Stop();
            isFirstPlay3 = true;
            audioSourceList[4].Stop();
            isFirstPlay4 = true;
            audioSourceList[5].Stop();
            isFirstPlay5 = true;
            audioSourceList[10].Stop();
            isFirstPlay10 = true;
            audioSourceList[7].Stop();
            isFirstPlay7 = true;
            audioSourceList[8].Stop();
            isFirstPlay8 = true;
            audioSourceList[9].Stop();
            isFirstPlay9 = true;
            audioSourceList[11].Stop();
            isFirstPlay11 = true;
            audioSourceList[12].Stop();
            isFirstPlay12 = true;
            audioSourceList[13].Stop();
            isFirstPlay13 = true;
            audioSourceList[6].OnPlayClick();
            isFirstPlay6 = false;
        }

        // Band 7 is (0.417, 0.429); for example 0.42 stops indexes 0–6 and 8–13 before entry 7
        // starts.
        if (bar.value < 0.429f && bar.value > 0.417f && isFirstPlay7)
        {
            audioSourceList[0].Stop();
            isFirstPlay0 = true;
            audioSourceList[1].Stop();
            isFirstPlay1 = true;
            audioSourceList[2].Stop();
            isFirstPlay2 = true;
            audioSourceList[3].Stop();
            isFirstPlay3 = true;
            audioSourceList[4].Stop();
            isFirstPlay4 = true;
            audioSourceList[5].Stop();
            isFirstPlay5 = true;
            audioSourceList[6].Stop();
            isFirstPlay6 = true;
            audioSourceList[10].Stop();
            isFirstPlay10 = true;
            audioSourceList[8].Stop();
            isFirstPlay8 = true;
            audioSourceList[9].Stop();
            isFirstPlay9 = true;
            audioSourceList[11].Stop();
            isFirstPlay11 = true;
            audioSourceList[12].Stop();
            isFirstPlay12 = true;
            audioSourceList[13].Stop();
            isFirstPlay13 = true;
            audioSourceList[7].OnPlayClick();
            isFirstPlay7 = false;
        }

        // Band 8 is (0.355, 0.369) and plays entry 8. The blocks are independent ifs checked top
        // to bottom, but since the bands are disjoint, a single frame can match only one of them.
        if (bar.value < 0.369f && bar.value > 0.355f && isFirstPlay8)
        {
            audioSourceList[0].Stop();
            isFirstPlay0 = true;
            audioSourceList[1].Stop();
            isFirstPlay1 = true;
            audioSourceList[2].Stop();
            isFirstPlay2 = true;
            audioSourceList[3].Stop();
            isFirstPlay3 = true;
            audioSourceList[4].Stop();
            isFirstPlay4 = true;
            audioSourceList[5].Stop();
            isFirstPlay5 = true;
            audioSourceList[6].Stop();
            isFirstPlay6 = true;
            audioSourceList[7].Stop();
            isFirstPlay7 = true;
            audioSourceList[10].Stop();
            isFirstPlay10 = true;
            audioSourceList[9].Stop();
            isFirstPlay9 = true;
            audioSourceList[11].Stop();
            isFirstPlay11 = true;
            audioSourceList[12].Stop();
            isFirstPlay12 = true;
            audioSourceList[13].Stop();
            isFirstPlay13 = true;
            audioSourceList[8].OnPlayClick();
            isFirstPlay8 = false;
        }

        // Band 9 is (0.295, 0.308) and plays entry 9. From here down, index 10 sits in numeric
        // order in the stop list, since it now falls after the target.
        if (bar.value < 0.308f && bar.value > 0.295f && isFirstPlay9)
        {
            audioSourceList[0].Stop();
            isFirstPlay0 = true;
            audioSourceList[1].Stop();
            isFirstPlay1 = true;
            audioSourceList[2].Stop();
            isFirstPlay2 = true;
            audioSourceList[3].Stop();
            isFirstPlay3 = true;
            audioSourceList[4].Stop();
            isFirstPlay4 = true;
            audioSourceList[5].Stop();
            isFirstPlay5 = true;
            audioSourceList[6].Stop();
            isFirstPlay6 = true;
            audioSourceList[7].Stop();
            isFirstPlay7 = true;
            audioSourceList[8].Stop();
            isFirstPlay8 = true;
            audioSourceList[10].Stop();
            isFirstPlay10 = true;
            audioSourceList[11].Stop();
            isFirstPlay11 = true;
            audioSourceList[12].Stop();
            isFirstPlay12 = true;
            audioSourceList[13].Stop();
            isFirstPlay13 = true;
            audioSourceList[9].OnPlayClick();
            isFirstPlay9 = false;
        }

        // Band 10 is (0.234, 0.248) and plays entry 10, the index that the earlier blocks stop out
        // of numeric order; here it is the one left running.
        if (bar.value < 0.248f && bar.value > 0.234f && isFirstPlay10)
        {
            audioSourceList[0].Stop();
            isFirstPlay0 = true;
            audioSourceList[1].Stop();
            isFirstPlay1 = true;
            audioSourceList[2].Stop();
            isFirstPlay2 = true;
            audioSourceList[3].Stop();
            isFirstPlay3 = true;
            audioSourceList[4].Stop();
            isFirstPlay4 = true;
            audioSourceList[5].Stop();
            isFirstPlay5 = true;
            audioSourceList[6].Stop();
            isFirstPlay6 = true;
            audioSourceList[7].Stop();
            isFirstPlay7 = true;
            audioSourceList[8].Stop();
            isFirstPlay8 = true;
            audioSourceList[9].Stop();
            isFirstPlay9 = true;
            audioSourceList[11].Stop();
            isFirstPlay11 = true;
            audioSourceList[12].Stop();
            isFirstPlay12 = true;
            audioSourceList[13].Stop();
            isFirstPlay13 = true;
            audioSourceList[10].OnPlayClick();
            isFirstPlay10 = false;
        }

        // Band 11 is (0.174, 0.187) and plays entry 11. The gap to band 12 below is only 0.017
        // (0.174 − 0.157), so a short drag switches between these two clips.
        if (bar.value < 0.187f && bar.value > 0.174f && isFirstPlay11)
        {
            audioSourceList[0].Stop();
            isFirstPlay0 = true;
            audioSourceList[1].Stop();
            isFirstPlay1 = true;
            audioSourceList[2].Stop();
            isFirstPlay2 = true;
            audioSourceList[3].Stop();
            isFirstPlay3 = true;
            audioSourceList[4].Stop();
            isFirstPlay4 = true;
            audioSourceList[5].Stop();
            isFirstPlay5 = true;
            audioSourceList[6].Stop();
            isFirstPlay6 = true;
            audioSourceList[7].Stop();
            isFirstPlay7 = true;
            audioSourceList[8].Stop();
            isFirstPlay8 = true;
            audioSourceList[9].Stop();
            isFirstPlay9 = true;
            audioSourceList[10].Stop();
            isFirstPlay10 = true;
            audioSourceList[12].Stop();
            isFirstPlay12 = true;
            audioSourceList[13].Stop();
            isFirstPlay13 = true;
            audioSourceList[11].OnPlayClick();
            isFirstPlay11 = false;
        }

        // Band 12 is (0.143, 0.157) and plays entry 12, re-arming every other flag, including
        // those of its neighbours 11 and 13.
        if (bar.value < 0.157f && bar.value > 0.143f && isFirstPlay12)
        {
            audioSourceList[0].Stop();
            isFirstPlay0 = true;
            audioSourceList[1].Stop();
            isFirstPlay1 = true;
            audioSourceList[2].Stop();
            isFirstPlay2 = true;
            audioSourceList[3].Stop();
            isFirstPlay3 = true;
            audioSourceList[4].Stop();
            isFirstPlay4 = true;
            audioSourceList[5].Stop();
            isFirstPlay5 = true;
            audioSourceList[6].Stop();
            isFirstPlay6 = true;
            audioSourceList[7].Stop();
            isFirstPlay7 = true;
            audioSourceList[8].Stop();
            isFirstPlay8 = true;
            audioSourceList[9].Stop();
            isFirstPlay9 = true;
            audioSourceList[10].Stop();
            isFirstPlay10 = true;
            audioSourceList[11].Stop();
            isFirstPlay11 = true;
            audioSourceList[13].Stop();
            isFirstPlay13 = true;
            audioSourceList[12].OnPlayClick();
            isFirstPlay12 = false;
        }

        // Band 13 is (0.082, 0.096), the lowest band, and plays the last entry, index 13. Below
        // 0.082 no block fires, so nothing here stops that clip as the bar moves on down to 0.
        if (bar.value < 0.096f && bar.value > 0.082f && isFirstPlay13)
        {
            audioSourceList[0].Stop();
            isFirstPlay0 = true;
            audioSourceList[1].Stop();
            isFirstPlay1 = true;
            audioSourceList[2].Stop();
            isFirstPlay2 = true;
            audioSourceList[3].Stop();
            isFirstPlay3 = true;
            audioSourceList[4].Stop();
            isFirstPlay4 = true;
            audioSourceList[5].Stop();
            isFirstPlay5 = true;
            audioSourceList[6].Stop();
            isFirstPlay6 = true;
            audioSourceList[7].Stop();
            isFirstPlay7 = true;
            audioSourceList[8].Stop();
            isFirstPlay8 = true;
            audioSourceList[9].Stop();
            isFirstPlay9 = true;
            audioSourceList[10].Stop();
            isFirstPlay10 = true;
            audioSourceList[11].Stop();
            isFirstPlay11 = true;
            audioSourceList[12].Stop();
            isFirstPlay12 = true;
            audioSourceList[13].OnPlayClick();
            isFirstPlay13 = false;
        }


    }

    /// <summary>
    /// Setting 1 puts the bar above band 0's upper limit of 0.853, so no block fires from this call
    /// alone. The playing clip and all flags are left unchanged.
    /// </summary>
    public void ToTop()
    {
        bar.value = 1;
    }
}

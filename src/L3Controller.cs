/*
 * Runs a three-round cup game. Each round, L3GameStart shows the round banner and reveals the caps
 * with the NPC chosen by AnswerInt[numRound]. It then closes and hides the caps, plays the shuffle
 * selected by Round_Int, and shows AnswerButton. The player's pick goes to AnswerPlayer, which
 * compares it with AnswerInt for the round, adds a point on a match, starts AnswerAnimation or
 * ErrorAnimation and advances numRound. Either animation reveals an NPC, spawns a result prefab
 * and closes the caps. It then starts the next round, or ends the game once numRound reaches
 * round.Length. Update ends the game once when time runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class L3Controller : MonoBehaviour
{
    public GameObject[] CapObject;
    public Sprite[] cap2;
    public GameObject[] UI_Image;
    public GameObject[] Npc;
    public GameObject CapsAnimator;
    public GameObject AnswerButton;
    public GameObject InstTranfrom;
    public GameObject[] AnswerPrefab;
    public GameObject UI_round;
    public Sprite[] round;
    /// <summary>
    /// Indexes round, AnswerInt and the round switches; only rounds 0 to 2 have cases.
    /// </summary>
    int numRound = 0;
    /// <summary>
    /// AnswerInt[r] is both the Npc index shown in round r and the pick that counts as correct.
    /// </summary>
    public int[] AnswerInt;
    public UI_Manager uI_int;
    public GameObject L3_addScore;
    /// <summary>
    /// Cleared after the time-out GameEnd so Update calls it only once.
    /// </summary>
    bool end = true;
    void Awake()
    {
        
    }

    void Start()
    {
        end = true;
        UI_round.SetActive(false);
        for (int i = 0; i < CapObject.Length; i++)
        {
            CapObject[i].SetActive(false);
        }
        
        StartCoroutine(L3GameStart());
    }
    void Update()
    {
        if(uI_int.ui_SceneTime <= 0 && end == true)
        {
            uI_int.GameEnd();
            end = false;
        }
    }
    IEnumerator L3GameStart()
    {
        yield return new WaitForSeconds(1f);
        UI_round.SetActive(true);
        UI_round.GetComponent<Image>().sprite = round[numRound];
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < CapObject.Length; i++)
        {
            CapObject[i].SetActive(true);
        }
        for(int i = 0; i < Npc.Length; i++)
        {
            Npc[i].SetActive(false);
        }
        // Only the answer's NPC is active when the caps are revealed.
        Npc[AnswerInt[numRound]].SetActive(true);                                   //顯示區
        UI_round.SetActive(false);
        yield return new WaitForSeconds(2f);
        for (int i = 0; i < CapObject.Length; i++)
        {
            CapObject[i].GetComponent<Animator>().SetBool("CapBool", true);
            Debug.Log("anim");
        }
        
        yield return new WaitForSeconds(2f);
        for (int i = 0; i < CapObject.Length; i++)
        {
            CapObject[i].SetActive(false);
        }
        CapsAnimator.SetActive(true);
        // Round_Int selects which shuffle animation plays for this round.
        CapsAnimator.GetComponent<Animator>().SetInteger("Round_Int", numRound);
        yield return new WaitForSeconds(4f);
        CapsAnimator.SetActive(false);
        // The answer button appears only after the 4 s shuffle, so picks cannot come earlier.
        AnswerButton.SetActive(true);
    }

    public void AnswerPlayer(int i)
    {
        // Hidden at once so each round accepts one pick.
        AnswerButton.SetActive(false);
        switch (numRound)
        {
            case 0:
                Debug.Log("第一回合");
                if (AnswerInt[0] == i)
                {
                    StartCoroutine(AnswerAnimation());
                    uI_int.Score += 1;
                    Debug.Log("+1");
                }
                else
                {
                    StartCoroutine(ErrorAnimation());
                    Debug.Log("-1");
                }
                break;
            case 1:
                Debug.Log("第2回合");
                if (AnswerInt[1] == i)
                {
                    StartCoroutine(AnswerAnimation());
                    uI_int.Score += 1;
                    Debug.Log("+1");
                }
                else
                {
                    StartCoroutine(ErrorAnimation());
                    Debug.Log("-1");
                }
                break;
            case 2:
                Debug.Log("第3回合");
                if (AnswerInt[2] == i)
                {
                    StartCoroutine(AnswerAnimation());
                    uI_int.Score += 1;
                    Debug.Log("+1");
                }
                else
                {
                    StartCoroutine(ErrorAnimation());
                    Debug.Log("-1");
                }
                break;

        }
        // The animation coroutine has already run to its first yield, so its switch used the old
        // round. Its later check sees the new value. With three banners, the third pick makes
        // numRound 3 and the animation then calls GameEnd.
        if (numRound < round.Length)
        {
            numRound++;
        }
    }

    IEnumerator AnswerAnimation()
    {
        uI_int.musicObject[1].SetActive(true);
        for (int i = 0; i < CapObject.Length; i++)
        {
            CapObject[i].SetActive(true);
            // While revealed, child 0 of each cap shows cap2[1]; it is set back to cap2[0] before
            // the caps are hidden.
            CapObject[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = cap2[1];
        }
        for (int i = 0; i < Npc.Length; i++)
        {
            Npc[i].SetActive(false);
        }
        // Runs before the first yield, so numRound is still the round just answered.
        switch (numRound)
        {
            case 0:
                Npc[3].SetActive(true);
                break;
            case 1:
                Npc[0].SetActive(true);
                break;
            case 2:
                Npc[1].SetActive(true);
                break;
        }                                                   
        yield return new WaitForSeconds(1f);
        uI_int.musicObject[1].SetActive(false);
        for (int i = 0; i < Npc.Length; i++)
        {
            Npc[i].SetActive(false);
        }
        Instantiate(AnswerPrefab[0], InstTranfrom.transform);
        Instantiate(L3_addScore, InstTranfrom.transform);
        yield return new WaitForSeconds(3f);
        for (int i = 0; i < CapObject.Length; i++)
        {
            CapObject[i].GetComponent<Animator>().SetBool("CapBool", true);
        }
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < CapObject.Length; i++)
        {
            CapObject[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = cap2[0];
            CapObject[i].SetActive(false);
        }
        yield return new WaitForSeconds(.5f);
        // numRound was already advanced by AnswerPlayer; reaching round.Length ends the game
        // instead of starting a round.
        if (numRound < round.Length)
        {
            StartCoroutine(L3GameStart());
        }
        else
        {
            uI_int.GameEnd();
        }
    }
    IEnumerator ErrorAnimation()
    {
        uI_int.musicObject[2].SetActive(true);
        for (int i = 0; i < CapObject.Length; i++)
        {
            CapObject[i].SetActive(true);
            CapObject[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = cap2[1];
        }
        for (int i = 0; i < Npc.Length; i++)
        {
            Npc[i].SetActive(false);
        }
        switch (numRound)
        {
            case 0:
                Npc[3].SetActive(true);
                break;
            case 1:
                Npc[0].SetActive(true);
                break;
            case 2:
                Npc[1].SetActive(true);
                break;
        }
        yield return new WaitForSeconds(1f);
        uI_int.musicObject[2].SetActive(false);
        for (int i = 0; i < Npc.Length; i++)
        {
            Npc[i].SetActive(false);
        }
        // UI_Image objects are hidden while the wrong-answer prefab shows and return when the caps
        // close.
        UI_false(false);
        Instantiate(AnswerPrefab[1], InstTranfrom.transform);
        yield return new WaitForSeconds(3f);
        for (int i = 0; i < CapObject.Length; i++)
        {
            CapObject[i].GetComponent<Animator>().SetBool("CapBool", true);
        }
        UI_false(true);
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < CapObject.Length; i++)
        {
            CapObject[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = cap2[0];
            CapObject[i].SetActive(false);
        }
        yield return new WaitForSeconds(.5f);
        if (numRound < round.Length)
        {
            StartCoroutine(L3GameStart());
        }
        else
        {
            uI_int.GameEnd();
        }
    }
    private void UI_false(bool show)
    {
        for(int i=0; i<UI_Image.Length; i++)
        {
            UI_Image[i].SetActive(show);
        }
    }
}

/*
 * Runs a timed sequence of five rounds and scores answers that pick a hole. Each round opens a
 * fixed set of holes and, after their animation, shows either an O or an X card in each one. After
 * five seconds everything is closed and reset before the next round starts. The rounds run as a
 * chain of coroutines driven by round_num. A button press is handled in two steps: ObjectID stores
 * the hole index, then AnswerButton plays feedback on that hole and adds to the shared UI_Manager
 * score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class L4Controller : MonoBehaviour
{
    /// <summary>
    /// Each hole needs an Animator with the bools HoleBool, answerHole and Xanswer, and a first
    /// child with a SpriteRenderer that shows the card. Hole i pairs with AnButton[i].
    /// </summary>
    public GameObject[] holeObjects;
    public GameObject[] AnButton;
    /// <summary>
    /// Values 0 to 4 select a round in Game_ing; any other value ends the game.
    /// </summary>
    private int round_num;
    /// <summary>
    /// Index of the hole being answered, set by ObjectID and read at each step of AnswerTime.
    /// </summary>
    [HideInInspector]
    public int numberObject;
    public UI_Manager I_Manager;
    public GameObject hit;
    public Sprite[] OQ_Sprite;
    public Sprite[] XQ_Sprite;
    public GameObject[] L4_ScoreObject;
    public GameObject UIG;
    /// <summary>
    /// Makes the timer check in Update call GameEnd only once instead of every frame.
    /// </summary>
    bool endbool;
    // Start is called before the first frame update
    void Start()
    {
        UIG.SetActive(false);
        round_num = 0;
        endbool = false;
        // Only the buttons of the current round are active, so holes outside the round cannot be
        // answered.
        for (int i = 0; i < AnButton.Length; i++)
        {
            AnButton[i].SetActive(false);
        }
        StartCoroutine(Game_ing());
    }

    private void Update()
    {
        // ui_SceneTime counts down in UI_Manager. Once it reaches zero the game ends, even in the
        // middle of a round.
        if(I_Manager.ui_SceneTime <= 0 && !endbool)
        {
            
            I_Manager.GameEnd();
            endbool = true;
        }
    }

    /// <summary>
    /// Plays one round, then starts a new copy of itself for the next. Each call therefore handles
    /// exactly one value of round_num.
    /// </summary>
    IEnumerator Game_ing()
    {
        for(int i = 0; i < holeObjects.Length; i++)
        {
            holeObjects[i].GetComponent<Animator>().SetBool("HoleBool", false);
        }
        yield return new WaitForSeconds(0f);
        switch (round_num)
        {

            // Round 0: holes 0 and 5 open, then hole 0 shows O_Sprite[0] and hole 5 shows
            // XQ_Sprite[0]. The other cases follow the same pattern with their own holes and
            // sprites.
            case 0:

                AnButton[0].SetActive(true);
                AnButton[5].SetActive(true);

                holeObjects[0].GetComponent<Animator>().SetBool("HoleBool",true);
                holeObjects[5].GetComponent<Animator>().SetBool("HoleBool", true);
                // The one-second wait lets the opening animation play before the card appears.
                yield return new WaitForSeconds(1f);

                holeObjects[0].transform.GetChild(0).gameObject.SetActive(true);
                holeObjects[0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = OQ_Sprite[0];

                holeObjects[5].transform.GetChild(0).gameObject.SetActive(true);
                holeObjects[5].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = XQ_Sprite[0];
                break;

            case 1:
                AnButton[1].SetActive(true);
                AnButton[6].SetActive(true);
                AnButton[3].SetActive(true);

                holeObjects[1].GetComponent<Animator>().SetBool("HoleBool", true);
                holeObjects[6].GetComponent<Animator>().SetBool("HoleBool", true);
                holeObjects[3].GetComponent<Animator>().SetBool("HoleBool", true);
                yield return new WaitForSeconds(1f);
                holeObjects[1].transform.GetChild(0).gameObject.SetActive(true);
                holeObjects[1].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = OQ_Sprite[1];

                holeObjects[6].transform.GetChild(0).gameObject.SetActive(true);
                holeObjects[6].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = OQ_Sprite[2];

                holeObjects[3].transform.GetChild(0).gameObject.SetActive(true);
                holeObjects[3].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = XQ_Sprite[1];
                break;
            case 2:
                AnButton[2].SetActive(true);
                AnButton[7].SetActive(true);
                
                holeObjects[2].GetComponent<Animator>().SetBool("HoleBool", true);
                holeObjects[7].GetComponent<Animator>().SetBool("HoleBool", true);
                yield return new WaitForSeconds(1f);

                holeObjects[2].transform.GetChild(0).gameObject.SetActive(true);
                holeObjects[2].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = OQ_Sprite[1];

                holeObjects[7].transform.GetChild(0).gameObject.SetActive(true);
                holeObjects[7].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = XQ_Sprite[2];

                break;
            case 3:
                AnButton[9].SetActive(true);
                AnButton[8].SetActive(true);
                AnButton[7].SetActive(true);

                holeObjects[9].GetComponent<Animator>().SetBool("HoleBool", true);
                holeObjects[8].GetComponent<Animator>().SetBool("HoleBool", true);
                holeObjects[7].GetComponent<Animator>().SetBool("HoleBool", true);
                yield return new WaitForSeconds(1f);
                holeObjects[9].transform.GetChild(0).gameObject.SetActive(true);
                holeObjects[9].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = OQ_Sprite[0];

                holeObjects[8].transform.GetChild(0).gameObject.SetActive(true);
                holeObjects[8].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = XQ_Sprite[3];
                
                holeObjects[7].transform.GetChild(0).gameObject.SetActive(true);
                holeObjects[7].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = XQ_Sprite[4];
                break;

            case 4:
                AnButton[4].SetActive(true);
                AnButton[6].SetActive(true);
                AnButton[3].SetActive(true);

                holeObjects[4].GetComponent<Animator>().SetBool("HoleBool", true);
                holeObjects[6].GetComponent<Animator>().SetBool("HoleBool", true);
                holeObjects[3].GetComponent<Animator>().SetBool("HoleBool", true);
                yield return new WaitForSeconds(1f);
                holeObjects[4].transform.GetChild(0).gameObject.SetActive(true);
                holeObjects[4].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = OQ_Sprite[0];

                holeObjects[6].transform.GetChild(0).gameObject.SetActive(true);
                holeObjects[6].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = OQ_Sprite[2];
                
                holeObjects[3].transform.GetChild(0).gameObject.SetActive(true);
                holeObjects[3].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = XQ_Sprite[5];
                break;

            // Reached when round_num is 5, after rounds 0 to 4. It ends the game without starting
            // another round.
            default:
                // Once rounds run out the game ends after two seconds, and the rounds stop.
                yield return new WaitForSeconds(2f);
                I_Manager.GameEnd();
                Debug.Log("End");
                yield break;
        }
        // Answer window. With the one-second opening wait and the one-second gap below, each round
        // takes about seven seconds of scaled time.
        yield return new WaitForSeconds(5f);
        for (int i = 0; i < AnButton.Length; i++)
        {
            AnButton[i].SetActive(false);
        }
        for (int i = 0; i < holeObjects.Length; i++)
        {
            // Hides every card and closes every hole, not just those of this round, so the next
            // round starts from a clean state.
            holeObjects[i].transform.GetChild(0).gameObject.SetActive(false);
            holeObjects[i].GetComponent<Animator>().SetBool("HoleBool", false);
        }
        yield return new WaitForSeconds(1f);
        // Increment before restarting; otherwise the same round would repeat forever.
        round_num++;
        StartCoroutine(Game_ing());

    }
    

    /// <summary>
    /// ObjectID must be called first in the same click, because AnswerTime acts on whatever
    /// numberObject holds.
    /// </summary>
    public void AnswerButton(bool answerBool)
    {
        StartCoroutine(AnswerTime(answerBool));
    }

    public void ObjectID(int ID)
    {
        numberObject = ID;
    }

    /// <summary>
    /// Shows UIG during the feedback and hides it again at the end. A right answer adds one point
    /// and spawns the score object; a wrong one only plays the X animation.
    /// </summary>
    IEnumerator AnswerTime(bool answer)
    {
        UIG.SetActive(true);
        // Clears the feedback flags on all holes, in case an earlier answer left one set. The
        // short wait gives the Animator time to read the cleared state before a flag is set again.
        for (int i = 0; i < holeObjects.Length; i++)
        {
            holeObjects[i].GetComponent<Animator>().SetBool("answerHole", false);
            holeObjects[i].GetComponent<Animator>().SetBool("Xanswer", false);
        }
        yield return new WaitForSeconds(0.1f);
        if (answer)
        {
            I_Manager.Score++;
            I_Manager.musicObject[1].SetActive(true);
            Instantiate(L4_ScoreObject[0], holeObjects[numberObject].transform);
            holeObjects[numberObject].GetComponent<Animator>().SetBool("answerHole", true);
            // Hiding the button means the same hole cannot be scored twice in one round.
            AnButton[numberObject].SetActive(false);
            yield return new WaitForSeconds(0.1f);
            Instantiate(hit, holeObjects[numberObject].transform);
            yield return new WaitForSeconds(0.3f);
            // numberObject is read again here. If ObjectID is called during the waits, these later
            // steps act on the new hole.
            holeObjects[numberObject].GetComponent<Animator>().SetBool("answerHole", false);
            I_Manager.musicObject[1].SetActive(false);
        }
        else
        {
            I_Manager.musicObject[2].SetActive(true);
            holeObjects[numberObject].GetComponent<Animator>().SetBool("Xanswer", true);
            AnButton[numberObject].SetActive(false);
            yield return new WaitForSeconds(0.1f);
            Instantiate(hit, holeObjects[numberObject].transform);
            yield return new WaitForSeconds(0.3f);
            holeObjects[numberObject].GetComponent<Animator>().SetBool("Xanswer", false);
            I_Manager.musicObject[2].SetActive(false);
        }
        UIG.SetActive(false);
    }
}

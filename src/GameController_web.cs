/*
 * Runs a true/false round. The options in Options are answered one at a time: Space or O_Space
 * answers "true", and Backspace or X_Backspace answers "false". Each accepted answer locks input
 * with AnswerTime and checks the current option's AnswerBool. A correct answer adds to
 * I_Manager.Score; either way effects play before num advances and the next option is revealed.
 * The move object, with moveBool or OmoveBool, lets FixedUpdate slide an answered option right or
 * left. The round ends after the last option or when I_Manager's time runs out; both paths call
 * EndRoom and then I_Manager.GameEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController_web : MonoBehaviour
{
    public GameObject[] Options;
    public GameObject rope;
    public GameObject stick;
    [HideInInspector]
    public bool endBool = false;
    /// <summary>
    /// True from an accepted answer until its step coroutine clears it; O_Space and X_Backspace
    /// ignore input meanwhile.
    /// </summary>
    bool AnswerTime = false;
    bool moveBool = false;
    bool OmoveBool = false;
    public Animator roopeAnim;
    public GameObject room;
    public Animator[] backAnim;
    public Sprite[] XText;
    public GameObject TextObject;
    /// <summary>
    /// Index of the option being answered; it rises by one per answer and stops at Options.Length.
    /// </summary>
    int num;
    public UI_Manager I_Manager;
    public GameObject AddScoreOb;
    /// <summary>
    /// Starting position of room; EndRoom raises room back to this height after the downward
    /// shifts.
    /// </summary>
    Vector3 roomVector;
    public QANnum QA_Num;
    [HideInInspector]
    public GameObject move;

    private void Start()
    {
        num = 0;
        TextObject.GetComponent<SpriteRenderer>().sprite = null;
        roomVector =room.transform.position;
    }

    void Update()
    {
        // endBool makes the time-out end the round once, and not after the last answer has.
        if (I_Manager.startBool==true && I_Manager.ui_SceneTime<=0 && !endBool)
        {
            endBool = true;
            StartCoroutine(TimeEnd());
        }

        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            X_Backspace();
        }
        else if (Input.GetKeyDown(KeyCode.Space))
        {
            O_Space();
        }

    }
    IEnumerator TimeEnd()
    {
        EndRoom();
        yield return new WaitForSeconds(2f);
        I_Manager.GameEnd();
    }

    private void FixedUpdate()
    {

        if (moveBool == true)
        {
            // Wrong answers drift right 0.1 per physics step; a correct "false" answer slides left
            // ten times faster.
            move.transform.Translate(0.1f,0f,0f);
        }
        if (OmoveBool == true)
        {
            move.transform.Translate(-1f, 0f, 0f);
        }
    }

    public void O_Space()
    {
        if (num < Options.Length && AnswerTime == false)
        {
            AnswerTime = true;
            StartCoroutine(SpaceIE());
            // QAInt is counted down once for each accepted answer, from either key.
            QA_Num.QAInt--;
        }
    }

    public void X_Backspace()
    {
        if (num < Options.Length && AnswerTime == false)
        {
            AnswerTime = true;
            StartCoroutine(BackSpaceIE());
            QA_Num.QAInt--;
        }
    }

    public IEnumerator SpaceIE()
    {
        // Sound 1 is switched off first so that Answer's SetActive(true) turns it on afresh for a
        // correct answer.
        I_Manager.musicObject[1].SetActive(false);
        yield return new WaitForSeconds(0.3f);
        Answer();
        if (num < Options.Length)
        {
            Options[num].GetComponent<Animator>().enabled = false;
        }
        // O_Space only starts this when num < Options.Length, so num never goes past
        // Options.Length.
        if (num <= Options.Length)
        {
            num++;
        }
        yield return new WaitForSeconds(1f);
        roopeAnim.SetBool("BoolOff", true);
        yield return new WaitForSeconds(1f);
        if (num < Options.Length)
        {
            Options[num].SetActive(true);
        }
        roopeAnim.SetBool("BoolOff", false);
        yield return new WaitForSeconds(0.5f);
        // After the 5th and 7th answers, room and every option move down 3 units. EndRoom later
        // undoes the total drop.
        if (num == 7 || num == 5)
        {
            room.transform.position = room.transform.position - new Vector3(0f, 3f, 0f);
            for (int i = 0; i < Options.Length; i++)
            {
                Options[i].transform.position = Options[i].transform.position - new Vector3(0f, 3f, 0f);
            }
        }
        yield return new WaitForSeconds(0.5f);
        // Input is unlocked here, before the final 2 s wait, so the next answer can begin while
        // the end check below is still pending.
        AnswerTime = false;
        yield return new WaitForSeconds(2f);
        if (num >= Options.Length)
        {
            // Setting endBool stops Update's time-out branch from ending the round a second time.
            endBool = true;
            EndRoom();
            yield return new WaitForSeconds(2f);
            I_Manager.GameEnd();
            QA_Num.main.SetActive(false);
        }
    }

    public void Answer()
    {
        if (num < Options.Length)
        {
            if (Options[num].GetComponent<AnswerBool>().Answer == true)
            {
                I_Manager.Score++;
                Instantiate(AddScoreOb, Options[num].transform);
                I_Manager.musicObject[1].SetActive(true);
            }
            else
            {
                Options[num].GetComponent<Animator>().enabled = false;
                StartCoroutine(AnswerAnim());
            }
        }
    }
    /// <summary>
    /// Started from Answer before SpaceIE increments num, and it runs synchronously to its first
    /// yield. XText[num] and Options[num] therefore refer to the option just answered, so XText
    /// needs an entry per option.
    /// </summary>
    IEnumerator AnswerAnim()
    {
        TextObject.GetComponent<SpriteRenderer>().sprite = XText[num];
        move = Options[num];
        // A later answer takes move over: this drift stops, and its flag is left to the new one.
        GameObject moved = move;
        moveBool = false;
        OmoveBool = false;
        backAnim[0].SetBool("XBool", true);
        I_Manager.musicObject[2].SetActive(true);
        yield return new WaitForSeconds(1f);
        // After 1 s a stick is spawned as a child of the wrong option, and the option then drifts
        // right.
        Instantiate(stick, move.transform);
        moveBool = true;
        I_Manager.musicObject[2].SetActive(false);
        yield return new WaitForSeconds(2f);
        backAnim[0].SetBool("XBool", false);
        yield return new WaitForSeconds(2f);
        if (move == moved)
        {
            moveBool = false;
        }
    }

    public IEnumerator BackSpaceIE()
    {
        if (AnswerTime == true)
        {
            // XAnswer runs before num++, so it judges the current option.
            XAnswer();
        }
        if (num <= Options.Length)
        {
            num++;
        }
        yield return new WaitForSeconds(1f);
        roopeAnim.SetBool("BoolOff", true);
        yield return new WaitForSeconds(1f);
        if (num < Options.Length)
        {
            Options[num].SetActive(true);
        }
        roopeAnim.SetBool("BoolOff", false);
        yield return new WaitForSeconds(0.5f);
        if (num == 7 || num == 5)
        {
            room.transform.position = room.transform.position - new Vector3(0f, 3f, 0f);
            for (int i = 0; i < Options.Length; i++)
            {
                Options[i].transform.position = Options[i].transform.position - new Vector3(0f, 3f, 0f);
            }
        }
        yield return new WaitForSeconds(0.5f);
        AnswerTime = false;
        yield return new WaitForSeconds(2f);
        if (num >= Options.Length)
        {
            endBool = true;
            EndRoom();
            yield return new WaitForSeconds(2f);
            I_Manager.GameEnd();
            QA_Num.main.SetActive(false);
        }
    }

    public void XAnswer()
    {
        // A false option makes Backspace the correct answer: it scores and slides left, while a
        // true option shows the wrong-answer mark.
        if (Options[num].GetComponent<AnswerBool>().Answer == false)
        {
            StartCoroutine(XAnswerOAnim());
            I_Manager.Score++;
        }
        else
        {
            Options[num].GetComponent<Animator>().enabled = false;
            StartCoroutine(XAnswerAnim());
        }
    }
    /// <summary>
    /// Wrong-answer feedback: the mark sprite, sound 3 and backAnim[1]'s OXBool for 1 s.
    /// </summary>
    IEnumerator XAnswerAnim()
        {
            TextObject.GetComponent<SpriteRenderer>().sprite = XText[num];
            I_Manager.musicObject[3].SetActive(true);
            backAnim[1].SetBool("OXBool", true);
            yield return new WaitForSeconds(1f);
            backAnim[1].SetBool("OXBool", false);
            I_Manager.musicObject[3].SetActive(false);
            yield return new WaitForSeconds(2f);
        }
    IEnumerator XAnswerOAnim()
        {
            move = Options[num];
            GameObject moved = move;
            moveBool = false;
            OmoveBool = false;
            I_Manager.musicObject[3].SetActive(true);
            Instantiate(AddScoreOb, move.transform);
            // Gravity is turned off so the option slides left under FixedUpdate without falling.
            move.GetComponent<Rigidbody>().useGravity = false;
            yield return new WaitForSeconds(.2f);
            I_Manager.musicObject[3].SetActive(false);
            move.GetComponent<Animator>().enabled = false;
            yield return new WaitForSeconds(.2f);
            OmoveBool = true;
            yield return new WaitForSeconds(5f);
            if (move == moved)
            {
                OmoveBool = false;
            }
        }

    /// <summary>
    /// Puts the scene back into its ending layout. It hides the current option if one remains,
    /// lifts every option by the room's total drop and shrinks each to 0.6 by 0.5. It then raises
    /// room in 0.1 steps within this one call until it reaches roomVector.y. Example: after two
    /// 3-unit drops, options rise 6 and room rises in about 60 steps.
    /// </summary>
    public void EndRoom()
    {
        if (num < Options.Length)
        {
            Options[num].SetActive(false);
        }
        for(int i= 0; i<Options.Length; i++)
        {
            // The offset is read before room is moved, so each option gets the full drop.
            Options[i].transform.position = Options[i].transform.position + new Vector3(0f, roomVector.y- room.transform.position.y, 0f);
            Options[i].transform.localScale = new Vector3(0.6f, 0.5f, 1f);
        }
        while(roomVector.y>room.transform.position.y)
        {
            room.transform.position = room.transform.position + new Vector3(0f, 0.1f, 0f);
        }
        room.transform.localScale = new Vector3(0.6f, 0.5f, 1f);
    }
}

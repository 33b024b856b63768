/*
 * Runs a two-part catch level. The player slides sideways by arrow keys or the RMoveBo and LMoveBo
 * flags, clamped to x between -7.5 and 7.5. GameStart_L2 starts Q1_Game, which reveals Q1 option
 * objects every 2 s while ui_Manager's time lasts. It then plays an interlude, gives 30 s and
 * reveals Q2 options the same way before ending the game. Whenever the timer is at or below zero,
 * Update destroys every object tagged L2O or L2X. BoomInst and addScoreInst spawn effects at
 * boomTranform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class L2Controller : MonoBehaviour
{
    public GameObject[] Q1OptionObject;
    public GameObject[] Q2OptionObject;
    public int num = 0;
    public GameObject Player;
    [Range(0f, 2f)]
    public float speed;
    public GameObject boom;
    public GameObject AddScore;
    public GameObject boomTranform;
    public GameObject showTr;
    public GameObject[] UIQ;
    public UI_Manager ui_Manager;
    public TriggerController triggerController;
    bool RMoveBool = false;
    bool LMoveBool = false;
    /// <summary>
    /// Set from held UI buttons; while true the player moves each frame just like a held arrow key.
    /// </summary>
    public void RMoveBo(bool R)
    {
        RMoveBool = R;
    }

    public void LMoveBo(bool L)
    {
        LMoveBool = L;
    }
    void Start()
    {
      
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.RightArrow) || RMoveBool == true)
        {
            // With speed in 0 to 2, each frame moves at most 0.2 units, so the pace depends on
            // frame rate.
            Player.transform.Translate(0.1f * speed, 0f, 0f);
            if (Player.transform.position.x > 7.5f)
            {
                // Clamping also pins y to -0.6 and z to 0.
                Player.transform.position = new Vector3(7.5f, -0.6f, 0f);
            }
        }
        if (Input.GetKey(KeyCode.LeftArrow) || LMoveBool == true)
        {
            Player.transform.Translate(-0.1f * speed, 0f, 0f);
            if (Player.transform.position.x < -7.5f)
            {
                Player.transform.position = new Vector3(-7.5f, -0.6f, 0f);
            }
        }
        // Runs every frame the timer is zero or below. This includes the 4.5 s interlude where
        // Q1_Game forces it to 0, clearing leftover Q1 options.
        if (ui_Manager.ui_SceneTime <= 0)
        {
            GameObject[] oOptions = GameObject.FindGameObjectsWithTag("L2O");
            GameObject[] xOptions = GameObject.FindGameObjectsWithTag("L2X");
            if (oOptions != null)
            {
                for (int i = 0; i < oOptions.Length; i++)
                {
                    Destroy(oOptions[i]);
                }
            }
            if (xOptions != null)
            {
                for (int i = 0; i < xOptions.Length; i++)
                {
                    Destroy(xOptions[i]);
                }
            }
        }
    }

    public void GameStart_L2()
    {
        StartCoroutine("Q1_Game");
    }

    public void O_OptionShow()
    {
        showTr.GetComponent<SpriteRenderer>().sprite = triggerController.O_Image;
    }

    IEnumerator Q1_Game()
    {
        UIQ[0].SetActive(true);
        // A zero wait resumes on the next frame, after UIQ[0] has been shown for one frame.
        yield return new WaitForSeconds(0f);
        UIQ[1].SetActive(false);
        // Each pass shows one option and waits 2 s, so n options take about 2n s unless the timer
        // runs out first.
        while (num < Q1OptionObject.Length)
        {
            if(ui_Manager.ui_SceneTime <= 0)
            {
                Debug.Log("break");
                break;
            }
            else if(ui_Manager.ui_SceneTime > 0)
            {
                Q1OptionObject[num].SetActive(true);
                num++;
                yield return new WaitForSeconds(2f);
            }
        }


        yield return new WaitForSeconds(1f);
        showTr.GetComponent<SpriteRenderer>().sprite = null;
        UIQ[0].SetActive(false);
        UIQ[1].SetActive(true);
        UIQ[2].SetActive(true);
        // num is reused as the Q2 index.
        num = 0;
        // Forcing the timer to zero makes Update clear the remaining options during the interlude.
        ui_Manager.ui_SceneTime=0;
        ui_Manager.musicObject[4].SetActive(true);
        yield return new WaitForSeconds(4.5f);
        ui_Manager.musicObject[4].SetActive(false);
        // Q2 gets 30 s; Update's clean-up stops while time is above zero.
        ui_Manager.ui_SceneTime = 30;
        yield return new WaitForSeconds(1f);
        UIQ[2].SetActive(false);
        while (num < Q2OptionObject.Length)
        {
            if (ui_Manager.ui_SceneTime <= 0)
            {
                break;
            }
            else if (ui_Manager.ui_SceneTime > 0)
            {
                Q2OptionObject[num].SetActive(true);
                num++;
                yield return new WaitForSeconds(2f);
            }
        }

        yield return new WaitForSeconds(1f);
        ui_Manager.GameEnd();
    }

    public void BoomInst()
    {
        Instantiate(boom, boomTranform.transform);
    }
    public void addScoreInst()
    {
        Instantiate(AddScore, boomTranform.transform);
    }
}

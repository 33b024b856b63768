/*
 * Drives the end screen. It shows ScoreEnd.endScore as two digit sprites and picks a title sprite
 * by ScoreEnd.Student. It shows the go button once the score reaches that mode's threshold (20
 * when Student, otherwise 25). It also steps through the panels in UI_Object. Start hides every
 * panel but the first, and button handlers move between panels. AgreeOrNot branches on whether
 * agreeImage is showing and on Student, and Fill_In_OK ends on panel 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndSceneCotroller : MonoBehaviour
{
    public Image[] ui_Score;
    public Sprite[] mathImage;
    public GameObject[] UI_Object;
    public GameObject agreeImage;
    public Sprite[] titleUI;
    public GameObject titleImage;
    public GameObject gObutton;

    void Start()
    {
        gObutton.SetActive(false);
        for(int i=0; i<UI_Object.Length; i++)
        {
            UI_Object[i].SetActive(false);
        }
        UI_Object[0].SetActive(true);
        agreeImage.SetActive(false);
        // Slots 2 and 3 always show the fixed sprites mathImage[2] and mathImage[3]; only slots 0
        // and 1 follow the score.
        ui_Score[2].sprite = mathImage[2];
        ui_Score[3].sprite = mathImage[3];
        if (ScoreEnd.Student == true)
        {
            titleImage.GetComponent<Image>().sprite = titleUI[0];
            if (ScoreEnd.endScore >= 20)
            {
                gObutton.SetActive(true);
            }
        }
        else
        {
            titleImage.GetComponent<Image>().sprite = titleUI[1];
            if (ScoreEnd.endScore >= 25)
            {
                gObutton.SetActive(true);
            }
        }
    }

    void Update()
    {
        // A score of zero or below shows 0 0, so a negative score never becomes a negative index.
        if (ScoreEnd.endScore > 0)
        {
            // Slot 0 is the ones digit and slot 1 the tens: 27 gives mathImage[7] and
            // mathImage[2]. endScore / 10 must stay a valid index into mathImage.
            ui_Score[0].sprite = mathImage[ScoreEnd.endScore % 10];
            ui_Score[1].sprite = mathImage[ScoreEnd.endScore / 10];
        }
        else
        {
            ui_Score[0].sprite = mathImage[0];
            ui_Score[1].sprite = mathImage[0];
        }
        
    }
    public void AgreeButton(bool Vbutton)
    {
        // Works as a toggle when called with true. If the image is hidden, its state differs and
        // it is shown. A second call finds the states equal and hides it.
        if(agreeImage.activeSelf != Vbutton)
        {
            agreeImage.SetActive(true);
        }
        else
        {
            agreeImage.SetActive(false);
        }
    }
    public void Next_step(int i)
    {
        // Panel 1 is shown whatever i is; only panel i-1 depends on i.
        UI_Object[1].SetActive(true);
        if (i > 0)
        {
            UI_Object[i - 1].SetActive(false);
        }
    }
    public void Up_step(int i)
    {
        // Hides panel i and reshows the one before it; for i of 0 only panel 0 is hidden.
        UI_Object[i].SetActive(false);
        if (i>0)
        {
            UI_Object[i-1].SetActive(true);
        }
    }

    public void AgreeOrNot()
    {
        if (agreeImage.activeSelf == true)
        {
            if (ScoreEnd.Student == true)
            {
                UI_Object[3].SetActive(true);
            }
            else
            {
                UI_Object[4].SetActive(true);
            }
            UI_Object[1].SetActive(false);
            Debug.Log("agree");
        }
        else
        {
            UI_Object[2].SetActive(true);
            UI_Object[1].SetActive(false);
            Debug.Log("NO");
        }
    }
    public void Fill_In_OK()
    {
        StartCoroutine(End());
    }
    IEnumerator End()
    {
        // After 0.3 s, shows final panel 5 and hides both form panels, 3 (student) and 4 (other).
        yield return new WaitForSeconds(.3f);
        UI_Object[5].SetActive(true);
        UI_Object[4].SetActive(false);
        UI_Object[3].SetActive(false);
    }
}

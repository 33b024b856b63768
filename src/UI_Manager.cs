/*
 * Shows the timer, the scores and the question count as two-digit numbers using mathImage. It also
 * controls the pause state through Time.timeScale. Awake pauses the game behind Start_UI, and
 * UI_Show resumes it. TimeStart counts ui_SceneTime down once per second. GameEnd pauses again,
 * shows End_UI and adds Score to the static ScoreEnd.endScore.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UI_Manager : MonoBehaviour
{
    public Image[] ui_time;
    public Image[] ui_Score;
    public Image[] All_Score;
    public Image[] Endui_Score;

    [HideInInspector]
    public bool startBool;

    /// <summary>
    /// ui_SceneTime is the countdown in seconds, and time_Int is the delay before it starts.
    /// </summary>
    public int ui_SceneTime, Score, time_Int;

    // 씬 진입시 off처리
    public GameObject[] UI_Object;

    // QA 시작 화면 제어 
    public GameObject Start_UI , End_UI;

    public Sprite[] mathImage;

    public GameObject[] musicObject;

    public int All_QA;
    private void Awake()
    {
        GameStart();
    }
    private void GameStart()
    {
        // The game stays frozen from the first frame, so coroutines that use WaitForSeconds do not
        // advance until UI_Show sets the time scale back to 1.
        Time.timeScale = 0;
        for (int i = 0; i < UI_Object.Length; i++)
        {
            UI_Object[i].SetActive(false);
        }
        Start_UI.SetActive(true);
        // Digits are looked up by value. For example, All_QA 37 gives index 7 for the ones digit
        // and index 3 for the tens digit, so mathImage[i] should show digit i.
        All_Score[0].sprite = mathImage[All_QA % 10];
        All_Score[1].sprite = mathImage[All_QA / 10];
    }

    public void GameEnd()
    {
        Time.timeScale = 0;
        for (int i = 0; i < UI_Object.Length; i++)
        {
            UI_Object[i].SetActive(false);
        }
        musicObject[0].SetActive(false);
        End_UI.SetActive(true);

        if (Score > 0)
        {
            Endui_Score[0].sprite = mathImage[Score % 10];
            Endui_Score[1].sprite = mathImage[Score / 10];
        }
        else
        {
            Endui_Score[0].sprite = mathImage[0];
            Endui_Score[1].sprite = mathImage[0];
        }
        // endScore is static, so it keeps adding up across scenes until ScoreRetrun resets it.
        ScoreEnd.endScore += Score;
        Debug.Log(ScoreEnd.endScore);
    }

    void Start()
    {
        
    }

    void Update()
    {
        //Timer
        if (ui_SceneTime > 0)
        {
            ui_time[0].sprite = mathImage[ui_SceneTime % 10];
            ui_time[1].sprite = mathImage[ui_SceneTime / 10];
        }
        else
        {
            ui_time[0].sprite = mathImage[0];
            ui_time[1].sprite = mathImage[0];
        }

        if(Score > 0)
        {
            ui_Score[0].sprite = mathImage[Score % 10];
            ui_Score[1].sprite = mathImage[Score / 10];
        }
        else
        {
            ui_Score[0].sprite = mathImage[0];
            ui_Score[1].sprite = mathImage[0];
        }
    }

    // ui 보여주기
    public void UI_Show()
    {
        Time.timeScale = 1;
        for (int i = 0; i < UI_Object.Length; i++)
        {
            UI_Object[i].SetActive(true);
        }
        Start_UI.SetActive(false);
    }

    public void TimeStart()
    {
        // InvokeRepeating uses scaled time, so the countdown stops while the time scale is 0.
        InvokeRepeating("Time_UI", time_Int, 1f);
        startBool = true;
    }

    void Time_UI()
    {
        ui_SceneTime--;
    }

    public void GameScore()
    {
        Debug.Log(ScoreEnd.endScore);
    }
}

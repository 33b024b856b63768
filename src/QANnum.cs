using UnityEngine;
using UnityEngine.UI;

public class QANnum : MonoBehaviour
{
    public Image[] QA_ID;
    public UI_Manager manager;
    public int QAInt;
    public GameObject main;
    // Start is called before the first frame update
    void Start()
    {
        // Starts at 11; the shown code never changes it.
        QAInt = 11; 
    }

    // Update is called once per frame
    void Update()
    {
        // The tens digit uses QAInt / 10, so values above 99 index past the ten digit sprites.
        if (QAInt > 0)
        {
            QA_ID[0].sprite = manager.mathImage[QAInt % 10];
            QA_ID[1].sprite = manager.mathImage[QAInt / 10];
        }
        else
        {
            QA_ID[0].sprite = manager.mathImage[0];
            QA_ID[1].sprite = manager.mathImage[0];
        }

        if(manager.ui_SceneTime <= 0)
        {
            main.SetActive(false);
        }
    }
}

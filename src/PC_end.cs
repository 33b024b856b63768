/*
 * Shows two two-digit scores as digit sprites at start, ones then tens. ScoreEnd.endScore fills
 * slots 0 and 1 and Score_int fills slots 2 and 3. QuitGame closes the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class PC_end : MonoBehaviour
{
    public Image[] AIIScore;
    public Sprite[] mathImage;
    public int Score_int;

    void Start()
    {
        AIIScore[0].GetComponent<Image>().sprite = mathImage[ScoreEnd.endScore % 10];
        AIIScore[1].GetComponent<Image>().sprite = mathImage[ScoreEnd.endScore / 10];
        AIIScore[2].GetComponent<Image>().sprite = mathImage[Score_int % 10];
        AIIScore[3].GetComponent<Image>().sprite = mathImage[Score_int / 10];
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}

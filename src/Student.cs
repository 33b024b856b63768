using UnityEngine;

public class Student : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Every time this scene loads, the flag returns to false until the button is pressed.
        ScoreEnd.Student = false;
    }

   public void studentButton()
    {
        ScoreEnd.Student = true;
    }
}

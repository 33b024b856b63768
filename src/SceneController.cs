using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneController : MonoBehaviour
{
    public void SceneChange(int i)
    {
        // A round's end pauses the game; the next scene starts unpaused.
        Time.timeScale = 1;
        SceneManager.LoadScene(i);
    }

    /// <summary>
    /// Clears the cross-level totals before a new run.
    /// </summary>
    public void ScoreRetrun()
    {
        ScoreEnd.endScore  = 0;
        ScoreEnd.Student = false;
    }
}

/// <summary>
/// Static fields keep their values across scene loads, which is how scores add up from level to
/// level.
/// </summary>
public static class ScoreEnd
{
    public static int endScore;
    public static bool Student;
}

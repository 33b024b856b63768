/*
 * Holds whether an option object is a correct answer, plus an ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerBool : MonoBehaviour
{
    public bool Answer;
    public int ID;
}

/*
 * Trigger zone that scores the objects tagged L2O or L2X when they enter it. For L2O it keeps the
 * sprite in O_Image, tells the L2Controller, adds a point and plays sound 1. For L2X it triggers
 * the boom and plays sound 2. Either object is destroyed.
 */
using UnityEngine;

public class TriggerController : MonoBehaviour
{

    public L2Controller l2Controller;
    [HideInInspector]
    public Sprite O_Image;
    int Q1ID;
    public UI_Manager ui_Manager;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Q1ID = l2Controller.num;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Both sounds are switched off first, so the one enabled below is freshly re-activated on
        // every hit.
        ui_Manager.musicObject[1].SetActive(false);
        ui_Manager.musicObject[2].SetActive(false);
        if (other.gameObject.tag == "L2O")
        {
            // The sprite is read before Destroy so it stays available to L2Controller.
            O_Image = other.gameObject.GetComponent<SpriteRenderer>().sprite; 
            l2Controller.addScoreInst();
            Destroy(other.gameObject);
            l2Controller.O_OptionShow();
            ui_Manager.Score++;
            ui_Manager.musicObject[1].SetActive(true);
        }
        if (other.gameObject.tag == "L2X")
        {
            l2Controller.BoomInst();
            Destroy(other.gameObject);
            ui_Manager.musicObject[2].SetActive(true);
        }
    }
}

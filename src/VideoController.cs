/*
 * Plays a video file from StreamingAssets and, after twenty seconds, loads the scene sceneID. A
 * separate countdown in video_Time reveals SceneButton when it reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine.UI;

public class VideoController : MonoBehaviour
{
    public string videoName = "";
    public int sceneID;
    public VideoPlayer SceneVideo;
    public int video_Time;
    public int time_Int;
    public GameObject SceneButton;
    public GameObject Video_Object;

    private void Awake()
    {
        Video_Object.SetActive(false);
    }
    void Start()
    {
        Video_Object.SetActive(true);
        // The URL is built from videoName, which must name a file inside StreamingAssets.
        SceneVideo.url =  System.IO.Path.Combine(Application.streamingAssetsPath , videoName);
        StartCoroutine(VideoEnd());
        TimeStart();
    }

    private void Update()
    {
        if(video_Time <= 0)
        {
            SceneButton.SetActive(true);
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            
        }
    }

    public IEnumerator VideoEnd ()
    {
        // The scene change happens after twenty seconds, whatever the video's length.
        yield return new WaitForSeconds(20f);
        SceneManager.LoadScene(sceneID);
        Debug.Log("End");
    }

    public void TimeStart()
    {
        // time_Int is the delay before video_Time starts dropping by one each second.
        InvokeRepeating("VideoTime", time_Int, 1f);
    }

    void VideoTime()
    {
        video_Time--;
    }
}

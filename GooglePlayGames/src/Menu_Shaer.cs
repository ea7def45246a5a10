/*
 * Share screen that takes a screenshot and offers to post it with the score. ScreenShotButton
 * hides notPhotoObjects and triggers the ScreenShot component. Update then waits waitTime seconds,
 * restores those objects and shows the captured image with the share guide. Yes shares text and
 * the saved image file through SocialConnector, and No resets so another shot can be taken.
 */
using UnityEngine;
using System.Collections.Generic;

public class Menu_Shaer : EvvaRio.Menu
{

    public List<GameObject> notPhotoObjects;
    public GameObject view;
    public GameObject shareGuide;
    public GameObject newRecord;

    /// <summary>
    /// Disabled in Start and re-enabled only by Back, so it stays off while this menu is open.
    /// </summary>
    private GameObject cameraController;

    /// <summary>
    /// Seconds since the shot was requested. A value of -1 marks the preview as already shown, so
    /// Update stops counting until No resets it to 0.
    /// </summary>
    private float countTime = 0.0f;
    public float waitTime = 0.3f;

    bool canScreenShot = true;

    public override bool OnButtonPressed(EvvaRio.ButtonController iButton)
    {
        //戻る
        if (iButton.name == "Back")
        {

            SceneManager.RequestScene("Title",true);
            cameraController.SetActive(true);
            return true;
        }

        //スクショ
        if (iButton.name == "ScreenShotButton" && canScreenShot)
        {
            foreach (GameObject obj in notPhotoObjects)
            {
                obj.SetActive(false);
            }
            GameObject.Find("ScreenShot").GetComponent<ScreenShot>().Shooting();
            canScreenShot = false;
        }

        //YESボタン
        if (iButton.name == "YesButton")
        {
            // The message is the fixed phrase, then the score with an m suffix, then the hashtag.
            // The image path is Common.screenshotName under persistentDataPath, and url is empty.
            string message = EvvaRio.GameString.GetString("Tweet_Fixed_Phrase") + EvvaRio.Player.GetPlayer().GetScore().ToString() + "m" + EvvaRio.GameString.GetString("Tweet_Hashtag");
            string url = string.Empty;
            string texture_url = Application.persistentDataPath + "/" + Common.screenshotName;
            Debug.Log("texture_url : " + texture_url);
            SocialConnector.Share(message, url, texture_url);
        }

        //NOボタン
        if (iButton.name == "NoButton")
        {
            canScreenShot = true;
            countTime = 0.0f;
            view.SetActive(false);
            shareGuide.SetActive(false);
        }

        return base.OnButtonPressed(iButton);
    }

    protected override void Start()
    {
        base.Start();

        EvvaRio.SoundManager.GetInstance().Play(EvvaRio.BGM_TRACK.bgm002);

        cameraController = GameObject.Find("CameraController");
        cameraController.SetActive(false);

        //表示系
        view.SetActive(false);
        shareGuide.SetActive(false);

        newRecord.SetActive(EvvaRio.Player.GetPlayer().GetIsNewRecord());
    }

    protected void Update()
    {
        //ウェイト
        if (!canScreenShot && countTime >= 0.0f)
        {
            countTime += Time.deltaTime;
        }
        // For example, with waitTime 0.3 the preview appears on the first frame in which countTime
        // reaches 0.3; setting the count to -1 keeps this check false afterwards.
        if (countTime >= waitTime)
        {
            foreach (GameObject obj in notPhotoObjects)
            {
                obj.SetActive(true);
            }
            view.SetActive(true);
            view.GetComponent<ViewScreenshot>().SetScreenshot();
            countTime = -1.0f;
            shareGuide.SetActive(true);
        }
    }

    protected override void OnBack()
    {
    }
}

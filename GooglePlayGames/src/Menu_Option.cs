/*
 * Option screen that toggles sound, touch sensitivity mode and push notifications, shows a credit
 * panel, and routes to other scenes. Start finds the Mute, Sensitivity and Notification images by
 * name and sets their sprites from the stored settings. Each toggle in OnButtonPressed flips its
 * setting, updates the same image and saves. While the credit panel is open, Back closes it
 * instead of leaving for Title.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_Option : EvvaRio.Menu
{
    public Sprite soundOn; //サウンドON画像
    public Sprite soundOff; //サウンドOFF画像
    public Sprite mobail; //スマホアイコン
    public Sprite tablet; //タブレットアイコン
    public Sprite canNotification; //プッシュ通知ON
    public Sprite canNotNotification; //プッシュ通知NO

    public GameObject optionMenu; //オプションメニュー
    public GameObject credit;//クレジット
    public string modeTablet = "現在はタブレットモードです"; //感度高
    public string modePhone = "現在はスマホモードです"; //感度低

    public Text modeText;

    /// <summary>
    /// Cached in Start from the scene objects named Mute, Sensitivity and Notification;
    /// OnButtonPressed uses them, so it relies on Start having run.
    /// </summary>
    private Image muteButton;
    private Image sensitivityButton;
    private Image notificationButton;

    /// <summary>
    /// True while the credit panel is shown; CreditButton sets it and Back clears it.
    /// </summary>
    private bool isCredit = false;
    private CreditController creditController;


    //ボタンを押された場合に呼ぶ
    public override bool OnButtonPressed(EvvaRio.ButtonController iButton)
    {
        //サウンド-----------
        if (iButton.name == "Mute")
        {
            // Flips the sound flag, then sets the volume to 1.0 or 0.0 to match and swaps the
            // button sprite.
            bool isSoundPlay = EvvaRio.Player.GetPlayer().GetIsSoundPlay();
            EvvaRio.Player.GetPlayer().SetIsSoundPlay(!isSoundPlay);
            if (true == EvvaRio.Player.GetPlayer().GetIsSoundPlay())
            {
                EvvaRio.Player.GetPlayer().SetSoundVolume(1.0f);
                muteButton.sprite = soundOn;
            }
            else
            {
                EvvaRio.Player.GetPlayer().SetSoundVolume(0.0f);
                muteButton.sprite = soundOff;
            }
            //保存--------------
            EvvaRio.GameData.GetInstance().Save();

            // Applies the change at once: the AudioSource under EternalObjects gets the player
            // volume times the BGM component's own volume. For example, 1.0 × 0.6 gives 0.6 when
            // sound is on, and it is 0 when muted.
            GameObject eternal = GameObject.Find("EternalObjects");
            eternal.GetComponentInChildren<AudioSource>().volume = EvvaRio.Player.GetPlayer().GetSoundVolume() * eternal.GetComponentInChildren<BGM>().volume;

            return true;
        }
        //-------------------

        //戻る---------------
        if (iButton.name == "Back")
        {
            // With the credit panel open, Back only closes it and shows the option menu again. It
            // does nothing while the credit controller reports a popped-up dialog.
            if (isCredit)
            {
                if (!creditController.GetIsPopDialog())
                {
                    if (optionMenu != null)
                    {
                        optionMenu.SetActive(true);
                    }
                    if (credit != null)
                    {
                        credit.SetActive(false);
                    }
                    this.isCredit = false;
                }
            }
            else
            {
                SceneManager.RequestScene("Title", true);
                //データ保存--------------
                EvvaRio.GameData.GetInstance().Save();
            }

            return true;
        }
        //----

        //感度--------------------
        if (iButton.name == "Sensitivity")
        {
            //感度データ取得--------
            EvvaRio.GameData.GetInstance().Load();
            // Read after GameData Load and then inverted; the sprite and mode text follow the new
            // value, and the result is saved.
            bool isTablet = EvvaRio.Player.GetPlayer().GetIsTablet();
            //感度データ変更
            EvvaRio.Player.GetPlayer().SetIsTablet(!isTablet);


            if (true == EvvaRio.Player.GetPlayer().GetIsTablet())
            {
                sensitivityButton.sprite = tablet;
                modeText.text = modeTablet;
            }
            else
            {
                sensitivityButton.sprite = mobail;
                modeText.text = modePhone;
            }
            //感度データ保存
            EvvaRio.GameData.GetInstance().Save();
            return true;
        }
        //-------------

        //プッシュ通知-------
        if (iButton.name == "Notification")
        {
            // This branch does not return, so after it saves, execution continues through the
            // remaining name checks to base.OnButtonPressed.
            EvvaRio.GameData.GetInstance().Load();
            EvvaRio.Player.GetPlayer().SetCanPushNotification(!EvvaRio.Player.GetPlayer().GetCanPushNotification());
            Debug.Log("プッシュ通知　" + EvvaRio.Player.GetPlayer().GetCanPushNotification());

            if (EvvaRio.Player.GetPlayer().GetCanPushNotification())
            {
                // The sprite is swapped only when the matching sprite field is assigned; a null
                // one leaves the image as it was.
                if (canNotification != null)
                {
                    notificationButton.sprite = canNotification;
                }
            }
            else
            {
                if (canNotNotification != null)
                {
                    notificationButton.sprite = canNotNotification;
                }
            }
            EvvaRio.GameData.GetInstance().Save();
        }
        //------------------

        //クレジット---------------
        if (iButton.name == "CreditButton")
        {
            // Hides the option menu and shows the credit panel, each only if assigned, and sets
            // the flag that Back checks.
            if (optionMenu != null)
            {
                optionMenu.SetActive(false);
            }
            if (credit != null)
            {
                credit.SetActive(true);
            }
            this.isCredit = true;
            return true;
        }
        //------------------

        //キャラセレクト-----
        if (iButton.name == "Character")
        {

            SceneManager.RequestScene("CharacterSelect", true);
        }
        //---------------

        //コレクション-------
        if (iButton.name == "Collection")
        {

            SceneManager.RequestScene("Collection", true);
        }
        //--------------

        //ガチャ-------------
        if (iButton.name == "Gacha")
        {

            SceneManager.RequestScene("Gacha", true);
        }
        //---------------

        //記録--------------
        if (iButton.name == "Record")
        {
            // The scene changes only when IsAuthorized is true right after Authenticate, and the
            // player is then flagged as logged in.
            AchievementsManager.GetInstance().Authenticate();
            if (AchievementsManager.GetInstance().IsAuthorized())
            {
                SceneManager.RequestScene("Record", true);
                EvvaRio.Player.GetPlayer().SetWasLogin(true);
            }
        }
        //-------------

        return base.OnButtonPressed(iButton);
    }

    //開始時に呼ぶ
    protected override void Start()
    {
        base.Start();

        //マッピング--------------
        muteButton = GameObject.Find("Mute").GetComponent<Image>();
        // The initial sprites mirror the stored settings and match what the toggles in
        // OnButtonPressed would set.
        if (true == EvvaRio.Player.GetPlayer().GetIsSoundPlay())
        {
            muteButton.sprite = soundOn;
        }
        else
        {
            muteButton.sprite = soundOff;
        }

        sensitivityButton = GameObject.Find("Sensitivity").GetComponent<Image>();
        notificationButton = GameObject.Find("Notification").GetComponent<Image>();

        //感度-----------------------------
        if (true == EvvaRio.Player.GetPlayer().GetIsTablet())
        {
            sensitivityButton.sprite = tablet;
            modeText.text = modeTablet;
        }
        else
        {
            sensitivityButton.sprite = mobail;
            modeText.text = modePhone;
        }
        //---------------------------------

        if (EvvaRio.Player.GetPlayer().GetCanPushNotification())
        {
            if (canNotification != null)
            {
                notificationButton.sprite = canNotification;
            }
        }
        else
        {
            if (canNotNotification != null)
            {
                notificationButton.sprite = canNotNotification;
            }
        }

        // credit must be assigned: GetComponent is called on it before the null check below, and
        // Back uses creditController while the panel is open.
        creditController = credit.GetComponent<CreditController>();
        if (credit != null)
        {
            credit.SetActive(false);
        }
        // Starts with the credit panel hidden and the flag cleared, so the first Back goes to
        // Title.
        isCredit = false;
    }

    protected override void OnBack()
    {
    }
}

/*
 * Decision makes the viewed character the player's character, saves, and plays Select_anim. Update
 * then counts waitTime seconds before it returns to Title, and during that wait Back and Decision
 * are ignored.
 */
using UnityEngine;

public class Menu_CharacterView : EvvaRio.Menu {
    
    private UnityEngine.GameObject selectAnimation;

    public float waitTime = 1.5f;
    private float countTime = 0.0f;
    /// <summary>
    /// Set once Decision is pressed and never cleared, so the selection runs only once per scene
    /// load.
    /// </summary>
    private bool isSelect = false;

    public override bool OnButtonPressed(EvvaRio.ButtonController iButton)
    {
        if (iButton.name == "Back" && !isSelect)
        {

            SceneManager.RequestScene("CharacterSelect", true);
            return true;
        }

        if (iButton.name == "Decision" && !isSelect)
        {
            int viewCharacterID = EvvaRio.Player.GetPlayer().GetViewCharacterID();
            EvvaRio.Player.GetPlayer().SetCharacterID(viewCharacterID);
            EvvaRio.GameData.GetInstance().PlayerDataSave();
            selectAnimation.SetActive(true);
            selectAnimation.GetComponent<Animation>().Play();
            isSelect = true;
            EvvaRio.Player.GetPlayer().SetPage(0);

            return true;
        }

        return base.OnButtonPressed(iButton);
    }

    protected override void Start()
    {
        base.Start();

        // Found by name before it is deactivated, because GameObject.Find cannot find inactive
        // objects.
        selectAnimation = UnityEngine.GameObject.Find("Select_anim");
        selectAnimation.SetActive(false);
    }

    private void Update()
    {
        if (isSelect)
        {
            countTime += UnityEngine.Time.deltaTime;
            if (countTime >= waitTime)
                SceneManager.RequestScene("Title", true);
        }
    }

    protected override void OnBack()
    {
    }
}

/*
 * Character-select menu that maps button names to scene requests. Back, Collection, Gacha and
 * Option also reset the player's page to 0, while Record first signs in to achievements.
 */
using UnityEngine;

public class Menu_CharacterSelect : EvvaRio.Menu
{

    public override bool OnButtonPressed(EvvaRio.ButtonController iButton)
    {
        if (iButton.name == "Back")
        {

            SceneManager.RequestScene("Title", true);
            EvvaRio.Player.GetPlayer().SetPage(0);
            return true;
        }

        // Unlike Back, this branch and the ones after it do not return, so each one falls through
        // to base.OnButtonPressed after it requests its scene.
        if (iButton.name == "Collection")
        {

            SceneManager.RequestScene("Collection", true);
            EvvaRio.Player.GetPlayer().SetPage(0);
        }

        if (iButton.name == "Gacha")
        {

            SceneManager.RequestScene("Gacha", true);
            EvvaRio.Player.GetPlayer().SetPage(0);
        }

        if (iButton.name == "Record")
        {
            AchievementsManager.GetInstance().Authenticate();
            // The scene changes only when IsAuthorized is true right after Authenticate; otherwise
            // nothing happens here.
            if (AchievementsManager.GetInstance().IsAuthorized())
            {
                SceneManager.RequestScene("Record", true);
                EvvaRio.Player.GetPlayer().SetWasLogin(true);
            }
        }

        if (iButton.name == "Option")
        {

            SceneManager.RequestScene("Option", true);
            EvvaRio.Player.GetPlayer().SetPage(0);
        }

        return base.OnButtonPressed(iButton);
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void OnBack()
    {
    }
}

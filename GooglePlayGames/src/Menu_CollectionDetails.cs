/*
 * Maps button presses on this screen to scene requests, matched by the button's name. Back
 * requests the Collection scene and returns true at once; every other name, matched or not, ends
 * in the base Menu handler, and Record first tries to sign in through AchievementsManager.
 */
using UnityEngine;

public class Menu_CollectionDetails : EvvaRio.Menu
{
    public GameObject frame;
	public GameObject dialog;

    public override bool OnButtonPressed(EvvaRio.ButtonController iButton)
    {
        if (iButton.name == "Back")
        {

            SceneManager.RequestScene("Collection", true);
            // Returning here keeps the base handler from running for Back.
            return true;
        }
        // The branches below do not return, so the base handler also runs.
        if (iButton.name == "Character")
        {

            SceneManager.RequestScene("CharacterSelect", true);
        }
        if (iButton.name == "Collection")
        {

            SceneManager.RequestScene("Collection", true);
        }
        if (iButton.name == "Gacha")
        {

            SceneManager.RequestScene("Gacha", true);
        }

        // The scene opens only if sign-in has already completed when the check runs.
        if (iButton.name == "Record")
        {
            AchievementsManager.GetInstance().Authenticate();
            if (AchievementsManager.GetInstance().IsAuthorized())
            {
                SceneManager.RequestScene("Record", true);
                // The login flag is recorded only when the Record scene is actually requested.
                EvvaRio.Player.GetPlayer().SetWasLogin(true);
            }
        }

        if (iButton.name == "Option")
        {

            SceneManager.RequestScene("Option", true);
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

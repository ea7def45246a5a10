/*
 * Handles this screen's buttons by name: Back requests the Title scene and returns true, Ranking
 * and Achievement open the leaderboard and achievement views through AchievementsManager, and the
 * remaining names request their scenes. Every press other than Back ends in the base Menu handler.
 */
using UnityEngine;

public class Menu_Record : EvvaRio.Menu
{

    public override bool OnButtonPressed(EvvaRio.ButtonController iButton)
    {
        if (iButton.name == "Back")
        {

            SceneManager.RequestScene("Title", true);
            return true;
        }

        if (iButton.name == "Ranking")
        {

            // Opens the leaderboard with Common.googlePlayGameRankingID and stays on this scene.
            AchievementsManager.GetInstance().ShowLeaderBoard(Common.googlePlayGameRankingID);
        }

        if (iButton.name == "Achievement")
        {

            // Like Ranking, this shows the achievements view without leaving the scene, and the
            // press still reaches the base handler.
            AchievementsManager.GetInstance().ShowAchievement();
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

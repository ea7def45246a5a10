/*
 * Result menu in which the Start button requests the scene named by its TargetName; other buttons
 * go to the base Menu.
 */
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

public class Menu_Result : Menu
{
    public override bool OnButtonPressed(ButtonController iButton)
    {
        if (iButton.name == "Start")
        {
            SceneManager.RequestScene(iButton.TargetName);
            return true;
        }


        return base.OnButtonPressed(iButton);
    }

    protected override void OnBack()
    {
    }
}

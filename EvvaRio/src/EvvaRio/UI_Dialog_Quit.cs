namespace EvvaRio
{
    using UnityEngine;

    public class UI_Dialog_Quit : UI_Dialog
    {
        public override bool OnButtonPressed(ButtonController iButton)
        {
            if ((iButton.name == "OK") || (iButton.name == "Yes"))
            {
                #if UNITY_EDITOR
                UnityEditor.EditorApplication.isPlaying = false;
                #else
                Application.Quit();
                #endif
                Terminate();
                return true;
            }
            else if (iButton.name == "No")
            {
                DialogSelected(SelectButton.NO);
                Terminate();
                return true;
            }
            return base.OnButtonPressed(iButton);
        }

        protected override void OnBack()
        {

        }
    }
}

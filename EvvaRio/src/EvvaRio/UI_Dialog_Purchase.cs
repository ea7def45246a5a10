/*
 * Behaves like the base dialog for OK, Yes and No, and adds an "Agreement01" button that opens URL
 * through Application.OpenURL.
 */
namespace EvvaRio
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// ダイアログ
    /// </summary>
    public class UI_Dialog_Purchase : UI_Dialog
    {
        public string URL;

        public override bool OnButtonPressed(ButtonController iButton)
        {
            if (iButton.name == "OK")
            {
                DialogSelected(SelectButton.OK);
                Terminate();
                return true;
            }
            else if (iButton.name == "Yes")
            {
                DialogSelected(SelectButton.YES);
                Terminate();
                return true;
            }
            else if (iButton.name == "No")
            {
                OnBack();
                return true;
            }
            else if (iButton.name == "Agreement01")
            {
                // Opening the page leaves the dialog open and sends nothing to the caller.
                Application.OpenURL(URL);
                return true;
            }

            return base.OnButtonPressed(iButton);
        }

        protected override void OnBack()
        {
            DialogSelected(SelectButton.NO);
            Terminate();//ダイアログ消去
        }
    }
}

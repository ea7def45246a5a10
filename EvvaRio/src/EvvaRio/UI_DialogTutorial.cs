/*
 * A tutorial dialog that fades its message in and then closes on the next tap, reporting OK to its
 * caller. Update raises the text's alpha by 0.01 per frame, about a hundred frames in all, and
 * ignores touches until the fade ends. After that, a touch that begins and then ends sends OK and
 * terminates the dialog, and back input does nothing.
 */
namespace EvvaRio
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// チュートリアルダイアログ
    /// </summary>
    public class UI_DialogTutorial : UI_Dialog
    {
        private bool mIsPressed;
        private bool mIsFinish;
        private Color mColor;

        protected override void Awake()
        {
            base.Awake();
            mIsPressed = false;
            mIsFinish = false;
            // Starts as fully transparent white; the fade overwrites the message's own colour.
            mColor = new Color(1, 1, 1, 0);
        }

        private void Update()
        {
            if (!mIsFinish)
            {
                if (mColor.a <= 1)
                {
                    mColor.a += 0.01f;
                    Message.color = mColor;
                }
                else
                {
                    mIsFinish = true;
                }
            }
            else
            {
                EL_InputManager manager = EL_InputManager.GetInstance();
                EL_InputManager.Touch touch;
                if ((manager != null) && (manager.GetTouch(out touch)))
                {
                    if (touch.Phase == TouchPhase.Began)
                    {
                        mIsPressed = true;
                    }
                }
                else if (mIsPressed)
                {
                    mIsPressed = false;
                    DialogSelected(SelectButton.OK);
                    Terminate(); //direct call termination
                }
            }
        }

        protected override void OnBack()
        {
        }
    }
}

/*
 * UI_Button wires a Unity UI Button's click to the ButtonController press handling and lets
 * callers enable, disable or hide it; SetUp must run before the other methods, since it fetches
 * the Button. UI_ButtonGroup controls its child buttons: it can enable or disable all of them at
 * once, and while handling a press it records which button was pressed so press handlers can read
 * it through GetCaller.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace EvvaRio
{
    /// <summary>
    /// ボタン
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(UnityEngine.UI.Button))]
    [RequireComponent(typeof(Image))]
    [RequireComponent(typeof(CanvasRenderer))]
    public class UI_Button : ButtonController
    {
        #region member variable
        private UnityEngine.UI.Button mButton;
        #endregion

        #region method

        /// <summary>
        /// ボタンが選択できるかどうか
        /// </summary>
        /// <param name="iIs"></param>
        public void SetEnable(bool iIs)
        {
            // Only the Button component is switched here; the GameObject's active state is left to
            // SetHide.
            mButton.enabled = iIs;
        }

        public void SetHide(bool iIsHide)
        {
            mButton.gameObject.SetActive(!iIsHide);
        }

        public bool IsEnable()
        {
            return mButton.enabled;
        }
        #endregion

        #region override method

        public override void SetUp()
        {
            base.SetUp();
            mButton = GetComponent<UnityEngine.UI.Button>();
            mButton.onClick.AddListener(() => OnPressed());
        }

        #endregion
    }

    public class UI_ButtonGroup : ButtonController, IController
    {
        private ButtonController mCaller;

        public ButtonController GetCaller()
        {
            return mCaller;
        }

        public void SetEnable(bool iEnable)
        {
            // GetComponentsInChildren skips inactive objects, so hidden buttons keep their enabled
            // state.
            UI_Button[] buttons = gameObject.GetComponentsInChildren<UI_Button>();
            foreach (var button in buttons)
            {
                if (button == null)
                {
                    continue;
                }
                button.SetEnable(iEnable);
            }
        }

        public virtual bool OnButtonPressed(ButtonController iButton)
        {
            // Restoring the previous caller afterwards means a press handled inside another press
            // leaves the outer caller in place once it returns.
            ButtonController previousCaller = mCaller;
            mCaller = iButton;

            bool result = OnPressed();

            mCaller = previousCaller;

            return result;
        }

        protected override void Awake()
        {
            base.Awake();
            mCaller = null;
        }
    }
}

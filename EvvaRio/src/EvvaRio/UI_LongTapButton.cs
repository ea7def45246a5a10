/*
 * A button that sends its press on a normal click or after being held for mInterval seconds,
 * whichever comes first, and at most once per press-down. OnPointerDown starts the countdown and
 * re-arms sending, Update counts down only while the button is held, and releasing or moving off
 * stops the countdown. Both the click listener and the hold timer go through the OnPressed
 * override, which lets only the first through.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace EvvaRio
{
    /// <summary>
    /// 長押しボタン
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    [RequireComponent(typeof(Image))]
    public class UI_LongTapButton : ButtonController, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        #region member variable
        /// <summary>
        /// Hold time in seconds; at 60 frames per second the default 1.0 fires after about 61
        /// frames, once the countdown drops below zero.
        /// </summary>
        public float mInterval = 1.0f;
        private UnityEngine.UI.Button mButton;
        private bool mIsPress;
        private bool mIsSend;
        private float mCurrentTime;
        #endregion

        #region method

        /// <summary>
        /// ボタンが選択できるかどうか
        /// </summary>
        /// <param name="iIs"></param>
        public void SetEnable(bool iIs)
        {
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

        public bool IsPress()
        {
            return mIsPress;
        }

        public void OnPointerDown(PointerEventData iData)
        {
            mCurrentTime = mInterval;
            mIsPress = true;
            // The only place mIsSend is cleared, so nothing is sent twice between two press-downs.
            mIsSend = false;
        }

        public void OnPointerExit(PointerEventData iData)
        {
            // Holding again after leaving needs a new press-down, which restarts the countdown
            // from mInterval.
            mIsPress = false;
        }

        public void OnPointerUp(PointerEventData iData)
        {
            mIsPress = false;
        }

        #endregion

        #region override method

        public override void SetUp()
        {
            base.SetUp();
            mButton = GetComponent<UnityEngine.UI.Button>();
            mButton.onClick.AddListener(() => OnPressed());
        }

        public override bool OnPressed()
        {
            // If the hold already fired, the click raised on release is swallowed here and
            // reported as false.
            if (mIsSend)
            {
                return false;
            }

            mIsSend = true;
            return base.OnPressed();
        }

        #endregion

        #region Unity main method

        /// <summary>
		/// Update this instance.
		/// </summary>
		private void Update()
        {
            if (!mIsPress)
            {
                return;
            }

            if (mIsSend)
            {
                return;
            }

            mCurrentTime -= Time.deltaTime;

            if (mCurrentTime < 0.0f)
            {
                OnPressed();
            }
        }

        #endregion
    }
}

/*
 * A message dialog that shows text with either an OK layout or a Yes/No layout and reports the
 * choice to the GameObject that opened it. SetUp stores the caller, sets the message and switches
 * the matching locator group on. Presses are routed by the pressed object's name, and
 * DialogSelected sends OnFinishDialog with the chosen SelectButton before the dialog terminates.
 * Back input counts as No.
 */
namespace EvvaRio
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// ダイアログ
    /// </summary>
    public class UI_Dialog : Menu
    {
        /// <summary>
        /// ダイアログ終了コールバック
        /// </summary>
        private const string FINISH_CALLBACK = "OnFinishDialog";

        /// <summary>
        /// ダイアログメッセージ表示テキスト
        /// </summary>
        public Text Message;

        /// <summary>
        /// OKしかない場合の配置を持つ子供
        /// OKボタンを適切な場所に配置しておく
        /// </summary>
        public Transform[] Locator1;

        /// <summary>
        /// YesNoがある場合の配置を持つ子供
        /// YesNoボタンを適切な場所に配置しておく
        /// </summary>
        public Transform[] Locator2;

        /// <summary>
        /// このダイアログを呼んだ人
        /// </summary>
        private GameObject mCaller;

        /// <summary>
        /// ダイアログをセットアップする
        /// </summary>
        /// <param name="iType"></param>
        /// <param name="iCaller"></param>
        /// <param name="iMessage"></param>
        /// <returns></returns>
        public virtual bool SetUp(DialogType iType, GameObject iCaller, string iMessage)
        {
            //ブート中は無効
            if (IsBoot())
            {
                return false;
            }

            //ダイアログを呼んだ人を保存
            mCaller = iCaller;

            //表示メッセージをセット
            Message.text = iMessage;

            // OK shows the single-button group and hides the Yes/No group, YESNO does the reverse,
            // and any other type leaves both as they are.
            switch (iType)
            {
                case DialogType.OK:
                    Active(Locator1, true);
                    Active(Locator2, false);
                    break;
                case DialogType.YESNO:
                    Active(Locator2, true);
                    Active(Locator1, false);
                    break;
            }

            SetEnable(true);

            return true;
        }

        public override bool OnButtonPressed(ButtonController iButton)
        {
            // Buttons are told apart by GameObject name, so the prefab's buttons must be named
            // exactly "OK", "Yes" and "No"; any other name goes to Menu.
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
                // No shares the back path, so the caller receives NO either way.
                OnBack();
                return true;
            }
            return base.OnButtonPressed(iButton);
        }

        protected override void OnBack()
        {
            DialogSelected(SelectButton.NO);
            Terminate();//ダイアログ消去
        }

        protected virtual void DialogSelected(SelectButton iButton)
        {
            //no senders
            if (mCaller == null)
            {
                return;
            }

            // Each component on the caller with an OnFinishDialog method receives the choice;
            // DontRequireReceiver keeps a caller without one from raising an error.
            mCaller.SendMessage(FINISH_CALLBACK, iButton, SendMessageOptions.DontRequireReceiver);
        }

        protected virtual void Active(Transform[] iLocator, bool iActive)
        {
            // Null locator entries are skipped.
            foreach (var locator in iLocator)
            {
                if (locator == null)
                {
                    continue;
                }
                locator.gameObject.SetActive(iActive);
            }
        }

        protected override void Awake()
        {
            base.Awake();

            Message.text = string.Empty;
        }
    }
}

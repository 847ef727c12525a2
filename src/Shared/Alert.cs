/*
 * Wraps a UIAlertView with one or two buttons and reports the tapped button to ResultEventHandler
 * as a bool. The constructor builds the view and attaches the click handler, then adds an optional
 * cancel button followed by the OK button. Show and Dismiss pass straight through to the view.
 */
using System;
using UIKit;


namespace Shared
{

    //---- ------ ------ ------ ------ ------ ------ ------ ------ ------ ------ -----
    //
    //               Alert
    //
    //---- ------ ------ ------ ------ ------ ------ ------ ------ ------ ------ -----

    public class Alert
    {
        private UIAlertView myUIAlertView;
        /// <summary>
        /// Set by the constructor when a cancel button is added; the click handler reads it to tell
        /// whether index 0 is cancel or OK.
        /// </summary>
        private bool hasCancelButton;


        /// <summary>
        /// Assign this before the user taps; it receives true for OK and false for cancel.
        /// </summary>
        public Action<Alert, bool> ResultEventHandler;

        //---- ------ ------ ------ ------ ------ ------ ------ ------ ------ ------ -----
        //
        //                  構築
        //
        //---- ------ ------ ------ ------ ------ ------ ------ ------ ------ ------ -----
 
        public Alert(string title, string message, string cancelButtonText, string okButtonText)
        {
            // UIAlertViewを作成
            myUIAlertView = new UIAlertView()
            {
                Title = title,
                Message = message
            };

            // UIAlertView表示後に、ButtonIndexを取得する場合は
            // 下記のようにイベント処理をしてください
            myUIAlertView.Clicked += (s, e) =>
            {
                if (ResultEventHandler != null)
                {
                    // Button indices follow the order of the AddButton calls: with a cancel
                    // button, 0 is cancel and 1 is OK; without one, 0 is OK.
                    if (e.ButtonIndex == 0)
                    {
                        //取消
                        if (hasCancelButton)
                        {
                            this.ResultEventHandler?.Invoke(this, false);
                        }
                        else
                        {
                            this.ResultEventHandler?.Invoke(this, true);
                        }

                    }
                    else if (e.ButtonIndex == 1)
                    {
                        //确定
                        this.ResultEventHandler?.Invoke(this, true);
                    }
                }
            };

            // UIAlertViewにボタンを追加
            if (cancelButtonText != null)
            {
                // Added first, so it takes index 0.
                myUIAlertView.AddButton(cancelButtonText);
                hasCancelButton = true;
            }


            myUIAlertView.AddButton(okButtonText);
        }

        /// <summary>
        /// With no cancel button, the single button sits at index 0 and reports true.
        /// </summary>
        public Alert(string title, string message, string okButtonText) : this(title, message, null, okButtonText) { }

        //---- ------ ------ ------ ------ ------ ------ ------ ------ ------ ------ -----
        //
        //                  UIアラート表示
        //
        //---- ------ ------ ------ ------ ------ ------ ------ ------ ------ ------ -----

        public void Show()
        {
            myUIAlertView.Show();
        }

        //---- ------ ------ ------ ------ ------ ------ ------ ------ ------ ------ -----
        //
        //                  UIアラート消去
        //
        //---- ------ ------ ------ ------ ------ ------ ------ ------ ------ ------ -----

        public void Dismiss()
        {
            if (myUIAlertView != null)
            {
                // Dismisses without animation as if the button at index 0 had been tapped.
                myUIAlertView.DismissWithClickedButtonIndex(0, false);
            }
        }

    }
}

using System;
using UnityEngine;
using SLua;

namespace WelreNor
{
    /// <summary>
    /// A message box with a title, a text and an OK button.
    /// </summary>
    [DoNotToLua]
    public class InitMsgBoxView : InitView
    {
        private Action<InitMsgBoxView, string> mOkCallBack = null;

        public InitMsgBoxView()
        {
            IsOpen = true;
        }

        public void SetTitle(string title)
        {
            Debug.Log("[MsgBox] " + title);
        }

        public void SetContent(string content)
        {
            Debug.Log("[MsgBox] " + content);
        }

        public void SetOkCallBack(Action<InitMsgBoxView, string> callBack)
        {
            mOkCallBack = callBack;
            Debug.Log("[MsgBox] [OK]");
        }

        /// <summary>
        /// The OK button's click.
        /// </summary>
        public void OnOkClick()
        {
            if (IsOpen && mOkCallBack != null)
            {
                mOkCallBack(this, "ok");
            }
        }
    }
}

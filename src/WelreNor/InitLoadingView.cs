using System;
using UnityEngine;
using SLua;

namespace WelreNor
{
    /// <summary>
    /// The loading screen: a text, a percent, and the download prompt with OK and Cancel.
    /// </summary>
    [DoNotToLua]
    public class InitLoadingView
    {
        [DoNotToLua]
        public enum LoadingMode
        {
            Normal
        }

        private int mPercent = -1;

        private string mText = null;

        private Action mOnTipsOk = null;

        private Action mOnTipsCancel = null;

        public bool IsTipsOpen
        {
            get { return mOnTipsOk != null || mOnTipsCancel != null; }
        }

        /// <summary>
        /// percent runs from 0 to 1; the view shows whole percents, each once.
        /// </summary>
        public void SetLoadingPercent(float percent)
        {
            int shown = (int)(percent * 100);
            if (shown != mPercent)
            {
                mPercent = shown;
                Debug.Log("[Loading] " + shown + "%");
            }
        }

        public void SetLoadingText(string text)
        {
            if (text != mText)
            {
                mText = text;
                Debug.Log("[Loading] " + text);
            }
        }

        public void SetLoadingMode(LoadingMode mode)
        {
            Debug.Log("[Loading] mode " + mode);
        }

        public void ShowDownloadTips(string msg, Action onOk, Action onCancel)
        {
            Debug.Log("[Tips] " + msg + " [OK] [Cancel]");
            mOnTipsOk = onOk;
            mOnTipsCancel = onCancel;
        }

        /// <summary>
        /// The prompt's OK button's click.
        /// </summary>
        public void OnTipsOkClick()
        {
            Action callBack = mOnTipsOk;
            mOnTipsOk = mOnTipsCancel = null;
            callBack?.Invoke();
        }

        /// <summary>
        /// The prompt's Cancel button's click.
        /// </summary>
        public void OnTipsCancelClick()
        {
            Action callBack = mOnTipsCancel;
            mOnTipsOk = mOnTipsCancel = null;
            callBack?.Invoke();
        }
    }
}

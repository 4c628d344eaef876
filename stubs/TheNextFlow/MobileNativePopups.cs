// Stand-in for TheNextFlow's native popups (the device's alert dialogs): a dialog is printed and
// stays open until a button is pressed (the host's `dialog N`), which runs that button's callback.
using System;
using UnityEngine;

namespace TheNextFlow.UnityPlugins
{
    public static class MobileNativePopups
    {
        private static string[] openButtons;
        private static Action[] openCallbacks;

        public static bool IsOpen
        {
            get { return openButtons != null; }
        }

        public static void OpenAlertDialog(string title, string message, string ok, Action okCallback)
        {
            Open(title, message, new[] { ok }, new[] { okCallback });
        }

        public static void OpenAlertDialog(string title, string message, string ok, string cancel, Action okCallback, Action cancelCallback)
        {
            Open(title, message, new[] { ok, cancel }, new[] { okCallback, cancelCallback });
        }

        private static void Open(string title, string message, string[] buttons, Action[] callbacks)
        {
            openButtons = buttons;
            openCallbacks = callbacks;
            string line = "Dialog: " + title + " | " + message.Replace("\n", " ");
            for (int i = 0; i < buttons.Length; i++)
            {
                line += " | [" + (i + 1) + "] " + buttons[i];
            }
            Debug.Log(line);
        }

        /// <summary>
        /// Presses button number (from 1) of the open dialog; false when there is no such button.
        /// </summary>
        public static bool Press(int number)
        {
            if (openButtons == null || number < 1 || number > openButtons.Length)
            {
                return false;
            }
            Action callback = openCallbacks[number - 1];
            openButtons = null;
            openCallbacks = null;
            if (callback != null)
            {
                callback();
            }
            return true;
        }

        public static void Close()
        {
            openButtons = null;
            openCallbacks = null;
        }
    }
}

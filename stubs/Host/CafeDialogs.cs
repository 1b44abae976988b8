// Stand-in for the host's message box (PELMEDEX.Cafe.Interface.Dialogs): hands each message to the host through the Shown event.
using System;

namespace PELMEDEX.Cafe.Interface.Dialogs
{
    public enum CafeMessageBoxButtonGroup
    {
        OK
    }

    public enum CafeMessageBoxIcon
    {
        Information,
        Error
    }

    public class CafeMessageBoxEventArgs : EventArgs
    {
        public CafeMessageBoxEventArgs(string text, string caption, CafeMessageBoxButtonGroup buttons, CafeMessageBoxIcon icon)
        {
            Text = text;
            Caption = caption;
            Buttons = buttons;
            Icon = icon;
        }

        public string Text { get; private set; }

        public string Caption { get; private set; }

        public CafeMessageBoxButtonGroup Buttons { get; private set; }

        public CafeMessageBoxIcon Icon { get; private set; }
    }

    public static class CafeMessageBox
    {
        // Raised for every message; the host shows it.
        public static event EventHandler<CafeMessageBoxEventArgs> Shown;

        public static void Show(string text, string caption, CafeMessageBoxButtonGroup buttons, CafeMessageBoxIcon icon)
        {
            var handler = Shown;
            if (handler != null)
            {
                handler(null, new CafeMessageBoxEventArgs(text, caption, buttons, icon));
            }
        }
    }
}

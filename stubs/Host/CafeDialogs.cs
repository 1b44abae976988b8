// Stand-in for the host's message box (PELMEDEX.Cafe.Interface.Dialogs): shows the text and caption in a WPF message box.
using System.Windows;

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

    public static class CafeMessageBox
    {
        public static void Show(string text, string caption, CafeMessageBoxButtonGroup buttons, CafeMessageBoxIcon icon)
        {
            MessageBox.Show(text, caption, MessageBoxButton.OK, icon == CafeMessageBoxIcon.Error ? MessageBoxImage.Error : MessageBoxImage.Information);
        }
    }
}

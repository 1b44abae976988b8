// Stand-in for the maker's WPF helpers (PELMEDEX.Windows.Controls, .Dialog, .Globalization): an image that greys out when disabled, dialog helpers, and a localization markup extension.
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using PELMEDEX.Documentation;

namespace PELMEDEX.Windows.Controls
{
    // An Image that is drawn half transparent while disabled (menu item icons).
    public class AutoDisableImage : Image
    {
        public AutoDisableImage()
        {
            IsEnabledChanged += (sender, e) => Opacity = IsEnabled ? 1.0 : 0.5;
        }
    }
}

namespace PELMEDEX.Windows.Controls.Dialog
{
    public enum DialogWindowButtons
    {
        OKCancel
    }

    // Reads a dialog's result (true: OK, false: Cancel, null: closed without a choice).
    public static class DialogResultCheck
    {
        public static bool IsOk(this bool? dialogResult)
        {
            return dialogResult == true;
        }

        public static bool Success(bool? dialogResult)
        {
            return dialogResult == true;
        }
    }

    // The action behind a dialog's help button: it refers to the help topic to open.
    public class HelpButtonAction
    {
        public HelpButtonAction(IHelpTopicReference helpTopic)
        {
            HelpTopic = helpTopic;
        }

        public IHelpTopicReference HelpTopic { get; private set; }
    }
}

namespace PELMEDEX.Windows.Controls.Globalization
{
    public interface IResourceManagerAccessor
    {
        ResourceManager ResourceManager { get; }
    }

    // {x:Static}-like markup extension: gives the string stored under Key in the accessor's resources.
    public class LocalizationExtension<TAccessor> : MarkupExtension where TAccessor : IResourceManagerAccessor, new()
    {
        public LocalizationExtension()
        {
        }

        public LocalizationExtension(string key)
        {
            Key = key;
        }

        [ConstructorArgument("key")]
        public string Key { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (string.IsNullOrEmpty(Key))
            {
                return string.Empty;
            }
            return new TAccessor().ResourceManager.GetString(Key) ?? Key;
        }
    }
}

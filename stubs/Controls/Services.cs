// Stand-in for the maker's statistics UI services (PELMEDEX.Statistics.UI.Controls) and image dialog (PELMEDEX.Supervisor.Common.Module.CommonDialogs): services a host registers, which views use when present.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PELMEDEX.ResourcesCommon;

namespace PELMEDEX.Statistics.UI.Controls
{
    /// <summary>
    /// Adds the host's information commands to a view's context menu commands.
    /// </summary>
    public interface IInformationService
    {
        void AppendInformationCommand(IList<ContextMenuCommand> contextMenuCommands);
    }

    /// <summary>
    /// Shows statistics dialogs modally, owned by the host's window.
    /// </summary>
    public interface IStatisticsDialogService
    {
        void ShowModalDialog(Window dialog);
    }
}

namespace PELMEDEX.Supervisor.Common.Module.CommonDialogs
{
    /// <summary>
    /// A dialog showing one image at its own size.
    /// </summary>
    public class ImageDialog : Window
    {
        public ImageDialog(IImageContainer image)
        {
            Guard.ArgumentNotNull(image, "image");

            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;
            Content = new Image { Source = image.BitmapSource, Stretch = System.Windows.Media.Stretch.None, Margin = new Thickness(8) };
        }
    }
}

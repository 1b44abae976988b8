// Stand-in for the maker's supervisor commands (PELMEDEX.Statistics.UI.Controls): ICommand objects for context menus, toggles and menu entries, and the attached property that turns them into a control's context menu.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using PELMEDEX.ResourcesCommon;

namespace PELMEDEX.Statistics.UI.Controls
{
    /// <summary>
    /// A command with the header, image, tooltip and visibility a menu shows it with.
    /// </summary>
    public class SupervisorCommand : DependencyObject, ICommand
    {
        private readonly Action<object> _Execute;
        private readonly Func<object, bool> _CanExecute;
        private readonly Func<Visibility> _Visibility;

        public SupervisorCommand(Action<object> execute, Func<object, bool> canExecute, string header = null)
            : this(execute, canExecute, null, header)
        {
        }

        public SupervisorCommand(Action<object> execute, Func<object, bool> canExecute, Func<Visibility> visibility, string header, ImageSource image = null, string toolTip = null)
        {
            Guard.ArgumentNotNull(execute, "execute");

            _Execute = execute;
            _CanExecute = canExecute;
            _Visibility = visibility;
            Header = header;
            Image = image;
            ToolTip = toolTip;
        }

        internal string Header { get; private set; }

        internal ImageSource Image { get; private set; }

        internal string ToolTip { get; private set; }

        internal Visibility Visibility
        {
            get { return _Visibility == null ? Visibility.Visible : _Visibility(); }
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public virtual bool CanExecute(object parameter)
        {
            return _CanExecute == null || _CanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _Execute(parameter);
        }
    }

    /// <summary>
    /// A command shown with a check mark; IsChecked is a dependency property so it can be bound.
    /// </summary>
    public class SupervisorToggleCommand : SupervisorCommand
    {
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(SupervisorToggleCommand),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public SupervisorToggleCommand(Action<object> execute, Func<object, bool> canExecute, string header, ImageSource image = null, string toolTip = null)
            : base(execute, canExecute, null, header, image, toolTip)
        {
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
    }

    /// <summary>
    /// A toggle command whose check mark follows a function, read again whenever the command is queried.
    /// </summary>
    public class SupervisorAutoToggleCommand : SupervisorToggleCommand
    {
        private readonly Func<bool> _IsChecked;

        public SupervisorAutoToggleCommand(Action<object> execute, Func<object, bool> canExecute, Func<bool> isChecked, string header)
            : base(execute, canExecute, header)
        {
            Guard.ArgumentNotNull(isChecked, "isChecked");
            _IsChecked = isChecked;
            IsChecked = isChecked();
        }

        public override bool CanExecute(object parameter)
        {
            IsChecked = _IsChecked();
            return base.CanExecute(parameter);
        }
    }

    /// <summary>
    /// One context menu entry: a command, a submenu (header and sub-commands) or, with neither, a separator.
    /// </summary>
    public class ContextMenuCommand : IDisposable
    {
        private readonly Func<Visibility> _Visibility;
        private readonly Func<object, IImageContainer> _Image;

        public ContextMenuCommand()
        {
        }

        public ContextMenuCommand(SupervisorCommand supervisorCommand)
        {
            SupervisorCommand = supervisorCommand;
        }

        /// <summary>
        /// A command entry whose image is made from the command parameter when the menu opens.
        /// </summary>
        public ContextMenuCommand(SupervisorCommand supervisorCommand, Func<object, IImageContainer> image)
        {
            SupervisorCommand = supervisorCommand;
            _Image = image;
        }

        /// <summary>
        /// A separator shown when <paramref name="visibility"/> says so.
        /// </summary>
        public ContextMenuCommand(Func<Visibility> visibility)
        {
            _Visibility = visibility;
        }

        public ContextMenuCommand(string menuHeader, IEnumerable<ContextMenuCommand> subCommands)
        {
            MenuHeader = menuHeader;
            SubCommands = subCommands;
        }

        public string MenuHeader { get; set; }

        public SupervisorCommand SupervisorCommand { get; set; }

        public IEnumerable<ContextMenuCommand> SubCommands { get; set; }

        internal Visibility Visibility
        {
            get
            {
                if (_Visibility != null)
                {
                    return _Visibility();
                }
                return SupervisorCommand == null ? Visibility.Visible : SupervisorCommand.Visibility;
            }
        }

        internal ImageSource GetImage(object parameter)
        {
            if (_Image != null)
            {
                IImageContainer image = _Image(parameter);
                return image == null ? null : image.BitmapSource16;
            }
            return SupervisorCommand == null ? null : SupervisorCommand.Image;
        }

        public void Dispose()
        {
            if (SubCommands != null)
            {
                foreach (var subCommand in SubCommands)
                {
                    subCommand.Dispose();
                }
            }
            SubCommands = null;
            SupervisorCommand = null;
        }
    }

    /// <summary>
    /// The ContextMenuCommands attached property: gives the element a context menu built from the commands.
    /// Each command gets the element's selected item as its parameter; visibility and images are read when the menu opens.
    /// </summary>
    public static class ContextCommandExtension
    {
        public static readonly DependencyProperty ContextMenuCommandsProperty =
            DependencyProperty.RegisterAttached("ContextMenuCommands", typeof(IEnumerable<ContextMenuCommand>), typeof(ContextCommandExtension),
                new PropertyMetadata(null, OnContextMenuCommandsChanged));

        public static IEnumerable<ContextMenuCommand> GetContextMenuCommands(DependencyObject element)
        {
            return (IEnumerable<ContextMenuCommand>)element.GetValue(ContextMenuCommandsProperty);
        }

        public static void SetContextMenuCommands(DependencyObject element, IEnumerable<ContextMenuCommand> value)
        {
            element.SetValue(ContextMenuCommandsProperty, value);
        }

        private static void OnContextMenuCommandsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            if (element == null)
            {
                return;
            }

            element.ContextMenuOpening -= ElementContextMenuOpening;
            var commands = e.NewValue as IEnumerable<ContextMenuCommand>;
            if (commands == null)
            {
                element.ClearValue(FrameworkElement.ContextMenuProperty);
                return;
            }

            element.ContextMenu = new ContextMenu();
            element.ContextMenuOpening += ElementContextMenuOpening;
        }

        private static void ElementContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var element = (FrameworkElement)sender;
            var commands = GetContextMenuCommands(element);
            if (commands == null || element.ContextMenu == null)
            {
                return;
            }

            object parameter = SelectedItem(element);
            element.ContextMenu.Items.Clear();
            foreach (var item in BuildItems(commands, parameter))
            {
                element.ContextMenu.Items.Add(item);
            }
        }

        private static object SelectedItem(FrameworkElement element)
        {
            var selector = element as Selector;
            if (selector != null)
            {
                return selector.SelectedItem;
            }
            var treeView = element as TreeView;
            return treeView != null ? treeView.SelectedItem : element.DataContext;
        }

        private static IEnumerable<object> BuildItems(IEnumerable<ContextMenuCommand> commands, object parameter)
        {
            foreach (var command in commands.ToList())
            {
                var command1 = command;
                if (command1.SupervisorCommand == null && command1.SubCommands == null)
                {
                    yield return new Separator { Visibility = command1.Visibility };
                    continue;
                }

                var menuItem = new MenuItem
                {
                    Header = command1.MenuHeader ?? (command1.SupervisorCommand != null ? command1.SupervisorCommand.Header : null),
                    Visibility = command1.Visibility,
                    Command = command1.SupervisorCommand,
                    CommandParameter = parameter,
                };

                ImageSource image = command1.GetImage(parameter);
                if (image != null)
                {
                    menuItem.Icon = new Image { Source = image, Width = 16, Height = 16 };
                }

                if (command1.SupervisorCommand != null && command1.SupervisorCommand.ToolTip != null)
                {
                    menuItem.ToolTip = command1.SupervisorCommand.ToolTip;
                }

                var toggle = command1.SupervisorCommand as SupervisorToggleCommand;
                if (toggle != null)
                {
                    // CanExecute first, so a toggle whose check mark follows a function is up to date.
                    toggle.CanExecute(parameter);
                    menuItem.IsCheckable = true;
                    menuItem.SetBinding(MenuItem.IsCheckedProperty, new Binding("IsChecked") { Source = toggle, Mode = BindingMode.OneWay });
                    // Checking a toggle in the menu sets it, and the command then runs as it would on a click.
                    menuItem.Click += (s, args) => toggle.IsChecked = menuItem.IsChecked;
                }

                if (command1.SubCommands != null)
                {
                    foreach (var subItem in BuildItems(command1.SubCommands, parameter))
                    {
                        menuItem.Items.Add(subItem);
                    }
                }

                yield return menuItem;
            }
        }
    }
}

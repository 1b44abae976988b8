// Stand-in for the maker's statistic selection dialog (PELMEDEX.Supervisor.Common.Module.CommonDialogs): picking the visible statistics of one statistic group; the pick is applied to the group when the dialog ends with OK.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PELMEDEX.Statistics.UI.Controls.Wizard;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Windows.Controls.Dialog;

namespace PELMEDEX.Supervisor.Common.Module.CommonDialogs
{
    public class StatisticSelectionDialogViewModel
    {
        private bool? _DialogResult;

        public StatisticSelectionDialogViewModel(StatisticGroup statisticGroup)
        {
            Guard.ArgumentNotNull(statisticGroup, "statisticGroup");

            Group = new StatisticGroupSelection(statisticGroup, () => { });
        }

        public StatisticGroupSelection Group { get; private set; }

        public Func<HelpButtonAction> HelpButtonActionFactory { get; set; }

        /// <summary>
        /// The dialog's result; setting it to true (OK) applies the pick to the group.
        /// </summary>
        public bool? DialogResult
        {
            get { return _DialogResult; }
            set
            {
                _DialogResult = value;
                if (value == true)
                {
                    Group.ApplyChanges();
                }
            }
        }
    }

    public class StatisticSelectionDialog : Window
    {
        private readonly StatisticSelectionDialogViewModel _ViewModel;

        public StatisticSelectionDialog(StatisticSelectionDialogViewModel viewModel)
        {
            Guard.ArgumentNotNull(viewModel, "viewModel");

            _ViewModel = viewModel;
            Width = 400;
            Height = 500;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var list = new StackPanel { Margin = new Thickness(4) };
            foreach (StatisticSelection statistic in viewModel.Group.Statistics)
            {
                var box = new CheckBox { Content = statistic.Statistic.DisplayString, DataContext = statistic, Margin = new Thickness(2) };
                box.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsSelected") { Mode = BindingMode.TwoWay });
                list.Children.Add(box);
            }

            var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(4) };
            ok.Click += (s, e) => DialogResult = true;
            var cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 75, Margin = new Thickness(4) };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);

            var panel = new DockPanel { Margin = new Thickness(8) };
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(new ScrollViewer { Content = list });
            Content = panel;
        }

        public void ShowModalDialog()
        {
            _ViewModel.DialogResult = ShowDialog();
        }
    }
}

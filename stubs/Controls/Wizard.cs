// Stand-in for the maker's wizard dialogs (PELMEDEX.Statistics.UI.Controls.Wizard): a dialog hosting one wizard page, the statistic groups selection page, the finish-button rule and the too-many-items warning; plain WPF.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PELMEDEX.Windows.Controls.Dialog;

namespace PELMEDEX.Statistics.UI.Controls.Wizard
{
    /// <summary>
    /// A page of a wizard; the wizard may go on only while the page can continue.
    /// </summary>
    public class WizardPage : UserControl
    {
        public virtual bool CanContinue
        {
            get { return true; }
        }

        internal event EventHandler CanContinueChanged;

        protected void OnCanContinueChanged()
        {
            var handler = CanContinueChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Lists the statistic groups with a check box for each statistic; it can continue while any statistic is picked.
    /// </summary>
    public class StatisticGroupsSelectionWizardPage : WizardPage
    {
        private StatisticGroupsSelectionViewModel _ViewModel;

        public StatisticGroupsSelectionViewModel StatisticGroupsSelectionViewModel
        {
            get { return _ViewModel; }
            set
            {
                if (_ViewModel != null)
                {
                    _ViewModel.ItemCountChanged -= ViewModelItemCountChanged;
                }
                _ViewModel = value;
                Content = value == null ? null : BuildContent(value);
                if (_ViewModel != null)
                {
                    _ViewModel.ItemCountChanged += ViewModelItemCountChanged;
                }
                OnCanContinueChanged();
            }
        }

        public override bool CanContinue
        {
            get { return _ViewModel != null && _ViewModel.ItemCount > 0; }
        }

        private void ViewModelItemCountChanged(object sender, EventArgs e)
        {
            OnCanContinueChanged();
        }

        private static UIElement BuildContent(StatisticGroupsSelectionViewModel viewModel)
        {
            var tree = new TreeView { Margin = new Thickness(4) };
            foreach (StatisticGroupSelection group in viewModel.Groups)
            {
                var groupItem = new TreeViewItem { Header = group.StatisticGroup.DisplayString, IsExpanded = group == viewModel.SelectedGroup };
                foreach (StatisticSelection statistic in group.Statistics)
                {
                    var box = new CheckBox { Content = statistic.Statistic.DisplayString, DataContext = statistic };
                    box.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsSelected") { Mode = BindingMode.TwoWay });
                    groupItem.Items.Add(box);
                }
                tree.Items.Add(groupItem);
            }
            return tree;
        }
    }

    public class PageHostViewModel : IDisposable
    {
        private bool _CanFinish = true;

        public WizardPage Page { get; set; }

        public object AdditionalContent { get; set; }

        public Func<HelpButtonAction> HelpButtonActionFactory { get; set; }

        public bool? DialogResult { get; set; }

        internal bool CanFinish
        {
            get { return _CanFinish; }
            set
            {
                if (value == _CanFinish)
                {
                    return;
                }
                _CanFinish = value;
                var handler = CanFinishChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        internal event EventHandler CanFinishChanged;

        public void Dispose()
        {
            CanFinishChanged = null;
            Page = null;
            AdditionalContent = null;
        }
    }

    /// <summary>
    /// While it lives, the wizard may finish only when the check over the pages allows it; it checks
    /// again whenever a page's CanContinue changes.
    /// </summary>
    public class CanEnableFinishButton : IDisposable
    {
        private readonly PageHostViewModel _ViewModel;
        private readonly List<WizardPage> _Pages;
        private readonly Func<IEnumerable<WizardPage>, bool> _CanFinish;

        public CanEnableFinishButton(PageHostViewModel viewModel, List<WizardPage> pages, Func<IEnumerable<WizardPage>, bool> canFinish)
        {
            Guard.ArgumentNotNull(viewModel, "viewModel");
            Guard.ArgumentNotNull(pages, "pages");
            Guard.ArgumentNotNull(canFinish, "canFinish");

            _ViewModel = viewModel;
            _Pages = pages.Where(page => page != null).ToList();
            _CanFinish = canFinish;
            _Pages.ForEach(page => page.CanContinueChanged += PageCanContinueChanged);
            Update();
        }

        public void Dispose()
        {
            _Pages.ForEach(page => page.CanContinueChanged -= PageCanContinueChanged);
            _ViewModel.CanFinish = true;
        }

        private void PageCanContinueChanged(object sender, EventArgs e)
        {
            Update();
        }

        private void Update()
        {
            _ViewModel.CanFinish = _CanFinish(_Pages);
        }
    }

    /// <summary>
    /// Shows its message while the contributors' selected items are more than the maximum.
    /// </summary>
    public class ItemMaximumExceededWarning : TextBlock
    {
        private readonly List<IItemCountContributor> _Contributors = new List<IItemCountContributor>();

        public ItemMaximumExceededWarning(int maximumItemsCount, string message)
        {
            MaximumItemsCount = maximumItemsCount;
            Text = message;
            Margin = new Thickness(4);
            TextWrapping = TextWrapping.Wrap;
            Update();
        }

        public int MaximumItemsCount { get; private set; }

        public int SelectedItemsCount
        {
            get { return _Contributors.Sum(contributor => contributor.ItemCount); }
        }

        public void AddCountContributor(IItemCountContributor contributor)
        {
            Guard.ArgumentNotNull(contributor, "contributor");

            _Contributors.Add(contributor);
            contributor.ItemCountChanged += (s, e) => Update();
            Update();
        }

        private void Update()
        {
            Visibility = SelectedItemsCount > MaximumItemsCount ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    /// <summary>
    /// A dialog showing one wizard page, the additional content under it, and OK and Cancel; OK is
    /// enabled while the wizard may finish. The result is stored in the view model's DialogResult.
    /// </summary>
    public class PageHost : Window, IDisposable
    {
        private readonly PageHostViewModel _ViewModel;
        private readonly Button _OkButton;

        public PageHost(PageHostViewModel viewModel)
        {
            Guard.ArgumentNotNull(viewModel, "viewModel");

            _ViewModel = viewModel;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var panel = new DockPanel { Margin = new Thickness(8) };
            _OkButton = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(4) };
            _OkButton.Click += (s, e) => DialogResult = true;
            var cancelButton = new Button { Content = "Cancel", IsCancel = true, MinWidth = 75, Margin = new Thickness(4) };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(_OkButton);
            buttons.Children.Add(cancelButton);
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);

            var additional = new ContentControl { Content = viewModel.AdditionalContent };
            DockPanel.SetDock(additional, Dock.Bottom);
            panel.Children.Add(additional);
            panel.Children.Add(new ContentControl { Content = viewModel.Page });
            Content = panel;

            _OkButton.IsEnabled = viewModel.CanFinish;
            _ViewModel.CanFinishChanged += ViewModelCanFinishChanged;
        }

        public DialogWindowButtons DialogWindowButtons { get; set; }

        public void ShowModalDialog()
        {
            _ViewModel.DialogResult = ShowDialog();
        }

        public void Dispose()
        {
            _ViewModel.CanFinishChanged -= ViewModelCanFinishChanged;
            Content = null;
        }

        private void ViewModelCanFinishChanged(object sender, EventArgs e)
        {
            _OkButton.IsEnabled = _ViewModel.CanFinish;
        }
    }
}

// Stand-in for the maker's common supervisor module (PELMEDEX.Supervisor.Common.Module): shared constants, help topic ids and the keyword analyzer window.
using System;
using System.Windows;
using System.Windows.Controls;
using PELMEDEX.Documentation;
using PELMEDEX.Queues.UI.QueueControl;

namespace PELMEDEX.Supervisor.Common.Module
{
    public static class SupervisorConstants
    {
        public const string Module = "Supervisor";
    }

    public static class Constants
    {
        public static class ViewState
        {
            // The view-state key under which a view's proxied id is kept.
            public const string ProxiedId = "ProxiedId";
        }
    }

    public static class HelpIds
    {
        public static readonly IHelpTopicReference SessionManagersView = new HelpTopicReference("SessionManagersView");
        public static readonly IHelpTopicReference SystemStatisticsView = new HelpTopicReference("SystemStatisticsView");
        public static readonly IHelpTopicReference SystemGraphView = new HelpTopicReference("SystemGraphView");
        public static readonly IHelpTopicReference LicenseStatisticsView = new HelpTopicReference("LicenseStatisticsView");
        public static readonly IHelpTopicReference QueuesView = new HelpTopicReference("QueuesView");
        public static readonly IHelpTopicReference InteractionSupervisor = new HelpTopicReference("InteractionSupervisor");
        public static readonly IHelpTopicReference SystemStatisticsSelectionDialog = new HelpTopicReference("SystemStatisticsSelectionDialog");
        public static readonly IHelpTopicReference ChartOptionsDialog = new HelpTopicReference("ChartOptionsDialog");
    }

    /// <summary>
    /// A modeless window listing the spotted keywords of the selected interaction, for the agent
    /// side, the customer side, or both, as the rights allow.
    /// </summary>
    public class KeywordAnalyzerDialog : Window, IDisposable
    {
        private readonly ISelectedInteraction _SelectedInteraction;
        private readonly bool _AgentScoreRights;
        private readonly bool _CustomerScoreRights;

        public KeywordAnalyzerDialog(ISelectedInteraction selectedInteraction, bool agentScoreRights, bool customerScoreRights)
        {
            Guard.ArgumentNotNull(selectedInteraction, "selectedInteraction");
            _SelectedInteraction = selectedInteraction;
            _AgentScoreRights = agentScoreRights;
            _CustomerScoreRights = customerScoreRights;
            Width = 400;
            Height = 300;
        }

        public void ShowModelessDialog()
        {
            var panel = new StackPanel { Margin = new Thickness(8) };
            var queueInteraction = _SelectedInteraction.QueueInteraction;
            if (queueInteraction != null && queueInteraction.Interaction != null)
            {
                Title = queueInteraction.Interaction.InteractionId;
                if (_AgentScoreRights)
                {
                    AddKeywords(panel, queueInteraction.Interaction.GetAttribute("Eic_KwsAgentKeywords"));
                }
                if (_CustomerScoreRights)
                {
                    AddKeywords(panel, queueInteraction.Interaction.GetAttribute("Eic_KwsCustomerKeywords"));
                }
            }
            Content = panel;
            Show();
        }

        public void Dispose()
        {
            Content = null;
        }

        private static void AddKeywords(Panel panel, string keywords)
        {
            if (string.IsNullOrWhiteSpace(keywords))
            {
                return;
            }
            panel.Children.Add(new TextBlock { Text = keywords, TextWrapping = TextWrapping.Wrap });
        }
    }
}

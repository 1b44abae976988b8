// Stand-in for the maker's supervisor interaction commands (PELMEDEX.Supervisor.Common.Module.InteractionCommands, .TransferDialog.Commands): snip, properties and transfer form on the selected interaction.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using PELMEDEX.Client.Common.UI.Interactions;
using PELMEDEX.ResourcesCommon;
using PELMEDEX.IceLib.Interactions;
using PELMEDEX.Queues.UI.InteractionCommands;
using PELMEDEX.Queues.UI.QueueControl;

namespace PELMEDEX.Supervisor.Common.Module.InteractionCommands
{
    /// <summary>
    /// Snips the selected interaction: each snipped interaction is kept in Snips. With auto-clear
    /// on, the snips are cleared whenever the selection changes, until DeInitialize.
    /// </summary>
    public class ShowSnipInteractionCommand : InteractionCommand, IDisposable
    {
        public const string SnipCommand = "PELMEDEX.InteractionCommand.Snip";

        private bool _AutoClearSnips;

        public ShowSnipInteractionCommand(ISelectedInteraction selectedInteraction, InteractionCommandManager interactionCommandManager, bool autoClearSnips)
            : base(SnipCommand, "Snip", new IImageContainer("Snip"), selectedInteraction)
        {
            Guard.ArgumentNotNull(interactionCommandManager, "interactionCommandManager");
            _AutoClearSnips = autoClearSnips;
            Snips = new ObservableCollection<Interaction>();
        }

        public ObservableCollection<Interaction> Snips { get; private set; }

        // Stops clearing the snips on selection changes.
        public void DeInitialize()
        {
            _AutoClearSnips = false;
            Detach();
        }

        public void Dispose()
        {
            DeInitialize();
            Snips.Clear();
        }

        protected override void Execute(Interaction interaction)
        {
            if (!Snips.Contains(interaction))
            {
                Snips.Add(interaction);
            }
        }

        protected override void OnSelectionChanged()
        {
            if (_AutoClearSnips)
            {
                Snips.Clear();
            }
            base.OnSelectionChanged();
        }
    }

    /// <summary>
    /// Opens the properties form of the selected interaction through the host's form manager.
    /// </summary>
    public class PropertiesCommand : InteractionCommand
    {
        public const string PropertiesCommandId = "PELMEDEX.InteractionCommand.Properties";

        public PropertiesCommand(ISelectedInteraction selectedInteraction, IInteractionFormManager interactionFormManager)
            : base(PropertiesCommandId, "Properties", new IImageContainer("Properties"), selectedInteraction)
        {
            Guard.ArgumentNotNull(interactionFormManager, "interactionFormManager");
            InteractionFormManager = interactionFormManager;
        }

        public IInteractionFormManager InteractionFormManager { get; private set; }

        protected override void Execute(Interaction interaction)
        {
            InteractionFormManager.ShowProperties(interaction);
        }
    }
}

namespace PELMEDEX.Supervisor.Common.Module.TransferDialog.Commands
{
    /// <summary>
    /// Opens the transfer form for the selected interaction (a plain window in this stand-in).
    /// </summary>
    public class ShowTransferFormCommand : InteractionCommand
    {
        public ShowTransferFormCommand(ISelectedInteraction selectedInteraction)
            : base("ShowTransferForm", "Transfer", new IImageContainer("Transfer"), selectedInteraction)
        {
        }

        protected override void Execute(Interaction interaction)
        {
            new Window { Title = Header + " - " + interaction.InteractionId, Width = 400, Height = 300 }.Show();
        }
    }
}

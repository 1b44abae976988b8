/*
 * Drives a supervisor's queue view on top of QueueControlViewModel, bound to the session from the
 * session service. A type name set through InteractionType narrows the listed interactions, and a
 * default column order applies only while no saved columns were supplied. InitializeToolbar builds
 * the command manager, its commands and the ordered toolbar filter once, and DeInitializeToolbar
 * releases them in reverse. The interaction context menu reuses the filter's commands, so no menu
 * appears until the toolbar is initialized; it then adds copy commands and, when score columns are
 * configured, keyword commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using Input = System.Windows.Input;
using PELMEDEX.Client.Common.Security;
using PELMEDEX.Client.Resources;
using PELMEDEX.IceLib.Interactions;
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Statistics.UI.Controls.Wizard;
using PELMEDEX.Supervisor.Common.Module;
using PELMEDEX.Supervisor.Common.Module.InteractionCommands;
using PELMEDEX.Supervisor.Common.Module.TransferDialog.Commands;
using PELMEDEX.Supervisor.SystemStats.Module.Properties;
using PELMEDEX.Windows.Controls;
using PELMEDEX.Client.Common.UI.Interactions;
using PELMEDEX.Components;
using PELMEDEX.Queues.UI.QueueControl;
using PELMEDEX.Queues.UI.QueueControlColumns;
using PELMEDEX.Queues.UI.InteractionCommands;
using IceLibInteractionType = PELMEDEX.IceLib.Interactions.InteractionType;
using System.Windows;
using PELMEDEX.Cafe.Interface.Services;
using PELMEDEX.Cafe.Interface.Connection;
using PELMEDEX.Cafe.Interface.Dialogs;


namespace PELMEDEX.Supervisor.SystemStats.Module.QueuesView
{
	public class Queue_Model : QueueControlViewModel
	{
		#region Members
		/// <summary>
		/// Created by InitializeToolbar and disposed by DeInitializeToolbar; every command it holds
		/// acts on the list's current selection.
		/// </summary>
		private InteractionCommandManager _InteractionCommandManager;
		/// <summary>
		/// Non-null only after a successful InitializeToolbar; the context menu handler shows
		/// nothing while it is null.
		/// </summary>
		private InteractionCommandsOrderedFilter _ToolbarCommandFilter;
		/// <summary>
		/// Only its null check matters here; passing null makes the next InitializeQueueColumns
		/// apply the default order again.
		/// </summary>
		private List<PersistedQueueColumn> _PersistedQueueColumns;
		private PropertiesCommand _PropertiesCommand;
		/// <summary>
		/// At most one analyzer dialog exists at a time; the field is reset to null when that
		/// dialog closes.
		/// </summary>
		private KeywordAnalyzerDialog _KeywordAnalyzerDialog;
		/// <summary>
		/// Held so DeInitializeToolbar can stop it, and reset to null there.
		/// </summary>
		private ShowSnipInteractionCommand _snipInteractionCommand;
		#endregion
	
		#region Constructors
		public Queue_Model()
			: base(ServicesManager.Get<IICSessionService>().Session)
		{
			Expanded = true;
		}
		#endregion

		#region Methods
		public void StartQueueWatch(QueueOperationCompleteDelegate queueOperationCompleteDelegate)
		{
			base.StartQueueWatch( queueOperationCompleteDelegate );
		}
		public void StopQueueWatch()
		{
			// Passes no completion delegate, unlike StartQueueWatch.
			base.StopQueueWatch( null ); 
		}
		/// <summary>
		/// Keeps the saved columns, so that InitializeQueueColumns leaves their order alone.
		/// </summary>
		public override void SetPersistedQueueColumns(List<PersistedQueueColumn> persistedQueueColumns)
		{
			_PersistedQueueColumns = persistedQueueColumns;
			base.SetPersistedQueueColumns( persistedQueueColumns );
		}
		#endregion

		public bool IsWatching
		{
			get
			{
				// Reports false until the base class has a list view control.
				if( QueueListViewControl != null )
				{
					return QueueListViewControl.IsWatching;
				}
				else
				{
					return false;
				}
			}
		}

		public string InteractionType
		{
			set
			{
				// Matches exact, case-sensitive names; any other value, including null or "call",
				// selects All.
				switch ( value ) 
				{
					case "Call":
						QueueInteractionsFilters.InteractionType = IceLibInteractionType.Call;
						break;
					case "Callback":
						QueueInteractionsFilters.InteractionType = IceLibInteractionType.Callback;
						break;
					case "Chat":
						QueueInteractionsFilters.InteractionType = IceLibInteractionType.Chat;
						break;
					case "Email":
						QueueInteractionsFilters.InteractionType = IceLibInteractionType.Email;
						break;
					case "Generic":
						QueueInteractionsFilters.InteractionType = IceLibInteractionType.Generic;
						break;
					case "Workflow":
						QueueInteractionsFilters.InteractionType = IceLibInteractionType.Workflow;
						break;
					default:
						QueueInteractionsFilters.InteractionType = IceLibInteractionType.All;
						break;
				}
			}
		}

		protected override void InitializeQueueColumns( QueueColumnsCollection queueColumns )
		{
			if( _PersistedQueueColumns == null )
			{
				// Default column ids in display order, applied only when no saved layout exists.
				queueColumns.OrderColumns( new string[] {"Icon","Name","Duration","State","Queue","Line","User","Station"} );
			}
		}

		protected override void InitializeToolbar()
		{
			using ( TraceTopics.SystemModule.scope( "Initializing the toolbar" ) )
			{
				// Make sure the commands are loaded
				if( _InteractionCommandManager == null )
				{
					IUserPermissions userPermissions;
					// On failure this returns from the whole method, so neither the manager nor
					// the toolbar filter is created and the context menu stays empty until a later
					// successful call.
					if ( ComponentContainerLocator.RootComponentContainer == null || !ComponentContainerLocator.RootComponentContainer.TryResolve( out userPermissions ) )
					{
						TraceTopics.SystemModule.error( "The queue view could not be created due to an internal error. The interface for obtaining user permissions could not be resolved." );

						CafeMessageBox.Show( Resources.QueueModelUserPermissionsError, Resources.QueueModelCreationError, CafeMessageBoxButtonGroup.OK, CafeMessageBoxIcon.Error );
						return;
					}

					// The manager and each command share the list's SelectedInteraction, so they
					// all follow the current selection.
					_InteractionCommandManager = new InteractionCommandManager( Session, QueueListViewControl.SelectedInteraction, userPermissions );

					// Create the commands
					_InteractionCommandManager.AddCommand( new ShowTransferFormCommand( QueueListViewControl.SelectedInteraction ),
												  PermissionName.UserRightNames.ShowTransferButton );

					// It is cleared together with the manager in DeInitializeToolbar, so it is
					// normally created again with each new manager.
					if( _snipInteractionCommand == null )
					{
						_snipInteractionCommand = new ShowSnipInteractionCommand( QueueListViewControl.SelectedInteraction, _InteractionCommandManager, true );
						// Add the commands to the manager
						_InteractionCommandManager.AddCommand( _snipInteractionCommand );
					}

					// This command requires additional registered services. If they are missing, don't add the command.
					IInteractionFormManager registeredFormManager;
					// The root container is known to be non-null here because the permissions
					// check above returned otherwise.
					if( ComponentContainerLocator.RootComponentContainer.TryResolve( out registeredFormManager ) )
					{
						_PropertiesCommand = new PropertiesCommand( QueueListViewControl.SelectedInteraction, registeredFormManager );
						_InteractionCommandManager.AddCommand( _PropertiesCommand );
					}
					else
					{
						TraceTopics.SystemModule.warning( "No interaction form manager is registered, not adding the 'Properties' button to the workgroup queue toolbar" );
					}
					_InteractionCommandManager.IsSupervisor = true;
				}

				// Make sure the command filter exists
				if( _ToolbarCommandFilter == null )
				{
					_ToolbarCommandFilter = new InteractionCommandsOrderedFilter();
					// The filter draws from the manager's commands; the manager always exists
					// here, since its creation failing returned from the method.
					_ToolbarCommandFilter.AvailableCommands = _InteractionCommandManager.Commands;
					// Names the command ids wanted on the toolbar; the snip and properties entries
					// use the commands' own id constants, and the properties id is listed even
					// when that command was not added.
					_ToolbarCommandFilter.DesiredCommands = new List<string>
					{
						"PELMEDEX.InteractionCommand.PickUp",
						"PELMEDEX.InteractionCommand.Transfer",
						"PELMEDEX.InteractionCommand.Disconnect",
					    "ShowTransferForm",
						"",
						"PELMEDEX.InteractionCommand.Join",
						"PELMEDEX.InteractionCommand.Listen",
						"PELMEDEX.InteractionCommand.Coach",
						"",
						"PELMEDEX.InteractionCommand.Record",
						"PELMEDEX.InteractionCommand.Pause",
						ShowSnipInteractionCommand.SnipCommand,
						"",
						"PELMEDEX.InteractionCommand.Private",
						PropertiesCommand.PropertiesCommandId
					};

					// Bind the commands to the filter
					ToolbarCommands = _ToolbarCommandFilter.FilteredCommands;
				}
			}
		}

		protected override void DeInitializeToolbar()
		{
			// Unbinds the toolbar first, then detaches the filter and snip command before
			// disposing the manager whose commands they reference.
			ToolbarCommands = null;

			// Stop filtering commands
			if( _ToolbarCommandFilter != null )
			{
				// Detached so the filter stops using the manager's command collection before that
				// manager is disposed.
				_ToolbarCommandFilter.AvailableCommands = null;
				_ToolbarCommandFilter = null;
			}

			// Stop auto clearing snips
			if( _snipInteractionCommand != null )
			{
				// Don't call .Dispose() - this VM contains ObservableCollections that are cleaned up when disposed
				_snipInteractionCommand.DeInitialize();
				_snipInteractionCommand = null;
			}

			// Release interaction commands
			if( _InteractionCommandManager != null )
			{
				_InteractionCommandManager.Dispose();
				_InteractionCommandManager = null;
			}
		}

		#region Context Menu
		protected override void InteractionContextMenuEventHandlerFunction(object sender, InteractionContextMenuEventArgs e)
		{
			using ( TraceTopics.SystemModule.scope( "Constructing and showing the context menu for interactions" ) )
			{
				// Ignore the event if we should be ignoring the list..
				if( !IsQueueListEnabled( sender ) )
				{
					return;
				}

				// Don't show the context menu if no interaction is selected
				if( e.Interaction == null )
				{
					return;
				}

				// Don't show the context menu in the absence of the interaction actions
				if( _ToolbarCommandFilter == null )
				{
					return;
				}

				// The menu is created only after the three checks pass; returning earlier leaves
				// e.ContextMenu as the caller supplied it.
				e.ContextMenu = new ContextMenu();

				// When no source column is found, the menu holds only the toolbar commands.
				IQueueControlColumn sourceColumn = SourceColumn();

				List<object> menuItems = new List<object>();

				foreach( IInteractionCommand command in _ToolbarCommandFilter.FilteredCommands )
				{
					object item;
					// A command with no header or no id becomes a separator instead of a menu
					// item.
					if( command.Header == null || String.IsNullOrEmpty(command.Id))
					{
						item = new Separator();
					}
					else
					{
						item = new MenuItem
						       	{
						       		Header = command.Header,
						       		IsCheckable = command.IsCheckable,
						       		IsChecked = command.IsChecked,
						       		Command = command,
						       		Icon = new AutoDisableImage {Source = command.Icon.BitmapSource16}
						       	};
					}

					menuItems.Add(item);
				}
				
				if ( sourceColumn != null )
				{
					{
						// Avoids a leading separator when the filter yielded no commands.
						if ( menuItems.Count > 0 )
						{
							menuItems.Add( new Separator() );
						}

						Func<IQueueInteraction, string> cellTextAccessor = sourceColumn.GetCellContentAsString;

						if ( cellTextAccessor != null )
						{
							// Copies one cell of the source column, with the column's
							// DisplayString in the header; it is enabled only for a single
							// selection with an interaction, so selecting two rows disables it
							// while whole-row copy stays enabled.
							menuItems.Add( new MenuItem
							               	{
							               		Header = new StringBuilder().AppendFormat( Resources.CopyInteractionCellCommand,
							               		                                           sourceColumn.DisplayString ).
							               			ToString(),
												Command = new SupervisorCommand
												(
													o => CopySingleCellToClipboard( QueueListViewControl.SelectedInteraction, cellTextAccessor ),
													o => QueueListViewControl.SelectedInteraction != null && 
														 QueueListViewControl.SelectedInteraction.QueueInteraction != null && 
														 QueueListViewControl.SelectedInteraction.QueueInteraction.Interaction != null &&
														 ( QueueListViewControl.SelectedInteraction.QueueInteractions == null || 
														 QueueListViewControl.SelectedInteraction.QueueInteractions.Count() == 1 )
												)
							               	} );
						}
					}

					// Copies the selected rows across all watched columns; enabled for any
					// selection that has an interaction, whatever the count.
					menuItems.Add( new MenuItem
					               	{
					               		Header = Resources.CopyInteractionCommand,
					               		Command = new SupervisorCommand
												(
													o => CopyWholeRowsToClipboard( QueueListViewControl.SelectedInteraction, QueueListViewControl.WatchedColumns ),
													o => QueueListViewControl.SelectedInteraction != null && 
														 QueueListViewControl.SelectedInteraction.QueueInteraction != null && 
														 QueueListViewControl.SelectedInteraction.QueueInteraction.Interaction != null
												)
					               	} );

					menuItems.Add( new Separator() );

					// Shown only when an Agent Score column is configured and enabled only when
					// GetAttribute returns a non-blank agent keyword value; ShowKeywordsList gets
					// the keyword attribute, the spotted-count attribute and the title.
					if ( ColumnConfigurationsWatcher.ContainsColumnNamed( "Agent Score" ) )
					{
						SupervisorCommand showAgentKeywords = new SupervisorCommand
																(
																	o => ShowKeywordsList( "Eic_KwsAgentKeywords", "Eic_KwsAgentNumSpotted", Properties.Resources.AgentKeywords ),
																	o => !String.IsNullOrWhiteSpace( GetAttribute( "Eic_KwsAgentKeywords" ) ),
																	() => Visibility.Visible,
																	Properties.Resources.AgentKeywords
																);

						menuItems.Add( new MenuItem
										{
											Header = Resources.AgentKeywords,
											Command = showAgentKeywords,
											Icon = new AutoDisableImage {Source = Agent.Normal.BitmapSource16}
										} );
					}

					// Same pattern as the agent item, for the customer keyword attributes.
					if ( ColumnConfigurationsWatcher.ContainsColumnNamed( "Customer Score" ) )
					{
						SupervisorCommand showCustomerKeywords = new SupervisorCommand
																(
																	o => ShowKeywordsList( "Eic_KwsCustomerKeywords", "Eic_KwsCustomerNumSpotted", Properties.Resources.CustomerKeywords ),
																	o => !String.IsNullOrWhiteSpace( GetAttribute( "Eic_KwsCustomerKeywords" ) ),
																	() => Visibility.Visible,
																	Properties.Resources.CustomerKeywords
																);

						menuItems.Add( new MenuItem
						{
							Header = Resources.CustomerKeywords,
							Command = showCustomerKeywords,
							Icon = new AutoDisableImage { Source = InteractionClient.ContactTypes.User.BitmapSource16 }
						} );
					}

					// Offered when either score column exists; the two flags are read once per
					// menu build and captured by the command, so the dialog learns which scores it
					// may show. Enabled when either keyword attribute is non-blank.
					if ( ColumnConfigurationsWatcher.ContainsColumnNamed( "Customer Score" ) || ColumnConfigurationsWatcher.ContainsColumnNamed( "Agent Score" ) )
					{
						//First get the rights for score cols
						bool customerScoreRights = ColumnConfigurationsWatcher.ContainsColumnNamed( "Customer Score" );
						bool agentScoreRights = ColumnConfigurationsWatcher.ContainsColumnNamed( "Agent Score" );

						SupervisorCommand showKeywordAnalyzer = new SupervisorCommand
															(
																o => ShowKeywordAnalyzer( QueueListViewControl.SelectedInteraction, agentScoreRights, customerScoreRights ),
																o => !String.IsNullOrWhiteSpace( GetAttribute( "Eic_KwsAgentKeywords" ) ) || !String.IsNullOrWhiteSpace( GetAttribute( "Eic_KwsCustomerKeywords" ) ),
																() => Visibility.Visible,
																Properties.Resources.CustomerKeywords
																);

						menuItems.Add( new MenuItem
						{
							Header = Resources.DisplayKeywordAnalyzerDialog,
							Command = showKeywordAnalyzer,
							Icon = new AutoDisableImage { Source = InteractionClient.ContactTypes.User.BitmapSource16 }
						} );
					}
				}

				e.ContextMenu.ItemsSource = menuItems;
			}
		}

		/// <summary>
		/// The first call creates the dialog for the given selection and flags; while it stays
		/// open, later calls only activate it, so their selection and flags are ignored. Either way
		/// it is then shown modelessly.
		/// </summary>
		protected void ShowKeywordAnalyzer(ISelectedInteraction selectedInteraction, bool agentScoreRights, bool customerScoreRights)
		{
			if ( _KeywordAnalyzerDialog == null )
			{
				_KeywordAnalyzerDialog = new KeywordAnalyzerDialog(selectedInteraction, agentScoreRights, customerScoreRights);
				_KeywordAnalyzerDialog.Closed += _KeywordAnalyzerDialogClosed;
			}
			else
				_KeywordAnalyzerDialog.Activate();

			_KeywordAnalyzerDialog.ShowModelessDialog();
		}

		/// <summary>
		/// Unsubscribes, disposes and clears the field, so the next ShowKeywordAnalyzer builds a
		/// fresh dialog.
		/// </summary>
		private void _KeywordAnalyzerDialogClosed(object sender, EventArgs e)
		{
			if ( _KeywordAnalyzerDialog != null )
			{
				_KeywordAnalyzerDialog.Closed -= _KeywordAnalyzerDialogClosed;
				_KeywordAnalyzerDialog.Dispose();
				_KeywordAnalyzerDialog = null;
			}
		}
		#endregion

		#region Options Dialog
		protected override void OpenOptionsDialog()
		{
			ContextMenu testContextMenu = new ContextMenu();
			testContextMenu.IsOpen = true;
		}
		#endregion

		protected override void OnQueueNameChanged( string queueName )
		{
		}
	}
}

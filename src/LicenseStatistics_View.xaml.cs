/*
 * Pairs an XML-serializable record of the license statistics screen's settings (statistic group,
 * parameter values, license type parameter, column widths, sort state) with the view that shows
 * them. The view builds its view model from itself, registers it with the base class and binds it
 * as DataContext.
 */
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Statistics.UI.Controls.Helpers;
using PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions;
using PELMEDEX.Statistics.UI.DataModel.Serialization;
using PELMEDEX.Supervisor.Common.Module.StatisticView;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Xml.Serialization;

namespace PELMEDEX.Supervisor.SystemStats.Module
{
    [Serializable]
    public class LicenseStatistics_PersistenceModel
    {
        // Note: This is Serialized. We don't want to save it in this case, but others.
        [XmlIgnore]
        public bool PersistedDataValid { get; set; }

        public StatisticGroupSerializer StatisticGroupSerializer { get; set; }

        public List<ParameterValueSerializer> SerializableParameterValues { get; set; }

        public ParameterValueSerializer LicenseTypeParameterSerializer { get; set; }

        public List<ColumnWidth> ColumnWidths { get; set; }

        public ColumnSortDirectionAndIndex SortDirectionAndIndex { get; set; }
    }

    public partial class LicenseStatistics_View : StatisticView, ICursorOwner
    {
        private readonly LicenseStatistics_ViewModel _ViewModel;

        public LicenseStatistics_View()
            : base(MyViewState.LicenseStatistics)
        {
            // Passing this gives the view model the ICursorOwner handle, and the view model exists
            // before InitializeComponent loads the markup.
            _ViewModel = new LicenseStatistics_ViewModel(this);

            SupervisorViewModel = _ViewModel;
            InitializeComponent();

            DataContext = _ViewModel;
        }

        /// <summary>
        /// Explicit implementation that forwards to the control's own Cursor, so the view model can
        /// change the cursor shown over this view.
        /// </summary>
        Cursor ICursorOwner.Cursor
        {
            get { return Cursor; }
            set { Cursor = value; }
        }
    }
}

/*
 * XML-serializable snapshot of the session manager view's column widths and expanded tree rows.
 * PersistedDataValid is left out of the XML, so it is false after deserialization until code sets
 * it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions;

namespace PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView
{
    [XmlRoot]
    public class SessionManager_PersistenceModel
    {
        public List<ColumnWidth> ColumnWidths { get; set; }
        public List<TreeListRow> StatisticTreeListExpandedRows { get; set; }        
        
        [XmlIgnore]
        public bool PersistedDataValid { get; set; }
    }
}

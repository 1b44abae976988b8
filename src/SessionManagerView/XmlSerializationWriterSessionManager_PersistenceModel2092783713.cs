/*
 * Writes a SessionManager_PersistenceModel as XML: a root element holding a ColumnWidths list and
 * a StatisticTreeListExpandedRows list. Write5_Item is the entry point. Write4_Item writes the
 * lists through Write2_ColumnWidth and Write3_TreeListRow, and Write3_TreeListRow calls itself for
 * each row's Children, so the XML nests as deep as the row tree. A null list is left out entirely,
 * while a null entry inside a list becomes a nil element.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView
{
    internal class XmlSerializationWriterSessionManager_PersistenceModel2092783713 : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// Starts the document, then writes either a nil root element for a null model or the full
        /// model with nil allowed and no xsi:type.
        /// </summary>
        public void Write5_Item(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteNullTagLiteral(@"SessionManager_PersistenceModel", @"");
                return;
            }

            TopLevelElement();
            Write4_Item(@"SessionManager_PersistenceModel", @"", ((global::PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView.SessionManager_PersistenceModel)o), true, false);
        }

        private void Write4_Item(string n, string ns, global::PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView.SessionManager_PersistenceModel o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }

            System.Type t;
            // With needType false, an instance of a subclass throws rather than being written
            // under the base element name.
            if (!needType)
            {
                t = o.GetType();
                if (t != typeof(global::PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView.SessionManager_PersistenceModel))
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                WriteXsiType(@"SessionManager_PersistenceModel", @"");
            }

            global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth> a_0 = (global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth>)((global::PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView.SessionManager_PersistenceModel)o).@ColumnWidths;
            int ia_0 = default(int);
            // A null list writes nothing, while an empty list writes an empty ColumnWidths
            // element.
            if ((object)(a_0) != null)
            {
                WriteStartElement(@"ColumnWidths", @"", null, false);
                for (ia_0 = 0; ia_0 < ((global::System.Collections.ICollection)a_0).Count; ia_0++)
                {
                    // Entries are written with nil allowed, so a null ColumnWidth becomes a nil
                    // element and later entries keep their positions.
                    Write2_ColumnWidth(@"ColumnWidth", @"", ((global::PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth)a_0[ia_0]), true, false);
                }

                WriteEndElement();
            }

            global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.Controls.TreeListRow> a_1 = (global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.Controls.TreeListRow>)((global::PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView.SessionManager_PersistenceModel)o).@StatisticTreeListExpandedRows;
            int ia_1 = default(int);
            if ((object)(a_1) != null)
            {
                WriteStartElement(@"StatisticTreeListExpandedRows", @"", null, false);
                for (ia_1 = 0; ia_1 < ((global::System.Collections.ICollection)a_1).Count; ia_1++)
                {
                    Write3_TreeListRow(@"TreeListRow", @"", ((global::PELMEDEX.Statistics.UI.Controls.TreeListRow)a_1[ia_1]), true, false);
                }

                WriteEndElement();
            }

            // Closes the element that WriteStartElement opened for the same object.
            WriteEndElement(o);
        }

        private void Write3_TreeListRow(string n, string ns, global::PELMEDEX.Statistics.UI.Controls.TreeListRow o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }

            System.Type t_0;
            if (!needType)
            {
                t_0 = o.GetType();
                if (t_0 != typeof(global::PELMEDEX.Statistics.UI.Controls.TreeListRow))
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                WriteXsiType(@"TreeListRow", @"");
            }

            WriteElementString(@"Id", @"", ((global::System.String)o.@Id));
            // XmlConvert writes the bool as "true" or "false".
            WriteElementStringRaw(@"Expanded", @"", System.Xml.XmlConvert.ToString((global::System.Boolean)(global::System.Boolean)o.@Expanded));
            global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.Controls.TreeListRow> a = (global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.Controls.TreeListRow>)((global::PELMEDEX.Statistics.UI.Controls.TreeListRow)o).@Children;
            int ia = default(int);
            if ((object)(a) != null)
            {
                WriteStartElement(@"Children", @"", null, false);
                for (ia = 0; ia < ((global::System.Collections.ICollection)a).Count; ia++)
                {
                    // Recurses for each child row; a row two levels below the top yields two
                    // nested Children elements around it.
                    Write3_TreeListRow(@"TreeListRow", @"", ((global::PELMEDEX.Statistics.UI.Controls.TreeListRow)a[ia]), true, false);
                }

                WriteEndElement();
            }

            WriteEndElement(o);
        }

        private void Write2_ColumnWidth(string n, string ns, global::PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }

            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth))
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                WriteXsiType(@"ColumnWidth", @"");
            }

            WriteElementString(@"Id", @"", ((global::System.String)o.@Id));
            // XmlConvert gives an invariant, round-trippable form, so 120.5 is written as "120.5"
            // in any culture.
            WriteElementStringRaw(@"Width", @"", System.Xml.XmlConvert.ToString((global::System.Double)(global::System.Double)o.@Width));
            WriteEndElement(o);
        }

        /// <summary>
        /// No callbacks are registered, because every type is written by the methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}

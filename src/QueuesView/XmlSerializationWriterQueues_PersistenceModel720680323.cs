/*
 * Turns a Queues_PersistenceModel object graph into XML through the XmlSerializationWriter base
 * class. Write6_Queues_PersistenceModel is the public entry point. It opens the document and
 * passes the root to Write5, which writes the model's scalar settings directly and walks its five
 * lists, handing each list item to Write3 or Write4; Write3 in turn calls Write2 for the nested
 * parameter type. Each writer checks for null, rejects an object whose runtime type is not exactly
 * the declared type, then writes a start tag, the child elements in a fixed order and the matching
 * end tag. The open-element state lives in the base writer, so these calls must stay nested in
 * this order to keep tags balanced.
 */
#pragma warning disable 1591

namespace PELMEDEX.Supervisor.SystemStats.Module.QueuesView {
    using System;
    using System.Xml.Serialization;
    using System.Xml;
    using PELMEDEX.Supervisor.SystemStats.Module;
    using System.Collections.Generic;
    
    
    /// <summary>
    ///Class used by the generated serialization code to generate XML output
    ///</summary>
    internal class XmlSerializationWriterQueues_PersistenceModel720680323 : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Entry point for the whole document: a null root still produces a document, holding a
        /// single nil-marked Queues_PersistenceModel element, rather than empty output.
        /// </summary>
        public void Write6_Queues_PersistenceModel(System.Object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteNullTagLiteral(@"Queues_PersistenceModel", @"");
                return;
            }
            // Marks the next element as the document root before Write5 opens it; the root is
            // written as nullable and without an xsi:type attribute.
            this.TopLevelElement();
            this.Write5_Queues_PersistenceModel(@"Queues_PersistenceModel", @"", ((global::PELMEDEX.Supervisor.SystemStats.Module.QueuesView.Queues_PersistenceModel)(o)), true, false);
        }
        
        /// <summary>
        /// Writes one Queues_PersistenceModel under element name n in namespace ns. isNullable
        /// decides whether a null object leaves a nil-marked element or nothing at all; needType
        /// adds an xsi:type attribute and also skips the exact-type check.
        /// </summary>
        private void Write5_Queues_PersistenceModel(System.String n, System.String ns, global::PELMEDEX.Supervisor.SystemStats.Module.QueuesView.Queues_PersistenceModel o, bool isNullable, bool needType)
        {
            if ((o == null)) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            if ((needType ==  false)) {
                System.Type t = o.GetType();
                // Only the exact declared type passes; an instance of a derived class falls to the
                // else branch and throws, because this writer knows only this type's members.
                if ((t == typeof(global::PELMEDEX.Supervisor.SystemStats.Module.QueuesView.Queues_PersistenceModel)))
                {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType ==  true)) this.WriteXsiType(@"Queues_PersistenceModel", "");
            // A null list writes no SerializableParameterValues element at all, while an empty
            // list writes an empty wrapper element, so the two cases stay distinguishable in the
            // output.
            System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.DataModel.Serialization.ParameterValueSerializer> a16_SerializableParameterValues = ((global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.DataModel.Serialization.ParameterValueSerializer>)o.@SerializableParameterValues);
            if (((global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.DataModel.Serialization.ParameterValueSerializer>)a16_SerializableParameterValues) != null) {
                this.WriteStartElement(@"SerializableParameterValues", @"", null, false);
                {
                    global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.DataModel.Serialization.ParameterValueSerializer> a = a16_SerializableParameterValues;
                    // Count is read once before the loop; each item becomes a
                    // ParameterValueSerializer child, and a null item becomes a nil-marked element
                    // because isNullable is passed as true.
                    int ca = ((global::System.Collections.ICollection)a).Count;
                    for (int ia = 0; ia < ca; ia++) {
                        global::PELMEDEX.Statistics.UI.DataModel.Serialization.ParameterValueSerializer ai = ((global::PELMEDEX.Statistics.UI.DataModel.Serialization.ParameterValueSerializer)a[ia]);
                        this.Write3_ParameterValueSerializer(@"ParameterValueSerializer", @"", ((global::PELMEDEX.Statistics.UI.DataModel.Serialization.ParameterValueSerializer)ai), true, false);
                    }
                }
                this.WriteEndElement();
            }
            // WriteElementString writes nothing when the string is null, so an unset selected
            // queue name simply has no element.
            this.WriteElementString(@"SelectedLineQueueName", @"", ((global::System.String)o.@SelectedLineQueueName));
            this.WriteElementString(@"SelectedStationQueueName", @"", ((global::System.String)o.@SelectedStationQueueName));
            this.WriteElementString(@"SelectedWorkgroupQueueName", @"", ((global::System.String)o.@SelectedWorkgroupQueueName));
            this.WriteElementString(@"SelectedUserQueueName", @"", ((global::System.String)o.@SelectedUserQueueName));
            // XmlConvert formats the double independently of the current culture, for example
            // 250.5 becomes "250.5" and positive infinity becomes "INF"; the text needs no
            // escaping, so the raw writer is used.
            this.WriteElementStringRaw(@"QueueListWidth", @"", System.Xml.XmlConvert.ToString((global::System.Double)((global::System.Double)o.@QueueListWidth)));
            // The four column lists follow the same pattern as the parameter list: nothing for a
            // null list, otherwise a wrapper holding one PersistedQueueColumn element per item,
            // written in line, station, workgroup, user order.
            System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn> a25_LineQueueColumns = ((global::System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>)o.@LineQueueColumns);
            if (((global::System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>)a25_LineQueueColumns) != null) {
                this.WriteStartElement(@"LineQueueColumns", @"", null, false);
                {
                    global::System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn> a_0 = a25_LineQueueColumns;
                    int ca_0 = ((global::System.Collections.ICollection)a_0).Count;
                    for (int ia_0 = 0; ia_0 < ca_0; ia_0++) {
                        global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn ai_0 = ((global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn)a_0[ia_0]);
                        this.Write4_PersistedQueueColumn(@"PersistedQueueColumn", @"", ((global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn)ai_0), true, false);
                    }
                }
                this.WriteEndElement();
            }
            System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn> a28_StationQueueColumns = ((global::System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>)o.@StationQueueColumns);
            if (((global::System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>)a28_StationQueueColumns) != null) {
                this.WriteStartElement(@"StationQueueColumns", @"", null, false);
                {
                    global::System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn> a_1 = a28_StationQueueColumns;
                    int ca_1 = ((global::System.Collections.ICollection)a_1).Count;
                    for (int ia_1 = 0; ia_1 < ca_1; ia_1++) {
                        global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn ai_1 = ((global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn)a_1[ia_1]);
                        this.Write4_PersistedQueueColumn(@"PersistedQueueColumn", @"", ((global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn)ai_1), true, false);
                    }
                }
                this.WriteEndElement();
            }
            System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn> a31_WorkgroupQueueColumns = ((global::System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>)o.@WorkgroupQueueColumns);
            if (((global::System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>)a31_WorkgroupQueueColumns) != null) {
                this.WriteStartElement(@"WorkgroupQueueColumns", @"", null, false);
                {
                    global::System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn> a_2 = a31_WorkgroupQueueColumns;
                    int ca_2 = ((global::System.Collections.ICollection)a_2).Count;
                    for (int ia_2 = 0; ia_2 < ca_2; ia_2++) {
                        global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn ai_2 = ((global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn)a_2[ia_2]);
                        this.Write4_PersistedQueueColumn(@"PersistedQueueColumn", @"", ((global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn)ai_2), true, false);
                    }
                }
                this.WriteEndElement();
            }
            System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn> a34_UserQueueColumns = ((global::System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>)o.@UserQueueColumns);
            if (((global::System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>)a34_UserQueueColumns) != null) {
                this.WriteStartElement(@"UserQueueColumns", @"", null, false);
                {
                    global::System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn> a_3 = a34_UserQueueColumns;
                    int ca_3 = ((global::System.Collections.ICollection)a_3).Count;
                    for (int ia_3 = 0; ia_3 < ca_3; ia_3++) {
                        global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn ai_3 = ((global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn)a_3[ia_3]);
                        this.Write4_PersistedQueueColumn(@"PersistedQueueColumn", @"", ((global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn)ai_3), true, false);
                    }
                }
                this.WriteEndElement();
            }
            // XmlConvert writes the flag as lowercase "true" or "false".
            this.WriteElementStringRaw(@"SortByActivity", @"", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@SortByActivity)));
            // Closes the element opened earlier in this method; every early return above happens
            // before the start tag, so tags stay balanced.
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one column entry as ColumnId followed by Width; each column list calls it with
        /// isNullable true, so a null entry shows up as a nil-marked element.
        /// </summary>
        private void Write4_PersistedQueueColumn(System.String n, System.String ns, global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn o, bool isNullable, bool needType)
        {
            // Casting to object compares the reference itself, so no equality operator the type
            // might define takes part in the null check.
            if (((object)o) == null) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            if ((needType ==  false)) {
                System.Type t = o.GetType();
                if ((t == typeof(global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn)))
                {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType ==  true)) this.WriteXsiType(@"PersistedQueueColumn", "");
            this.WriteElementString(@"ColumnId", @"", ((global::System.String)o.@ColumnId));
            // Width uses the same culture-independent number formatting as QueueListWidth.
            this.WriteElementStringRaw(@"Width", @"", System.Xml.XmlConvert.ToString((global::System.Double)((global::System.Double)o.@Width)));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one parameter entry as its Value string followed by a nested ParameterType
        /// element, with the same null and exact-type rules as the other writers.
        /// </summary>
        private void Write3_ParameterValueSerializer(System.String n, System.String ns, global::PELMEDEX.Statistics.UI.DataModel.Serialization.ParameterValueSerializer o, bool isNullable, bool needType)
        {
            if (((object)o) == null) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            if ((needType ==  false)) {
                System.Type t = o.GetType();
                if ((t == typeof(global::PELMEDEX.Statistics.UI.DataModel.Serialization.ParameterValueSerializer)))
                {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType ==  true)) this.WriteXsiType(@"ParameterValueSerializer", "");
            this.WriteElementString(@"Value", @"", ((global::System.String)o.@Value));
            // isNullable is false here, so a null ParameterType writes no element instead of a nil
            // marker.
            this.Write2_StatisticParameterType(@"ParameterType", @"", ((global::PELMEDEX.Statistics.UI.DataModel.Parameters.StatisticParameterType)o.@ParameterType), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a StatisticParameterType as a wrapper element holding only its IdString; a null
        /// IdString therefore yields an empty wrapper.
        /// </summary>
        private void Write2_StatisticParameterType(System.String n, System.String ns, global::PELMEDEX.Statistics.UI.DataModel.Parameters.StatisticParameterType o, bool isNullable, bool needType)
        {
            if (((object)o) == null) {
                if (isNullable) this.WriteNullTagLiteral(n, ns);
                return;
            }
            if ((needType ==  false)) {
                System.Type t = o.GetType();
                if ((t == typeof(global::PELMEDEX.Statistics.UI.DataModel.Parameters.StatisticParameterType)))
                {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType ==  true)) this.WriteXsiType(@"StatisticParameterType", "");
            this.WriteElementString(@"IdString", @"", ((global::System.String)o.@IdString));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Required override of the base class; it registers no callbacks, so every type is written
        /// by the methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

#pragma warning restore 1591

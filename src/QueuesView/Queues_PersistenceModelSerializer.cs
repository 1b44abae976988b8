/*
 * Turns XML into a Queues_PersistenceModel object graph, and plugs that reader and a matching
 * writer into the XmlSerializer framework. Read6 checks the root element and passes it to Read5.
 * Read5 fills the scalar properties, reads the four column lists through Read4 and reads the
 * parameter list through Read3. Read3 uses Read2 for each parameter's type. Every name check
 * compares string references against the id fields that InitIDs atomizes in the reader's name
 * table, so InitIDs must run before any Read method. Queues_PersistenceModelSerializer and the
 * contract class offer this reader only for the model type.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module.QueuesView
{
    /// <summary>
    /// Each read method walks the element under the reader cursor and hands anything it does not
    /// expect to UnknownNode. It then leaves the cursor after that element's end tag, so the
    /// caller's loop can go on with the next sibling.
    /// </summary>
    internal class XmlSerializationReaderQueues_PersistenceModel720680323 : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Atomized empty string, used as the namespace in every name check, so only unqualified
        /// elements and xsi:types match.
        /// </summary>
        private string id2_Item;
        private string id17_Width;
        private string id6_SelectedStationQueueName;
        private string id12_StationQueueColumns;
        private string id19_ParameterType;
        private string id14_UserQueueColumns;
        private string id3_SerializableParameterValues;
        private string id18_Value;
        private string id15_SortByActivity;
        private string id10_LineQueueColumns;
        private string id13_WorkgroupQueueColumns;
        private string id16_ColumnId;
        private string id7_SelectedWorkgroupQueueName;
        private string id21_IdString;
        private string id8_SelectedUserQueueName;
        private string id4_ParameterValueSerializer;
        private string id5_SelectedLineQueueName;
        private string id1_Queues_PersistenceModel;
        private string id9_QueueListWidth;
        private string id11_PersistedQueueColumn;
        private string id20_StatisticParameterType;

        /// <summary>
        /// Entry point for deserialization; MoveToContent skips whitespace, comments and
        /// declarations to reach the first content node.
        /// </summary>
        public object Read6_Queues_PersistenceModel()
        {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                // Reference equality works because LocalName and the id fields come from the same
                // name table. A string that was not atomized there would fail this test even when
                // its text is equal.
                if (((object)Reader.LocalName == (object)id1_Queues_PersistenceModel) && ((object)Reader.NamespaceURI == (object)id2_Item))
                {
                    o = Read5_Queues_PersistenceModel(true, true);
                }
                else
                {
                    // A root element with any other name or namespace stops deserialization with
                    // an exception.
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                // A non-element content node is reported, and null is returned to the caller.
                UnknownNode(null, ":Queues_PersistenceModel");
            }

            return (object)o;
        }

        private global::PELMEDEX.Supervisor.SystemStats.Module.QueuesView.Queues_PersistenceModel Read5_Queues_PersistenceModel(bool isNullable, bool checkType)
        {
            // xsi:type is read only when the caller asks for type checking. A missing xsi:type is
            // accepted, and a different one throws.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                // ReadNull consumes an element marked xsi:nil="true" and returns true, so the
                // method returns null without reading any children.
                isNull = ReadNull();
            }

            if (checkType)
            {
                if (!(xsiType == null || ((object)xsiType.Name == (object)id1_Queues_PersistenceModel && (object)xsiType.Namespace == (object)id2_Item)))
                {
                    throw CreateUnknownTypeException(xsiType);
                }
            }

            if (isNull) return null;
            global::PELMEDEX.Supervisor.SystemStats.Module.QueuesView.Queues_PersistenceModel o;
            o = new global::PELMEDEX.Supervisor.SystemStats.Module.QueuesView.Queues_PersistenceModel();
            // The four column lists and the parameter list are created before any child is read. A
            // model read here therefore holds empty lists rather than null when those elements are
            // absent, nil or empty.
            if ((object)(o.SerializableParameterValues) == null) o.SerializableParameterValues = new System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.ParameterValueSerializer>();
            if ((object)(o.LineQueueColumns) == null) o.LineQueueColumns = new System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>();
            if ((object)(o.StationQueueColumns) == null) o.StationQueueColumns = new System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>();
            if ((object)(o.WorkgroupQueueColumns) == null) o.WorkgroupQueueColumns = new System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>();
            if ((object)(o.UserQueueColumns) == null) o.UserQueueColumns = new System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>();
            // Flags for the single-valued children, indexed by their position in the
            // expected-element list. Once a flag is set, a repeated element of that name falls
            // through to UnknownNode instead of overwriting the first value. The list elements are
            // not flagged, so a second LineQueueColumns element appends more items to the same
            // list.
            bool[] paramsRead = new bool[11];
            // Any attribute other than a namespace declaration is unknown to this type and is
            // reported.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }

            // Moves the cursor back from the last attribute to the element, so that IsEmptyElement
            // and ReadStartElement apply to the element itself.
            Reader.MoveToElement();
            // <Queues_PersistenceModel/> has no end tag to consume, so Skip moves past it and the
            // model keeps its defaults and empty lists.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations12 = 0;
            // Snapshot for CheckReaderCount, which throws if an iteration ends without the reader
            // having moved. This keeps malformed input from spinning the loop forever.
            int readerCount12 = ReaderCount;
            // Loops over the children until the model's end tag. NodeType None means the input
            // ended early, and ReadEndElement below then fails.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (((object)Reader.LocalName == (object)id3_SerializableParameterValues) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // A nil list element leaves the list that was created earlier empty and
                        // unchanged.
                        if (!ReadNull())
                        {
                            if ((object)(o.SerializableParameterValues) == null) o.SerializableParameterValues = new System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.ParameterValueSerializer>();
                            System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.ParameterValueSerializer> a_13 = o.SerializableParameterValues;
                            if (Reader.IsEmptyElement)
                            {
                                Reader.Skip();
                            }
                            else
                            {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                int whileIterations14 = 0;
                                int readerCount14 = ReaderCount;
                                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
                                {
                                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                                    {
                                        if (((object)Reader.LocalName == (object)id4_ParameterValueSerializer) && ((object)Reader.NamespaceURI == (object)id2_Item))
                                        {
                                            // a_13 was just assigned a list, so each child goes
                                            // through Read3 with nil allowed; a nil
                                            // ParameterValueSerializer child adds a null entry to
                                            // the list.
                                            if ((object)(a_13) == null) Reader.Skip();
                                            else a_13.Add(Read3_ParameterValueSerializer(true, true));
                                        }
                                        else
                                        {
                                            // Any other element inside the list is reported and
                                            // skipped, and reading of the list continues.
                                            UnknownNode(null, ":ParameterValueSerializer");
                                        }
                                    }
                                    else
                                    {
                                        UnknownNode(null, ":ParameterValueSerializer");
                                    }

                                    Reader.MoveToContent();
                                    // Same stall guard as the outer loop, with its own counters
                                    // for this inner loop.
                                    CheckReaderCount(ref whileIterations14, ref readerCount14);
                                }

                                // Consumes the list's end tag so the outer loop resumes at the
                                // next sibling.
                                ReadEndElement();
                            }
                        }
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id5_SelectedLineQueueName) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // ReadElementString returns the element's text and moves past its end tag;
                        // an empty element gives an empty string.
                        o.SelectedLineQueueName = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id6_SelectedStationQueueName) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.SelectedStationQueueName = Reader.ReadElementString();
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id7_SelectedWorkgroupQueueName) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.SelectedWorkgroupQueueName = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id8_SelectedUserQueueName) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.SelectedUserQueueName = Reader.ReadElementString();
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && ((object)Reader.LocalName == (object)id9_QueueListWidth) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // XmlConvert parses with invariant XML rules, so "250.5" gives 250.5 in
                        // any culture. Text that is not a valid double throws FormatException and
                        // aborts the whole read.
                        o.QueueListWidth = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if (((object)Reader.LocalName == (object)id10_LineQueueColumns) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        if (!ReadNull())
                        {
                            // Same pattern as the parameter list: each PersistedQueueColumn child
                            // is read through Read4 and appended, and other children are reported.
                            if ((object)(o.LineQueueColumns) == null) o.LineQueueColumns = new System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>();
                            System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn> a_15 = o.LineQueueColumns;
                            if (Reader.IsEmptyElement)
                            {
                                Reader.Skip();
                            }
                            else
                            {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                int whileIterations16 = 0;
                                int readerCount16 = ReaderCount;
                                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
                                {
                                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                                    {
                                        if (((object)Reader.LocalName == (object)id11_PersistedQueueColumn) && ((object)Reader.NamespaceURI == (object)id2_Item))
                                        {
                                            // A nil PersistedQueueColumn child adds a null entry,
                                            // because Read4 is called with nil allowed.
                                            if ((object)(a_15) == null) Reader.Skip();
                                            else a_15.Add(Read4_PersistedQueueColumn(true, true));
                                        }
                                        else
                                        {
                                            UnknownNode(null, ":PersistedQueueColumn");
                                        }
                                    }
                                    else
                                    {
                                        UnknownNode(null, ":PersistedQueueColumn");
                                    }

                                    Reader.MoveToContent();
                                    CheckReaderCount(ref whileIterations16, ref readerCount16);
                                }

                                ReadEndElement();
                            }
                        }
                    }
                    else if (((object)Reader.LocalName == (object)id12_StationQueueColumns) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // Station columns are read exactly like line columns, but into their own
                        // list.
                        if (!ReadNull())
                        {
                            if ((object)(o.StationQueueColumns) == null) o.StationQueueColumns = new System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>();
                            System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn> a_17 = o.StationQueueColumns;
                            if (Reader.IsEmptyElement)
                            {
                                Reader.Skip();
                            }
                            else
                            {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                int whileIterations18 = 0;
                                int readerCount18 = ReaderCount;
                                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
                                {
                                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                                    {
                                        if (((object)Reader.LocalName == (object)id11_PersistedQueueColumn) && ((object)Reader.NamespaceURI == (object)id2_Item))
                                        {
                                            if ((object)(a_17) == null) Reader.Skip();
                                            else a_17.Add(Read4_PersistedQueueColumn(true, true));
                                        }
                                        else
                                        {
                                            UnknownNode(null, ":PersistedQueueColumn");
                                        }
                                    }
                                    else
                                    {
                                        UnknownNode(null, ":PersistedQueueColumn");
                                    }

                                    Reader.MoveToContent();
                                    CheckReaderCount(ref whileIterations18, ref readerCount18);
                                }

                                ReadEndElement();
                            }
                        }
                    }
                    else if (((object)Reader.LocalName == (object)id13_WorkgroupQueueColumns) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // Workgroup columns follow the same list pattern into
                        // WorkgroupQueueColumns.
                        if (!ReadNull())
                        {
                            if ((object)(o.WorkgroupQueueColumns) == null) o.WorkgroupQueueColumns = new System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>();
                            System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn> a_19 = o.WorkgroupQueueColumns;
                            if (Reader.IsEmptyElement)
                            {
                                Reader.Skip();
                            }
                            else
                            {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                int whileIterations20 = 0;
                                int readerCount20 = ReaderCount;
                                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
                                {
                                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                                    {
                                        if (((object)Reader.LocalName == (object)id11_PersistedQueueColumn) && ((object)Reader.NamespaceURI == (object)id2_Item))
                                        {
                                            if ((object)(a_19) == null) Reader.Skip();
                                            else a_19.Add(Read4_PersistedQueueColumn(true, true));
                                        }
                                        else
                                        {
                                            UnknownNode(null, ":PersistedQueueColumn");
                                        }
                                    }
                                    else
                                    {
                                        UnknownNode(null, ":PersistedQueueColumn");
                                    }

                                    Reader.MoveToContent();
                                    CheckReaderCount(ref whileIterations20, ref readerCount20);
                                }

                                ReadEndElement();
                            }
                        }
                    }
                    else if (((object)Reader.LocalName == (object)id14_UserQueueColumns) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // User columns follow the same list pattern into UserQueueColumns.
                        if (!ReadNull())
                        {
                            if ((object)(o.UserQueueColumns) == null) o.UserQueueColumns = new System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn>();
                            System.Collections.Generic.List<global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn> a_21 = o.UserQueueColumns;
                            if (Reader.IsEmptyElement)
                            {
                                Reader.Skip();
                            }
                            else
                            {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                int whileIterations22 = 0;
                                int readerCount22 = ReaderCount;
                                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
                                {
                                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                                    {
                                        if (((object)Reader.LocalName == (object)id11_PersistedQueueColumn) && ((object)Reader.NamespaceURI == (object)id2_Item))
                                        {
                                            if ((object)(a_21) == null) Reader.Skip();
                                            else a_21.Add(Read4_PersistedQueueColumn(true, true));
                                        }
                                        else
                                        {
                                            UnknownNode(null, ":PersistedQueueColumn");
                                        }
                                    }
                                    else
                                    {
                                        UnknownNode(null, ":PersistedQueueColumn");
                                    }

                                    Reader.MoveToContent();
                                    CheckReaderCount(ref whileIterations22, ref readerCount22);
                                }

                                ReadEndElement();
                            }
                        }
                    }
                    else if (!paramsRead[10] && ((object)Reader.LocalName == (object)id15_SortByActivity) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0, so "1" sets
                        // SortByActivity to true; any other text throws FormatException.
                        o.SortByActivity = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[10] = true;
                    }
                    else
                    {
                        // Known names whose flag is already set also land here, so a second
                        // SelectedLineQueueName is reported rather than read.
                        UnknownNode((object)o, ":SerializableParameterValues, :SelectedLineQueueName, :SelectedStationQueueName, :SelectedWorkgroupQueueName, :SelectedUserQueueName, :QueueListWidth, :LineQueueColumns, :StationQueueColumns, :WorkgroupQueueColumns, :UserQueueColumns, :SortByActivity");
                    }
                }
                else
                {
                    // Text or CDATA placed directly inside the model element is reported the same
                    // way.
                    UnknownNode((object)o, ":SerializableParameterValues, :SelectedLineQueueName, :SelectedStationQueueName, :SelectedWorkgroupQueueName, :SelectedUserQueueName, :QueueListWidth, :LineQueueColumns, :StationQueueColumns, :WorkgroupQueueColumns, :UserQueueColumns, :SortByActivity");
                }

                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations12, ref readerCount12);
            }

            // Consumes the model's end tag, which leaves the cursor after the element for Read6.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one column entry: ColumnId as text and Width as a double. A child that is missing
        /// leaves the value the constructor set.
        /// </summary>
        private global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn Read4_PersistedQueueColumn(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = ReadNull();
            }

            if (checkType)
            {
                if (!(xsiType == null || ((object)xsiType.Name == (object)id11_PersistedQueueColumn && (object)xsiType.Namespace == (object)id2_Item)))
                {
                    throw CreateUnknownTypeException(xsiType);
                }
            }

            if (isNull) return null;
            global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn o;
            o = new global::PELMEDEX.Queues.UI.QueueControlColumns.PersistedQueueColumn();
            // Index 0 guards ColumnId and index 1 guards Width against repeats.
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }

            Reader.MoveToElement();
            // <PersistedQueueColumn/> yields a column that keeps the constructor's ColumnId and
            // Width.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations23 = 0;
            int readerCount23 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id16_ColumnId) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.ColumnId = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id17_Width) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // Width "80" becomes 80.0; non-numeric text throws and aborts the whole
                        // deserialization.
                        o.Width = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, ":ColumnId, :Width");
                    }
                }
                else
                {
                    UnknownNode((object)o, ":ColumnId, :Width");
                }

                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations23, ref readerCount23);
            }

            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one parameter value: Value as text, and ParameterType as a nested element handled
        /// by Read2.
        /// </summary>
        private PELMEDEX.Statistics.UI.DataModel.Serialization.ParameterValueSerializer Read3_ParameterValueSerializer(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = ReadNull();
            }

            if (checkType)
            {
                if (!(xsiType == null || ((object)xsiType.Name == (object)id4_ParameterValueSerializer && (object)xsiType.Namespace == (object)id2_Item)))
                {
                    throw CreateUnknownTypeException(xsiType);
                }
            }

            // A nil ParameterValueSerializer element stops here, so the caller's list receives
            // null.
            if (isNull) return null;
            PELMEDEX.Statistics.UI.DataModel.Serialization.ParameterValueSerializer o;
            o = new PELMEDEX.Statistics.UI.DataModel.Serialization.ParameterValueSerializer();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }

            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations24 = 0;
            int readerCount24 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id18_Value) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.Value = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id19_ParameterType) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // isNullable is false, so xsi:nil on ParameterType is not treated as null
                        // here, while xsi:type is still checked.
                        o.ParameterType = Read2_StatisticParameterType(false, true);
                        paramsRead[1] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, ":Value, :ParameterType");
                    }
                }
                else
                {
                    UnknownNode((object)o, ":Value, :ParameterType");
                }

                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations24, ref readerCount24);
            }

            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a StatisticParameterType and sets IdString from its single expected child.
        /// </summary>
        private global::PELMEDEX.Statistics.UI.DataModel.Parameters.StatisticParameterType Read2_StatisticParameterType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = ReadNull();
            }

            if (checkType)
            {
                if (!(xsiType == null || ((object)xsiType.Name == (object)id20_StatisticParameterType && (object)xsiType.Namespace == (object)id2_Item)))
                {
                    throw CreateUnknownTypeException(xsiType);
                }
            }

            // Reached only when the caller allowed nil and the element carried xsi:nil; the
            // ParameterType path never takes this return.
            if (isNull) return null;
            global::PELMEDEX.Statistics.UI.DataModel.Parameters.StatisticParameterType o;
            try
            {
                // Activator with NonPublic binding reaches a parameterless constructor even when
                // it is not public, and the empty argument array selects that constructor.
                o = (global::PELMEDEX.Statistics.UI.DataModel.Parameters.StatisticParameterType)System.Activator.CreateInstance(typeof(global::PELMEDEX.Statistics.UI.DataModel.Parameters.StatisticParameterType), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.CreateInstance, null, new object[] { }, null);
            }
            catch (System.MissingMethodException)
            {
                // A type without a parameterless constructor is reported with the serializer's
                // inaccessible-constructor error instead of MissingMethodException.
                throw CreateInaccessibleConstructorException("global::PELMEDEX.Statistics.UI.DataModel.Parameters.StatisticParameterType");
            }
            catch (System.Security.SecurityException)
            {
                // A constructor refused by a security check is reported with the serializer's own
                // exception.
                throw CreateCtorHasSecurityException("global::PELMEDEX.Statistics.UI.DataModel.Parameters.StatisticParameterType");
            }

            // One flag, so only the first IdString child is read and later ones are reported.
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }

            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations25 = 0;
            int readerCount25 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id21_IdString) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.IdString = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, ":IdString");
                    }
                }
                else
                {
                    UnknownNode((object)o, ":IdString");
                }

                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations25, ref readerCount25);
            }

            ReadEndElement();
            return o;
        }

        /// <summary>
        /// No callbacks are registered, because every type here is read by the methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// The base class calls this before reading begins. It adds each element name to the
        /// reader's name table, and the instances it returns are what the reference comparisons
        /// above depend on. Supporting a new element needs a new field here, set in this method.
        /// </summary>
        protected override void InitIDs()
        {
            id2_Item = Reader.NameTable.Add("");
            id17_Width = Reader.NameTable.Add("Width");
            id6_SelectedStationQueueName = Reader.NameTable.Add("SelectedStationQueueName");
            id12_StationQueueColumns = Reader.NameTable.Add("StationQueueColumns");
            id19_ParameterType = Reader.NameTable.Add("ParameterType");
            id14_UserQueueColumns = Reader.NameTable.Add("UserQueueColumns");
            id3_SerializableParameterValues = Reader.NameTable.Add("SerializableParameterValues");
            id18_Value = Reader.NameTable.Add("Value");
            id15_SortByActivity = Reader.NameTable.Add("SortByActivity");
            id10_LineQueueColumns = Reader.NameTable.Add("LineQueueColumns");
            id13_WorkgroupQueueColumns = Reader.NameTable.Add("WorkgroupQueueColumns");
            id16_ColumnId = Reader.NameTable.Add("ColumnId");
            id7_SelectedWorkgroupQueueName = Reader.NameTable.Add("SelectedWorkgroupQueueName");
            id21_IdString = Reader.NameTable.Add("IdString");
            id8_SelectedUserQueueName = Reader.NameTable.Add("SelectedUserQueueName");
            id4_ParameterValueSerializer = Reader.NameTable.Add("ParameterValueSerializer");
            id5_SelectedLineQueueName = Reader.NameTable.Add("SelectedLineQueueName");
            id1_Queues_PersistenceModel = Reader.NameTable.Add("Queues_PersistenceModel");
            id9_QueueListWidth = Reader.NameTable.Add("QueueListWidth");
            id11_PersistedQueueColumn = Reader.NameTable.Add("PersistedQueueColumn");
            id20_StatisticParameterType = Reader.NameTable.Add("StatisticParameterType");
        }
    }

    /// <summary>
    /// Pairs this reader with the model's writer, so a derived serializer gets both from the
    /// framework.
    /// </summary>
    internal abstract class XmlSerializer1720680323 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderQueues_PersistenceModel720680323();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterQueues_PersistenceModel720680323();
        }
    }

    internal sealed class Queues_PersistenceModelSerializer : XmlSerializer1720680323
    {
        /// <summary>
        /// IsStartElement skips to content and tests for the root name in the empty namespace, the
        /// same test Read6 applies.
        /// </summary>
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("Queues_PersistenceModel", "");
        }

        /// <summary>
        /// The writer passed in is the one CreateWriter made, so the cast holds.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterQueues_PersistenceModel720680323)writer).Write6_Queues_PersistenceModel(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            // Returns null when the root is not an element, as Read6 does.
            return ((XmlSerializationReaderQueues_PersistenceModel720680323)reader).Read6_Queues_PersistenceModel();
        }
    }

    /// <summary>
    /// Maps the model type to its reader, writer and typed serializer for the XmlSerializer
    /// infrastructure.
    /// </summary>
    internal class XmlSerializerContract720680323 : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        private System.Collections.Hashtable readMethods;

        private System.Collections.Hashtable writeMethods;

        private System.Collections.Hashtable typedSerializers;

        public override global::System.Xml.Serialization.XmlSerializationReader Reader
        {
            get
            {
                // Each access creates a new reader, so no reader state is shared between
                // deserializations.
                return new XmlSerializationReaderQueues_PersistenceModel720680323();
            }
        }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterQueues_PersistenceModel720680323();
            }
        }

        public override global::System.Collections.Hashtable ReadMethods
        {
            get
            {
                // Built on first access and then cached. The key names the model type and is the
                // same in all three tables; here it maps to the read method's name.
                if (readMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["PELMEDEX.Supervisor.SystemStats.Module.QueuesView.Queues_PersistenceModel:::True:"] = "Read6_Queues_PersistenceModel";
                    if (readMethods == null) readMethods = _tmp;
                }

                return readMethods;
            }
        }

        public override global::System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Maps the same type key to the writer's method name.
                    _tmp["PELMEDEX.Supervisor.SystemStats.Module.QueuesView.Queues_PersistenceModel:::True:"] = "Write6_Queues_PersistenceModel";
                    if (writeMethods == null) writeMethods = _tmp;
                }

                return writeMethods;
            }
        }

        public override global::System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // This table holds one serializer instance that is reused, while GetSerializer
                    // creates a new one on each call.
                    _tmp.Add("PELMEDEX.Supervisor.SystemStats.Module.QueuesView.Queues_PersistenceModel:::True:", new Queues_PersistenceModelSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }

                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type)
        {
            // Only the exact model type matches, so a subclass returns false.
            if (type == typeof(PELMEDEX.Supervisor.SystemStats.Module.QueuesView.Queues_PersistenceModel)) return true;
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Any other type gets null, which callers must handle.
            if (type == typeof(Queues_PersistenceModel)) return new Queues_PersistenceModelSerializer();
            return null;
        }
    }
}

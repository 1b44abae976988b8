/*
 * Reads and writes a SystemStatisticsGraph_PersistenceModel as XML, built on the
 * System.Xml.Serialization base classes. SystemStatisticsGraph_PersistenceModelSerializer is the
 * entry point. Its Deserialize hands the reader to Read10_Item, which checks the root element and
 * then descends through Read9_Item, Read4_StatisticGroupSerializer, Read3_Item and
 * Read2_AttachedSerializationValue, one method per nested type, while small switch methods turn
 * enum text into values. The contract class maps the model's type key to the names of the read and
 * write entry methods and to a serializer instance, and it answers CanSerialize and GetSerializer
 * for that one type. Every element-name match depends on the strings that InitIDs adds to the
 * reader's name table before reading begins.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///Serializer registration logic
    ///</summary>
    internal class XmlSerializerContract823138640 : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// Lazily built lookup tables, each keyed by the model's full type name followed by "::".
        /// Each field stays null until its property is first read, and after that it only ever
        /// holds a table that is already filled.
        /// </summary>
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Returns a fresh reader on every access, so the per-document state a reader holds (its
        /// name-table atoms and position) is never shared between two deserializations.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSystemStatisticsGraph_PersistenceModel823138640();
            }
        }
        
        /// <summary>
        /// Returns a fresh writer on every access, for the same reason as Reader above.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSystemStatisticsGraph_PersistenceModel823138640();
            }
        }
        
        /// <summary>
        /// Maps the model's type key to the name of the reader method that reads the root element,
        /// Read10_Item.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local first and assigned to the field only while the
                // field is still null. A caller that races this getter therefore sees either null
                // or a complete table, and never a half-built one.
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView.SystemStatisticsGraph_PersistenceMo" +
                        "del::"] = "Read10_Item";
                    // This second null check keeps the first table that was assigned, so callers
                    // that read the property at different times get the same Hashtable instance.
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        
        /// <summary>
        /// Same lazy pattern as ReadMethods, naming Write10_Item as the write entry point for the
        /// same type key.
        /// </summary>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView.SystemStatisticsGraph_PersistenceMo" +
                        "del::"] = "Write10_Item";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        
        /// <summary>
        /// Maps the type key to a serializer instance, built once and then reused for every lookup
        /// through this table.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add would throw on a duplicate key, but the table was created on the line
                    // above and holds only this one entry.
                    _tmp.Add("PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView.SystemStatisticsGraph_PersistenceMo" +
                        "del::", new SystemStatisticsGraph_PersistenceModelSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Type equality is exact, so a subclass of SystemStatisticsGraph_PersistenceModel returns
        /// false here even though it would fit the model's shape.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(SystemStatisticsGraph_PersistenceModel))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for the single supported type and null for any other type,
        /// including subclasses, which matches CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(SystemStatisticsGraph_PersistenceModel))) {
                return new SystemStatisticsGraph_PersistenceModelSerializer();
            }
            return null;
        }
    }
    
    /// <summary>
    /// Shared base for the concrete serializer: it pairs the base XmlSerializer's Serialize and
    /// Deserialize flow with the reader and writer for this model. Each call creates new instances,
    /// so no state carries over between calls.
    /// </summary>
    internal abstract class XmlSerializer1823138640 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// Called by the base XmlSerializer once per Deserialize, so every document is parsed with
        /// its own reader and its own name-table atoms.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSystemStatisticsGraph_PersistenceModel823138640();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSystemStatisticsGraph_PersistenceModel823138640();
        }
    }
    
    /// <summary>
    /// Streams XML into a new model graph by walking the child elements and dispatching on their
    /// names. Each idN field below holds a name-table atom set by InitIDs, and the read methods
    /// compare Reader.LocalName and Reader.NamespaceURI against these atoms by reference instead of
    /// by value. That works only because XmlReader hands back strings from the same name table, so
    /// equal names are the same string object.
    /// </summary>
    internal class XmlSerializationReaderSystemStatisticsGraph_PersistenceModel823138640 : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each of these fields is null until InitIDs runs. If any read method ran before it, every
        /// name comparison would fail and each element would be treated as unknown.
        /// </summary>
        private string id15_TitleColor;
        
        private string id19_TitleFont;
        
        private string id10_ShowLegend;
        
        private string id35_Value;
        
        private string id11_ShowValues;
        
        private string id14_GridColor;
        
        private string id7_ChartType;
        
        private string id4_StatisticGroupSerializer;
        
        private string id26_string;
        
        private string id1_Item;
        
        private string id5_StatisticColors;
        
        private string id31_AdditionalInfoContainers;
        
        private string id9_LegendPosition;
        
        private string id18_CustomTitle;
        
        private string id33_Key;
        
        private string id3_StatisticGroups;
        
        private string id2_Item;
        
        private string id16_ShowTitle;
        
        private string id28_StatisticComparerType;
        
        private string id24_Expanded;
        
        private string id17_UseCustomTitle;
        
        private string id27_StatisticConverterType;
        
        private string id25_Statistics;
        
        private string id8_LineChartTimeSpan;
        
        private string id12_ShowLabels;
        
        private string id29_AdditionalInfoContainer;
        
        private string id6_int;
        
        private string id30_Item;
        
        private string id21_AutoScale;
        
        private string id22_Maximum;
        
        private string id13_Background;
        
        private string id23_Id;
        
        private string id34_Type;
        
        private string id32_AttachedSerializationValue;
        
        private string id20_TitleFontSize;
        
        /// <summary>
        /// Entry point for one document. It returns the model, or null when the reader is not
        /// positioned on an element.
        /// </summary>
        public object Read10_Item() {
            object o = null;
            // Skips whitespace, comments and the XML declaration so that NodeType reflects the
            // first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The root must match both the id1_Item name atom and the id2_Item namespace atom.
                // For example, a root named SystemStatisticsGraph_PersistenceModel in the id2_Item
                // namespace is read, while any other root name throws.
                if (((object)(Reader.LocalName) == (object)(id1_Item) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    o = Read9_Item(true, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // A non-element node at the root is passed to the base UnknownNode handling and o
                // stays null, so the caller receives null instead of an exception.
                UnknownNode(null, @":SystemStatisticsGraph_PersistenceModel");
            }
            return (object)o;
        }
        
        /// <summary>
        /// Builds one model from the current element. The properties start with their constructor
        /// defaults and are overwritten only by the child elements that are present, in any order.
        /// Unknown children, attributes and repeated scalar elements go to UnknownNode rather than
        /// failing the read.
        /// </summary>
        private SystemStatisticsGraph_PersistenceModel Read9_Item(bool isNullable, bool checkType) {
            // xsi:type is read only when checkType is set. Read10_Item always passes true, so a
            // root that declares any other type is rejected just below.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            // With isNullable, an xsi:nil="true" root makes the method return null instead of an
            // empty model.
            if (isNullable) isNull = ReadNull();
            // A missing xsi:type is accepted. A present one must name exactly this model's atoms,
            // and anything else throws CreateUnknownTypeException.
            if (checkType)
            if (((object)(xsiType) == null) || (((object)(xsiType.Name) == (object)(id1_Item)) && ((object)(xsiType.Namespace) == (object)(id2_Item)))) { }
            else throw CreateUnknownTypeException(xsiType);
            // The null return comes after the type check, so a nil element that also declares a
            // wrong xsi:type still throws.
            if (isNull) return null;
            SystemStatisticsGraph_PersistenceModel o;
            o = new SystemStatisticsGraph_PersistenceModel();
            // The two list properties are created before any children are read. Even an empty root
            // element therefore yields non-null StatisticGroups and StatisticColors.
            if ((o.StatisticGroups == null)) {
                o.StatisticGroups = new System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer>();
            }
            System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer> a_0 = ((System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer>)(o.StatisticGroups));
            if ((o.StatisticColors == null)) {
                o.StatisticColors = new System.Collections.Generic.List<int>();
            }
            System.Collections.Generic.List<int> a_1 = ((System.Collections.Generic.List<int>)(o.StatisticColors));
            // One flag per possible child, in element order. Indexes 0 and 1 (the two lists) are
            // never set, so their elements may repeat and keep appending, while a second
            // ChartType, for example, skips its branch and lands in UnknownNode.
            bool[] paramsRead = new bool[18];
            while (Reader.MoveToNextAttribute()) if (!IsXmlnsAttribute(Reader.Name)) UnknownNode(((object)(o)));
            // Returns to the element itself after the attribute scan, because IsEmptyElement and
            // ReadStartElement both need the reader on the element node.
            Reader.MoveToElement();
            // Handles a self-closing root such as <SystemStatisticsGraph_PersistenceModel/>. Skip
            // consumes it and the model keeps all its defaults.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            // Steps inside the root. The loop below ends at the root's end tag, or at None if the
            // input is cut short.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // whileIterations0 and readerCount0 feed CheckReaderCount, which throws if a pass
            // through the loop does not advance the reader. A child that no branch consumes
            // therefore cannot cause an endless loop.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Every branch below must consume its whole child element so that MoveToContent lands
            // on the next sibling or on the parent's end tag.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each StatisticGroups element appends its StatisticGroupSerializer children
                    // to the same list. Two StatisticGroups blocks holding 2 and 3 items give a
                    // list of 5.
                    if (((object)(Reader.LocalName) == (object)(id3_StatisticGroups) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                        // ReadNull consumes an element marked xsi:nil, which leaves the existing
                        // list unchanged rather than setting it to null.
                        if (!ReadNull()) {
                            if ((o.StatisticGroups == null)) {
                                o.StatisticGroups = new System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer>();
                            }
                            System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer> a_0_0 = ((System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer>)(o.StatisticGroups));
                            if (Reader.IsEmptyElement) {
                                Reader.Skip();
                            }
                            else {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                int whileIterations1 = 0;
                                int readerCount1 = ReaderCount;
                                while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                    if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                        if (((object)(Reader.LocalName) == (object)(id4_StatisticGroupSerializer) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                                            // Each child is read with nil and type checks on, so
                                            // an xsi:nil child adds a null entry to
                                            // StatisticGroups instead of being dropped.
                                            if ((a_0_0 == null)) Reader.Skip();
                                            else a_0_0.Add(Read4_StatisticGroupSerializer(true, true));
                                        }
                                        else {
                                            UnknownNode(null, @":StatisticGroupSerializer");
                                        }
                                    }
                                    else {
                                        UnknownNode(null, @":StatisticGroupSerializer");
                                    }
                                    Reader.MoveToContent();
                                    // Throws if this inner pass left the reader where it was,
                                    // which guards the nested loop the same way as the outer one.
                                    CheckReaderCount(ref whileIterations1, ref readerCount1);
                                }
                                ReadEndElement();
                            }
                        }
                    }
                    else if (((object)(Reader.LocalName) == (object)(id5_StatisticColors) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                        // Colors are read as int elements and appended in document order. Later
                        // StatisticColors blocks extend the list rather than replace it.
                        if (!ReadNull()) {
                            if ((o.StatisticColors == null)) {
                                o.StatisticColors = new System.Collections.Generic.List<int>();
                            }
                            System.Collections.Generic.List<int> a_1_0 = ((System.Collections.Generic.List<int>)(o.StatisticColors));
                            if (Reader.IsEmptyElement) {
                                Reader.Skip();
                            }
                            else {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                int whileIterations2 = 0;
                                int readerCount2 = ReaderCount;
                                while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                    if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                        if (((object)(Reader.LocalName) == (object)(id6_int) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                                            // XmlConvert.ToInt32 takes invariant-culture integers
                                            // only. "-16777216" parses, but "0xFF" or an empty
                                            // element throws FormatException and stops the whole
                                            // read.
                                            a_1_0.Add(System.Xml.XmlConvert.ToInt32(Reader.ReadElementString()));
                                        }
                                        else {
                                            UnknownNode(null, @":int");
                                        }
                                    }
                                    else {
                                        UnknownNode(null, @":int");
                                    }
                                    Reader.MoveToContent();
                                    CheckReaderCount(ref whileIterations2, ref readerCount2);
                                }
                                ReadEndElement();
                            }
                        }
                    }
                    else if (((!paramsRead[2]) && ((object)(Reader.LocalName) == (object)(id7_ChartType) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.ChartType = Read6_ChartType(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (((!paramsRead[3]) && ((object)(Reader.LocalName) == (object)(id8_LineChartTimeSpan) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.LineChartTimeSpan = Read7_LineChartTimeSpan(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if (((!paramsRead[4]) && ((object)(Reader.LocalName) == (object)(id9_LegendPosition) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.LegendPosition = Read8_LegendPosition(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if (((!paramsRead[5]) && ((object)(Reader.LocalName) == (object)(id10_ShowLegend) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        // XmlConvert.ToBoolean accepts "true", "false", "1" and "0", with
                        // surrounding whitespace allowed. Other text such as "True" throws.
                        o.ShowLegend = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if (((!paramsRead[6]) && ((object)(Reader.LocalName) == (object)(id11_ShowValues) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.ShowValues = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[6] = true;
                    }
                    else if (((!paramsRead[7]) && ((object)(Reader.LocalName) == (object)(id12_ShowLabels) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.ShowLabels = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[7] = true;
                    }
                    else if (((!paramsRead[8]) && ((object)(Reader.LocalName) == (object)(id13_Background) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        // Background, GridColor and TitleColor are plain ints read with the same
                        // invariant parsing as the StatisticColors items.
                        o.Background = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[8] = true;
                    }
                    else if (((!paramsRead[9]) && ((object)(Reader.LocalName) == (object)(id14_GridColor) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.GridColor = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[9] = true;
                    }
                    else if (((!paramsRead[10]) && ((object)(Reader.LocalName) == (object)(id15_TitleColor) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.TitleColor = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[10] = true;
                    }
                    else if (((!paramsRead[11]) && ((object)(Reader.LocalName) == (object)(id16_ShowTitle) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.ShowTitle = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[11] = true;
                    }
                    else if (((!paramsRead[12]) && ((object)(Reader.LocalName) == (object)(id17_UseCustomTitle) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.UseCustomTitle = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[12] = true;
                    }
                    else if (((!paramsRead[13]) && ((object)(Reader.LocalName) == (object)(id18_CustomTitle) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        // CustomTitle and TitleFont take the element text unchanged. An empty
                        // element gives an empty string, not null.
                        o.CustomTitle = Reader.ReadElementString();
                        paramsRead[13] = true;
                    }
                    else if (((!paramsRead[14]) && ((object)(Reader.LocalName) == (object)(id19_TitleFont) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.TitleFont = Reader.ReadElementString();
                        paramsRead[14] = true;
                    }
                    else if (((!paramsRead[15]) && ((object)(Reader.LocalName) == (object)(id20_TitleFontSize) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.TitleFontSize = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                        paramsRead[15] = true;
                    }
                    else if (((!paramsRead[16]) && ((object)(Reader.LocalName) == (object)(id21_AutoScale) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.AutoScale = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[16] = true;
                    }
                    else if (((!paramsRead[17]) && ((object)(Reader.LocalName) == (object)(id22_Maximum) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.Maximum = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                        paramsRead[17] = true;
                    }
                    else {
                        // Reached by an element with an unexpected name, or by a second copy of an
                        // element that is already flagged. The list of expected names is passed on
                        // for the base class's unknown-element reporting, and the base class
                        // consumes the node.
                        UnknownNode(((object)(o)), @":StatisticGroups, :StatisticColors, :ChartType, :LineChartTimeSpan, :LegendPosition, :ShowLegend, :ShowValues, :ShowLabels, :Background, :GridColor, :TitleColor, :ShowTitle, :UseCustomTitle, :CustomTitle, :TitleFont, :TitleFontSize, :AutoScale, :Maximum");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @":StatisticGroups, :StatisticColors, :ChartType, :LineChartTimeSpan, :LegendPosition, :ShowLegend, :ShowValues, :ShowLabels, :Background, :GridColor, :TitleColor, :ShowTitle, :UseCustomTitle, :CustomTitle, :TitleFont, :TitleFontSize, :AutoScale, :Maximum");
                }
                Reader.MoveToContent();
                // Protects the outer loop, whichever branch above ran.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the root's end tag, which leaves the reader just past the model for any
            // caller reading further.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps text to LegendPosition by exact, case-sensitive match. "Bottom" maps to Bottom,
        /// while "bottom" or a number throws CreateUnknownConstantException.
        /// </summary>
        private PELMEDEX.Statistics.UI.Charts.LegendPosition Read8_LegendPosition(string s) {
            switch (s) {
                case @"Bottom":
                return PELMEDEX.Statistics.UI.Charts.LegendPosition.Bottom;
                
                case @"Left":
                return PELMEDEX.Statistics.UI.Charts.LegendPosition.Left;
                
                case @"Right":
                return PELMEDEX.Statistics.UI.Charts.LegendPosition.Right;
                default:
                throw CreateUnknownConstantException(s, typeof(PELMEDEX.Statistics.UI.Charts.LegendPosition));
            }
        }
        
        /// <summary>
        /// Accepts only the listed member names, including their leading underscore. A value such
        /// as "5Minutes" without the underscore throws.
        /// </summary>
        private PELMEDEX.Statistics.UI.Charts.LineChartTimeSpan Read7_LineChartTimeSpan(string s) {
            switch (s) {
                case @"_5Minutes":
                return PELMEDEX.Statistics.UI.Charts.LineChartTimeSpan._5Minutes;
                
                case @"_30Minutes":
                return PELMEDEX.Statistics.UI.Charts.LineChartTimeSpan._30Minutes;
                
                case @"_4Hours":
                return PELMEDEX.Statistics.UI.Charts.LineChartTimeSpan._4Hours;
                
                case @"_8Hours":
                return PELMEDEX.Statistics.UI.Charts.LineChartTimeSpan._8Hours;
                
                case @"_24Hours":
                return PELMEDEX.Statistics.UI.Charts.LineChartTimeSpan._24Hours;
                default:
                throw CreateUnknownConstantException(s, typeof(PELMEDEX.Statistics.UI.Charts.LineChartTimeSpan));
            }
        }
        
        /// <summary>
        /// Same exact-match rule for ChartType. "None" is an accepted value and is not treated as a
        /// missing element.
        /// </summary>
        private PELMEDEX.Statistics.UI.Charts.ChartType Read6_ChartType(string s) {
            switch (s) {
                case @"None":
                return PELMEDEX.Statistics.UI.Charts.ChartType.None;
                
                case @"Column":
                return PELMEDEX.Statistics.UI.Charts.ChartType.Column;
                
                case @"Bar":
                return PELMEDEX.Statistics.UI.Charts.ChartType.Bar;
                
                case @"Line":
                return PELMEDEX.Statistics.UI.Charts.ChartType.Line;
                
                case @"Pie":
                return PELMEDEX.Statistics.UI.Charts.ChartType.Pie;
                default:
                throw CreateUnknownConstantException(s, typeof(PELMEDEX.Statistics.UI.Charts.ChartType));
            }
        }
        
        /// <summary>
        /// Builds one statistic group from its element. It follows the same pattern as Read9_Item:
        /// nil and type checks, a pre-created Statistics list, and duplicate scalar children routed
        /// to UnknownNode.
        /// </summary>
        private PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer Read4_StatisticGroupSerializer(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            if (((object)(xsiType) == null) || (((object)(xsiType.Name) == (object)(id4_StatisticGroupSerializer)) && ((object)(xsiType.Namespace) == (object)(id2_Item)))) { }
            else throw CreateUnknownTypeException(xsiType);
            if (isNull) return null;
            PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer o;
            o = new PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer();
            if ((o.Statistics == null)) {
                o.Statistics = new System.Collections.Generic.List<string>();
            }
            System.Collections.Generic.List<string> a_3 = ((System.Collections.Generic.List<string>)(o.Statistics));
            // Index 2 belongs to Statistics and is never set, so repeated Statistics blocks append
            // to one list while Id, Expanded and the rest are taken once each.
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) if (!IsXmlnsAttribute(Reader.Name)) UnknownNode(((object)(o)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only the first Id is stored. A second Id element matches no branch and goes
                    // to UnknownNode.
                    if (((!paramsRead[0]) && ((object)(Reader.LocalName) == (object)(id23_Id) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.Id = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1]) && ((object)(Reader.LocalName) == (object)(id24_Expanded) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.Expanded = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((object)(Reader.LocalName) == (object)(id25_Statistics) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                        // A nil Statistics element leaves the pre-created list empty rather than
                        // null.
                        if (!ReadNull()) {
                            if ((o.Statistics == null)) {
                                o.Statistics = new System.Collections.Generic.List<string>();
                            }
                            System.Collections.Generic.List<string> a_3_0 = ((System.Collections.Generic.List<string>)(o.Statistics));
                            if (Reader.IsEmptyElement) {
                                Reader.Skip();
                            }
                            else {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                int whileIterations4 = 0;
                                int readerCount4 = ReaderCount;
                                while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                    if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                        if (((object)(Reader.LocalName) == (object)(id26_string) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                                            // Each string item may be nil, and a nil item is
                                            // stored as a null entry, so list positions are kept.
                                            // Three items with the middle one nil give [a, null,
                                            // c].
                                            if (ReadNull()) {
                                                a_3_0.Add(null);
                                            }
                                            else {
                                                a_3_0.Add(Reader.ReadElementString());
                                            }
                                        }
                                        else {
                                            UnknownNode(null, @":string");
                                        }
                                    }
                                    else {
                                        UnknownNode(null, @":string");
                                    }
                                    Reader.MoveToContent();
                                    CheckReaderCount(ref whileIterations4, ref readerCount4);
                                }
                                ReadEndElement();
                            }
                        }
                    }
                    else if (((!paramsRead[3]) && ((object)(Reader.LocalName) == (object)(id27_StatisticConverterType) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.StatisticConverterType = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (((!paramsRead[4]) && ((object)(Reader.LocalName) == (object)(id28_StatisticComparerType) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.StatisticComparerType = Reader.ReadElementString();
                        paramsRead[4] = true;
                    }
                    else if (((!paramsRead[5]) && ((object)(Reader.LocalName) == (object)(id29_AdditionalInfoContainer) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        // Reads the nested container with isNullable false, so xsi:nil on
                        // AdditionalInfoContainer is not checked there and the element always
                        // yields a container object.
                        o.AdditionalInfoContainer = Read3_Item(false, true);
                        paramsRead[5] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @":Id, :Expanded, :Statistics, :StatisticConverterType, :StatisticComparerType, :AdditionalInfoContainer");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @":Id, :Expanded, :Statistics, :StatisticConverterType, :StatisticComparerType, :AdditionalInfoContainer");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds the generic container that holds the AttachedSerializationValue list. The
        /// xsi:type it accepts is the id30_Item atom, which InitIDs sets to
        /// AttachedSerializationValueContainerOfStatistic.
        /// </summary>
        private PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValueContainer<PELMEDEX.Statistics.UI.DataModel.Statistic> Read3_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            // When called from Read4_StatisticGroupSerializer, isNullable is false and this check
            // is skipped, so isNull stays false.
            if (isNullable) isNull = ReadNull();
            if (checkType)
            if (((object)(xsiType) == null) || (((object)(xsiType.Name) == (object)(id30_Item)) && ((object)(xsiType.Namespace) == (object)(id2_Item)))) { }
            else throw CreateUnknownTypeException(xsiType);
            if (isNull) return null;
            PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValueContainer<PELMEDEX.Statistics.UI.DataModel.Statistic> o;
            o = new PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValueContainer<PELMEDEX.Statistics.UI.DataModel.Statistic>();
            if ((o.AdditionalInfoContainers == null)) {
                o.AdditionalInfoContainers = new System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue>();
            }
            System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue> a_4 = ((System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue>)(o.AdditionalInfoContainers));
            while (Reader.MoveToNextAttribute()) if (!IsXmlnsAttribute(Reader.Name)) UnknownNode(((object)(o)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(id31_AdditionalInfoContainers) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                        if (!ReadNull()) {
                            if ((o.AdditionalInfoContainers == null)) {
                                o.AdditionalInfoContainers = new System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue>();
                            }
                            System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue> a_4_0 = ((System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue>)(o.AdditionalInfoContainers));
                            if (Reader.IsEmptyElement) {
                                Reader.Skip();
                            }
                            else {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                int whileIterations6 = 0;
                                int readerCount6 = ReaderCount;
                                while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                    if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                        if (((object)(Reader.LocalName) == (object)(id32_AttachedSerializationValue) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                                            if ((a_4_0 == null)) Reader.Skip();
                                            else a_4_0.Add(Read2_AttachedSerializationValue(true, true));
                                        }
                                        else {
                                            UnknownNode(null, @":AttachedSerializationValue");
                                        }
                                    }
                                    else {
                                        UnknownNode(null, @":AttachedSerializationValue");
                                    }
                                    Reader.MoveToContent();
                                    CheckReaderCount(ref whileIterations6, ref readerCount6);
                                }
                                ReadEndElement();
                            }
                        }
                    }
                    else {
                        UnknownNode(((object)(o)), @":AdditionalInfoContainers");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @":AdditionalInfoContainers");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one key, type and value triple. All three are kept as raw strings, and any typing
        /// or conversion is left to the caller.
        /// </summary>
        private PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue Read2_AttachedSerializationValue(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            if (((object)(xsiType) == null) || (((object)(xsiType.Name) == (object)(id32_AttachedSerializationValue)) && ((object)(xsiType.Namespace) == (object)(id2_Item)))) { }
            else throw CreateUnknownTypeException(xsiType);
            if (isNull) return null;
            PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue o;
            o = new PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue();
            // One flag each for Key, Type and Value. A second Key element is reported as unknown
            // and does not overwrite the first.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) if (!IsXmlnsAttribute(Reader.Name)) UnknownNode(((object)(o)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0]) && ((object)(Reader.LocalName) == (object)(id33_Key) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.Key = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1]) && ((object)(Reader.LocalName) == (object)(id34_Type) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.Type = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2]) && ((object)(Reader.LocalName) == (object)(id35_Value) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.Value = Reader.ReadElementString();
                        paramsRead[2] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @":Key, :Type, :Value");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @":Key, :Type, :Value");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No callbacks are registered, because nothing in this model is read through an id/href
        /// reference.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every element, type and namespace name used above to the reader's name table and
        /// keeps the returned instances. These are the same string objects the reader later
        /// returns, which makes the reference comparisons in the read methods valid. A name missing
        /// here would make its element unreadable.
        /// </summary>
        protected override void InitIDs() {
            id15_TitleColor = Reader.NameTable.Add(@"TitleColor");
            id19_TitleFont = Reader.NameTable.Add(@"TitleFont");
            id10_ShowLegend = Reader.NameTable.Add(@"ShowLegend");
            id35_Value = Reader.NameTable.Add(@"Value");
            id11_ShowValues = Reader.NameTable.Add(@"ShowValues");
            id14_GridColor = Reader.NameTable.Add(@"GridColor");
            id7_ChartType = Reader.NameTable.Add(@"ChartType");
            id4_StatisticGroupSerializer = Reader.NameTable.Add(@"StatisticGroupSerializer");
            id26_string = Reader.NameTable.Add(@"string");
            id1_Item = Reader.NameTable.Add(@"SystemStatisticsGraph_PersistenceModel");
            id5_StatisticColors = Reader.NameTable.Add(@"StatisticColors");
            id31_AdditionalInfoContainers = Reader.NameTable.Add(@"AdditionalInfoContainers");
            id9_LegendPosition = Reader.NameTable.Add(@"LegendPosition");
            id18_CustomTitle = Reader.NameTable.Add(@"CustomTitle");
            id33_Key = Reader.NameTable.Add(@"Key");
            id3_StatisticGroups = Reader.NameTable.Add(@"StatisticGroups");
            id2_Item = Reader.NameTable.Add(@"");
            id16_ShowTitle = Reader.NameTable.Add(@"ShowTitle");
            id28_StatisticComparerType = Reader.NameTable.Add(@"StatisticComparerType");
            id24_Expanded = Reader.NameTable.Add(@"Expanded");
            id17_UseCustomTitle = Reader.NameTable.Add(@"UseCustomTitle");
            id27_StatisticConverterType = Reader.NameTable.Add(@"StatisticConverterType");
            id25_Statistics = Reader.NameTable.Add(@"Statistics");
            id8_LineChartTimeSpan = Reader.NameTable.Add(@"LineChartTimeSpan");
            id12_ShowLabels = Reader.NameTable.Add(@"ShowLabels");
            id29_AdditionalInfoContainer = Reader.NameTable.Add(@"AdditionalInfoContainer");
            id6_int = Reader.NameTable.Add(@"int");
            id30_Item = Reader.NameTable.Add(@"AttachedSerializationValueContainerOfStatistic");
            id21_AutoScale = Reader.NameTable.Add(@"AutoScale");
            id22_Maximum = Reader.NameTable.Add(@"Maximum");
            id13_Background = Reader.NameTable.Add(@"Background");
            id23_Id = Reader.NameTable.Add(@"Id");
            id34_Type = Reader.NameTable.Add(@"Type");
            id32_AttachedSerializationValue = Reader.NameTable.Add(@"AttachedSerializationValue");
            id20_TitleFontSize = Reader.NameTable.Add(@"TitleFontSize");
        }
    }
    
    /// <summary>
    /// Concrete serializer for the model. Its CanDeserialize, Serialize and Deserialize connect the
    /// base XmlSerializer API to Read10_Item and Write10_Item.
    /// </summary>
    internal sealed class SystemStatisticsGraph_PersistenceModelSerializer : XmlSerializer1823138640 {
        
        /// <summary>
        /// Checks only the start element's name and namespace without reading it, so a caller can
        /// test a reader before calling Deserialize.
        /// </summary>
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"SystemStatisticsGraph_PersistenceModel", @"");
        }
        
        /// <summary>
        /// The cast assumes the writer came from CreateWriter. A writer of any other type would
        /// throw InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSystemStatisticsGraph_PersistenceModel823138640)(writer)).Write10_Item(objectToSerialize);
        }
        
        /// <summary>
        /// The reader is the one CreateReader supplied. The result is a
        /// SystemStatisticsGraph_PersistenceModel, or null when the input does not start on an
        /// element.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSystemStatisticsGraph_PersistenceModel823138640)(reader)).Read10_Item();
        }
    }
}

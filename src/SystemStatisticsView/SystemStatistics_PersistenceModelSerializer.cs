/*
 * Converts a SystemStatistics_PersistenceModel object to and from XML. The model holds a list of
 * statistic groups; each group holds scalar fields, a list of statistic strings, and a container
 * of key/type/value entries. The writer class walks this object graph top-down, one Write method
 * per type. The reader class mirrors that walk with one Read method per type, matching element
 * names by reference against names it registers in the reader's NameTable in InitIDs. The
 * serializer and contract classes tie both halves to the model type so that an XmlSerializer can
 * find them.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView {
    using System.Xml.Serialization;
    using System;
    using System.Xml;
    using System.Collections.Generic;
    using PELMEDEX.Statistics.UI.DataModel.Serialization;
    using PELMEDEX.Statistics.UI.DataModel;
    
    
    /// <summary>
    /// Writes the model as nested elements: each WriteN method opens its element, writes its scalar
    /// children and lists in a fixed order, then delegates each list item to the next lower WriteN
    /// method and closes the element.
    /// </summary>
    internal class XmlSerializationWriterSystemStatistics_PersistenceModel1443316072 : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Entry point for Serialize; it writes the document start before anything else, so it must
        /// be called only once per output document.
        /// </summary>
        public void Write6_Item(object o) {
            this.WriteStartDocument();
            // A null model still produces a well-formed document: a single
            // SystemStatistics_PersistenceModel element marked xsi:nil instead of an empty output.
            if ((o == null)) {
                this.WriteNullTagLiteral(@"SystemStatistics_PersistenceModel", @"");
                return;
            }
            // Marks the coming element as the document root, so the base writer can emit the
            // namespace declarations it needs there, such as the xsi prefix used by nil or type
            // markers further down.
            this.TopLevelElement();
            // isNullable is true so a null would become a nil element, and needType is false, so
            // the root gets no xsi:type attribute and must be exactly the model type.
            this.Write5_Item(@"SystemStatistics_PersistenceModel", @"", ((global::PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView.SystemStatistics_PersistenceModel)o), true, false);
        }
        
        /// <summary>
        /// Writes one model element: an optional nil marker for null, then a StatisticGroups
        /// wrapper holding one StatisticGroupSerializer element per list entry. The parameters n
        /// and ns are the element name and namespace chosen by the caller.
        /// </summary>
        private void Write5_Item(string n, string ns, global::PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView.SystemStatistics_PersistenceModel o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false only the exact declared type is accepted; a subclass instance
            // throws rather than being written without the type information needed to read it
            // back.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView.SystemStatistics_PersistenceModel))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            // When the caller asks for type information, xsi:type names the XML type, and the
            // reader's checkType test compares it against the same name.
            if (needType) {
                this.WriteXsiType(@"SystemStatistics_PersistenceModel", @"");
            }
            System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer> a0 = ((global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer>)(o.@StatisticGroups));
            // A null list writes no StatisticGroups element at all, while an empty list writes an
            // empty wrapper; on reading, both give an empty list, because the reader always
            // creates the list.
            if ((a0 != null)) {
                this.WriteStartElement(@"StatisticGroups", @"", null, false);
                int ia0 = 0;
                // The count is taken once before the loop, so the list must not change while it is
                // being written.
                int ca0 = ((global::System.Collections.ICollection)(a0)).Count;
                for (; (ia0 < ca0); ia0 = (ia0 + 1)) {
                    // Each entry is written with isNullable true, so a null entry becomes a nil
                    // StatisticGroupSerializer element and keeps its position; the reader adds a
                    // null back at that index.
                    this.Write4_StatisticGroupSerializer(@"StatisticGroupSerializer", @"", ((global::PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer)a0[ia0]), true, false);
                }
                this.WriteEndElement();
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one statistic group with its children in a fixed order: Id, Expanded, Statistics,
        /// StatisticConverterType, StatisticComparerType and AdditionalInfoContainer. The reader
        /// accepts these children in any order.
        /// </summary>
        private void Write4_StatisticGroupSerializer(string n, string ns, global::PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"StatisticGroupSerializer", @"");
            }
            // WriteElementString skips a null value, so a null Id produces no Id element and the
            // reader leaves Id at whatever the constructor set.
            this.WriteElementString("Id", "", ((string)(o.@Id)));
            // Expanded is a bool and is always written; XmlConvert renders it as true or false,
            // which XmlConvert.ToBoolean in the reader parses back.
            this.WriteElementStringRaw("Expanded", "", System.Xml.XmlConvert.ToString(((bool)(o.@Expanded))));
            System.Collections.Generic.List<string> a1 = ((global::System.Collections.Generic.List<string>)(o.@Statistics));
            // As with the groups, a null Statistics list writes nothing and an empty list writes
            // an empty wrapper element.
            if ((a1 != null)) {
                this.WriteStartElement(@"Statistics", @"", null, false);
                int ia1 = 0;
                int ca1 = ((global::System.Collections.ICollection)(a1)).Count;
                for (; (ia1 < ca1); ia1 = (ia1 + 1)) {
                    // Each statistic is an element named string. A null entry becomes a nil
                    // element rather than being dropped, so for a list of x, null and y the reader
                    // rebuilds three entries in the same order.
                    this.WriteNullableStringLiteral(@"string", @"", ((string)a1[ia1]));
                }
                this.WriteEndElement();
            }
            // Both type-name strings follow the Id rule: a null value is omitted rather than
            // written empty.
            this.WriteElementString("StatisticConverterType", "", ((string)(o.@StatisticConverterType)));
            this.WriteElementString("StatisticComparerType", "", ((string)(o.@StatisticComparerType)));
            // isNullable is false here, so a null container writes no element at all instead of a
            // nil marker; on reading, the property then keeps its constructed value.
            this.Write3_Item("AdditionalInfoContainer", "", ((global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValueContainer<global::PELMEDEX.Statistics.UI.DataModel.Statistic>)(o.@AdditionalInfoContainer)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the attached-value container: one AdditionalInfoContainers wrapper holding one
        /// AttachedSerializationValue element per entry, each written in list order.
        /// </summary>
        private void Write3_Item(string n, string ns, global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValueContainer<global::PELMEDEX.Statistics.UI.DataModel.Statistic> o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValueContainer<global::PELMEDEX.Statistics.UI.DataModel.Statistic>))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                // The XML type name for this generic container is
                // AttachedSerializationValueContainerOfStatistic; the reader's id12_Item compares
                // xsi:type against this same name.
                this.WriteXsiType(@"AttachedSerializationValueContainerOfStatistic", @"");
            }
            System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue> a2 = ((global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue>)(o.@AdditionalInfoContainers));
            // A null entry list writes nothing; null entries inside the list become nil
            // AttachedSerializationValue elements.
            if ((a2 != null)) {
                this.WriteStartElement(@"AdditionalInfoContainers", @"", null, false);
                int ia2 = 0;
                int ca2 = ((global::System.Collections.ICollection)(a2)).Count;
                for (; (ia2 < ca2); ia2 = (ia2 + 1)) {
                    this.Write2_AttachedSerializationValue(@"AttachedSerializationValue", @"", ((global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue)a2[ia2]), true, false);
                }
                this.WriteEndElement();
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one key/type/value entry as three string child elements in a fixed order; each
        /// null string is left out under the WriteElementString rule.
        /// </summary>
        private void Write2_AttachedSerializationValue(string n, string ns, global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"AttachedSerializationValue", @"");
            }
            this.WriteElementString("Key", "", ((string)(o.@Key)));
            this.WriteElementString("Type", "", ((string)(o.@Type)));
            this.WriteElementString("Value", "", ((string)(o.@Value)));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// No callbacks are needed because every type in the graph is written by the explicit
        /// methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Rebuilds the model from XML through the chain Read6, Read5, Read4, Read3 and Read2, which
    /// mirrors the writer. Each method creates its object, skips stray attributes, and loops over
    /// the child elements until the end tag. Unrecognised or repeated children are handed to
    /// UnknownNode instead of stopping the read.
    /// </summary>
    internal class XmlSerializationReaderSystemStatistics_PersistenceModel1443316072 : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Every id field holds the NameTable copy of one element or type name. They are filled in
        /// InitIDs, and all name tests below compare against them by reference, so they must be set
        /// before any Read method runs.
        /// </summary>
        private string id2_Item;
        
        private string id11_AdditionalInfoContainer;
        
        private string id15_Key;
        
        private string id3_StatisticGroups;
        
        private string id14_AttachedSerializationValue;
        
        private string id7_Statistics;
        
        private string id4_StatisticGroupSerializer;
        
        private string id17_Value;
        
        private string id6_Expanded;
        
        private string id16_Type;
        
        private string id8_string;
        
        private string id9_StatisticConverterType;
        
        private string id13_AdditionalInfoContainers;
        
        private string id5_Id;
        
        private string id1_Item;
        
        private string id10_StatisticComparerType;
        
        private string id12_Item;
        
        /// <summary>
        /// Entry point for Deserialize. It returns the model, or null when the root is a nil
        /// element or the input holds no element at all.
        /// </summary>
        public object Read6_Item() {
            object o = null;
            // Skips the XML declaration, whitespace and comments so that the test below sees the
            // root element itself.
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Names from the reader come from the same NameTable as the id fields, so the same
                // text gives the same string instance and a reference comparison is enough.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_Item)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read5_Item(true, true);
                }
                else {
                    // A root element with any other name or namespace is an error, not something
                    // to skip.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Content that is not an element at the top level, such as the end of input, goes
                // to UnknownNode, and the method returns null.
                this.UnknownNode(null, @":SystemStatistics_PersistenceModel");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Reads one model element. With checkType true, an xsi:type attribute must name this type;
        /// with isNullable true, an xsi:nil root yields null. Otherwise the result always has a
        /// non-null StatisticGroups list.
        /// </summary>
        private global::PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView.SystemStatistics_PersistenceModel Read5_Item(bool isNullable, bool checkType) {
            // The xsi:type attribute must be read before the reader moves off the start tag, so
            // this happens first.
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // A missing xsi:type is accepted; a present one must match both the type name and the
            // namespace id, or reading stops with an exception.
            if ((checkType 
                        && (!(((xsiType == null) 
                        || (((object)(xsiType.Name) == (object)(this.id1_Item)) 
                        && ((object)(xsiType.Namespace) == (object)(this.id2_Item)))))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView.SystemStatistics_PersistenceModel o;
            // The object is created first so that an empty element still returns an instance with
            // its default values.
            o = new global::PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView.SystemStatistics_PersistenceModel();
            {
                // The list is created up front so that callers never see null, even when the
                // StatisticGroups element is missing.
                if ((o.@StatisticGroups == null)) {
                    o.@StatisticGroups = new global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer>();
                }
                // Every attribute other than a namespace declaration is reported as unknown; xmlns
                // attributes are expected and ignored quietly.
                while (this.Reader.MoveToNextAttribute()) {
                    if ((!(this.IsXmlnsAttribute(this.Reader.Name)))) {
                        this.UnknownNode(((object)(o)));
                    }
                }
                // Returns from the last attribute to the element itself, which IsEmptyElement and
                // ReadStartElement need.
                this.Reader.MoveToElement();
                // A self-closing model element has no children, so it is skipped whole and the
                // object returns with only its empty list.
                if (this.Reader.IsEmptyElement) {
                    this.Reader.Skip();
                    return o;
                }
                this.Reader.ReadStartElement();
                this.Reader.MoveToContent();
                int whileIterations0 = 0;
                // The current reader count is the baseline for CheckReaderCount, which lets the
                // base class detect a loop in which the reader stops advancing.
                int readerCount0 = this.ReaderCount;
                // The loop also stops on None, the end of input, so truncated XML ends the loop
                // instead of spinning; ReadEndElement then reports the missing end tag.
                while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                            && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                    if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                        // StatisticGroups has no seen flag, so a second StatisticGroups element
                        // appends its groups to the same list instead of replacing them.
                        if ((((object)(this.Reader.LocalName) == (object)(this.id3_StatisticGroups)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                            {
                                bool isNull2 = false;
                                // A nil StatisticGroups wrapper leaves the list as it is, and no
                                // groups are added for it.
                                isNull2 = this.ReadNull();
                                if ((isNull2 == false)) {
                                    if ((o.@StatisticGroups == null)) {
                                        o.@StatisticGroups = new global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer>();
                                    }
                                    global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer> a0 = o.@StatisticGroups;
                                    // An empty wrapper is skipped, giving an empty list, which
                                    // matches what the writer emits for a list with no entries.
                                    if (this.Reader.IsEmptyElement) {
                                        this.Reader.Skip();
                                    }
                                    else {
                                        this.Reader.ReadStartElement();
                                        this.Reader.MoveToContent();
                                        int whileIterations1 = 0;
                                        int readerCount1 = this.ReaderCount;
                                        while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                                    && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                                if (((object)(this.Reader.LocalName) == (object)(this.id4_StatisticGroupSerializer)) 
                                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                                                    if ((a0 == null)) {
                                                        this.Reader.Skip();
                                                    }
                                                    else {
                                                        // Read4 is called with isNullable true, so a nil
                                                        // group element adds a null entry and keeps the
                                                        // positions as written.
                                                        a0.Add(((global::PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer)(this.Read4_StatisticGroupSerializer(true, true))));
                                                    }
                                                }
                                                else {
                                                    // Any other child inside the wrapper, including a
                                                    // text node, goes to UnknownNode and is not added to
                                                    // the list.
                                                    this.UnknownNode(null, @":StatisticGroupSerializer");
                                                }
                                            }
                                            else {
                                                this.UnknownNode(null, @":StatisticGroupSerializer");
                                            }
                                            this.Reader.MoveToContent();
                                            // Runs once per loop pass, after MoveToContent, so
                                            // every pass is checked for progress against
                                            // readerCount1.
                                            this.CheckReaderCount(ref whileIterations1, ref readerCount1);
                                        }
                                        // Consumes the StatisticGroups end tag; the outer loop
                                        // then continues with the model element's next child.
                                        this.ReadEndElement();
                                    }
                                }
                            }
                        }
                        else {
                            // Children of the model other than StatisticGroups are reported and
                            // skipped, so extra elements do not stop reading.
                            this.UnknownNode(((object)(o)), @":StatisticGroups");
                        }
                    }
                    else {
                        this.UnknownNode(((object)(o)), @":StatisticGroups");
                    }
                    this.Reader.MoveToContent();
                    this.CheckReaderCount(ref whileIterations0, ref readerCount0);
                }
                // Consumes the model's end tag so that the reader ends right after the element it
                // was given.
                this.ReadEndElement();
            }
            return o;
        }
        
        /// <summary>
        /// Reads one statistic group. Scalar children are read at most once each, Statistics may
        /// repeat and appends, and any child may be missing; a missing one keeps the value from the
        /// constructor, except Statistics, which is always non-null afterwards.
        /// </summary>
        private global::PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer Read4_StatisticGroupSerializer(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (!(((xsiType == null) 
                        || (((object)(xsiType.Name) == (object)(this.id4_StatisticGroupSerializer)) 
                        && ((object)(xsiType.Namespace) == (object)(this.id2_Item)))))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer o;
            o = new global::PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer();
            {
                if ((o.@Statistics == null)) {
                    o.@Statistics = new global::System.Collections.Generic.List<string>();
                }
                // Seen flags per child slot: 0 is Id, 1 Expanded, 3 StatisticConverterType, 4
                // StatisticComparerType and 5 AdditionalInfoContainer. Slot 2 belongs to
                // Statistics, which the code never checks, so that list may be filled from several
                // elements.
                bool[] c = new bool[6];
                while (this.Reader.MoveToNextAttribute()) {
                    if ((!(this.IsXmlnsAttribute(this.Reader.Name)))) {
                        this.UnknownNode(((object)(o)));
                    }
                }
                this.Reader.MoveToElement();
                if (this.Reader.IsEmptyElement) {
                    this.Reader.Skip();
                    return o;
                }
                this.Reader.ReadStartElement();
                this.Reader.MoveToContent();
                int whileIterations0 = 0;
                int readerCount0 = this.ReaderCount;
                while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                            && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                    if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                        // The first Id is taken; a second Id element fails this test because of
                        // its flag and ends at UnknownNode, so the first value is kept.
                        if ((!(c[0]) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id5_Id)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                            o.@Id = this.Reader.ReadElementString();
                            c[0] = true;
                        }
                        else {
                            if ((!(c[1]) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id6_Expanded)) 
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                // XmlConvert.ToBoolean accepts true, false, 1 and 0, with
                                // surrounding whitespace, and throws FormatException for any other
                                // text, which stops the whole read.
                                o.@Expanded = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                c[1] = true;
                            }
                            else {
                                if (((object)(this.Reader.LocalName) == (object)(this.id7_Statistics)) 
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                                    {
                                        bool isNull2 = false;
                                        isNull2 = this.ReadNull();
                                        // A nil Statistics element keeps the list that already
                                        // exists rather than setting it to null.
                                        if ((isNull2 == false)) {
                                            if ((o.@Statistics == null)) {
                                                o.@Statistics = new global::System.Collections.Generic.List<string>();
                                            }
                                            global::System.Collections.Generic.List<string> a1 = o.@Statistics;
                                            if (this.Reader.IsEmptyElement) {
                                                this.Reader.Skip();
                                            }
                                            else {
                                                this.Reader.ReadStartElement();
                                                this.Reader.MoveToContent();
                                                int whileIterations1 = 0;
                                                int readerCount1 = this.ReaderCount;
                                                while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                                            && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                                    if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                                        // Only elements named string are list items;
                                                        // anything else inside Statistics is reported and
                                                        // skipped.
                                                        if (((object)(this.Reader.LocalName) == (object)(this.id8_string)) 
                                                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                                                            {
                                                                bool isNull3 = false;
                                                                isNull3 = this.ReadNull();
                                                                // A nil string element adds null and a normal one
                                                                // adds its text, so a written list of x and null
                                                                // reads back as two entries, the second null.
                                                                if ((isNull3 == false)) {
                                                                    a1.Add(this.Reader.ReadElementString());
                                                                }
                                                                else {
                                                                    a1.Add(((string)(null)));
                                                                }
                                                            }
                                                        }
                                                        else {
                                                            this.UnknownNode(null, @":string");
                                                        }
                                                    }
                                                    else {
                                                        this.UnknownNode(null, @":string");
                                                    }
                                                    this.Reader.MoveToContent();
                                                    this.CheckReaderCount(ref whileIterations1, ref readerCount1);
                                                }
                                                this.ReadEndElement();
                                            }
                                        }
                                    }
                                }
                                else {
                                    if ((!(c[3]) 
                                                && ((object)(this.Reader.LocalName) == (object)(this.id9_StatisticConverterType)) 
                                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                        // ReadElementString returns an empty string for an empty
                                        // element, so an empty StatisticConverterType element
                                        // gives an empty string, while a missing one keeps the
                                        // constructor's value.
                                        o.@StatisticConverterType = this.Reader.ReadElementString();
                                        c[3] = true;
                                    }
                                    else {
                                        if ((!(c[4]) 
                                                    && ((object)(this.Reader.LocalName) == (object)(this.id10_StatisticComparerType)) 
                                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                            o.@StatisticComparerType = this.Reader.ReadElementString();
                                            c[4] = true;
                                        }
                                        else {
                                            if ((!(c[5]) 
                                                        && ((object)(this.Reader.LocalName) == (object)(this.id11_AdditionalInfoContainer)) 
                                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                // isNullable is false, so an xsi:nil on
                                                // AdditionalInfoContainer is not honoured and a
                                                // container object is still created; checkType is
                                                // true, so a mismatched xsi:type throws.
                                                o.@AdditionalInfoContainer = this.Read3_Item(false, true);
                                                c[5] = true;
                                            }
                                            else {
                                                // Reached for unknown child names and for a repeat
                                                // of any flagged child; the list names the expected
                                                // children for the UnknownNode report.
                                                this.UnknownNode(((object)(o)), @":Id, :Expanded, :Statistics, :StatisticConverterType, :StatisticComparerType, :AdditionalInfoContainer");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else {
                        this.UnknownNode(((object)(o)), @":Id, :Expanded, :Statistics, :StatisticConverterType, :StatisticComparerType, :AdditionalInfoContainer");
                    }
                    this.Reader.MoveToContent();
                    this.CheckReaderCount(ref whileIterations0, ref readerCount0);
                }
                this.ReadEndElement();
            }
            return o;
        }
        
        /// <summary>
        /// Reads the attached-value container, creating it and its AdditionalInfoContainers list up
        /// front so that both are non-null unless the element is nil and the caller allows nulls.
        /// </summary>
        private global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValueContainer<global::PELMEDEX.Statistics.UI.DataModel.Statistic> Read3_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // The expected xsi:type is the container's XML type name held in id12_Item, not the
            // element name AdditionalInfoContainer.
            if ((checkType 
                        && (!(((xsiType == null) 
                        || (((object)(xsiType.Name) == (object)(this.id12_Item)) 
                        && ((object)(xsiType.Namespace) == (object)(this.id2_Item)))))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValueContainer<global::PELMEDEX.Statistics.UI.DataModel.Statistic> o;
            o = new global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValueContainer<global::PELMEDEX.Statistics.UI.DataModel.Statistic>();
            {
                if ((o.@AdditionalInfoContainers == null)) {
                    o.@AdditionalInfoContainers = new global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue>();
                }
                while (this.Reader.MoveToNextAttribute()) {
                    if ((!(this.IsXmlnsAttribute(this.Reader.Name)))) {
                        this.UnknownNode(((object)(o)));
                    }
                }
                this.Reader.MoveToElement();
                if (this.Reader.IsEmptyElement) {
                    this.Reader.Skip();
                    return o;
                }
                this.Reader.ReadStartElement();
                this.Reader.MoveToContent();
                int whileIterations0 = 0;
                int readerCount0 = this.ReaderCount;
                while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                            && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                    if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                        // Like StatisticGroups, the AdditionalInfoContainers wrapper has no seen
                        // flag, so repeated wrappers append entries to the same list.
                        if (((object)(this.Reader.LocalName) == (object)(this.id13_AdditionalInfoContainers)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                            {
                                bool isNull2 = false;
                                isNull2 = this.ReadNull();
                                if ((isNull2 == false)) {
                                    if ((o.@AdditionalInfoContainers == null)) {
                                        o.@AdditionalInfoContainers = new global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue>();
                                    }
                                    global::System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue> a2 = o.@AdditionalInfoContainers;
                                    if (this.Reader.IsEmptyElement) {
                                        this.Reader.Skip();
                                    }
                                    else {
                                        this.Reader.ReadStartElement();
                                        this.Reader.MoveToContent();
                                        int whileIterations1 = 0;
                                        int readerCount1 = this.ReaderCount;
                                        while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                                    && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                                if (((object)(this.Reader.LocalName) == (object)(this.id14_AttachedSerializationValue)) 
                                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                                                    if ((a2 == null)) {
                                                        this.Reader.Skip();
                                                    }
                                                    else {
                                                        // Entries are read with isNullable true, so a nil
                                                        // entry is stored as null in its position.
                                                        a2.Add(((global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue)(this.Read2_AttachedSerializationValue(true, true))));
                                                    }
                                                }
                                                else {
                                                    // Other children of the wrapper are reported and not
                                                    // added, which keeps the list limited to
                                                    // AttachedSerializationValue items.
                                                    this.UnknownNode(null, @":AttachedSerializationValue");
                                                }
                                            }
                                            else {
                                                this.UnknownNode(null, @":AttachedSerializationValue");
                                            }
                                            this.Reader.MoveToContent();
                                            this.CheckReaderCount(ref whileIterations1, ref readerCount1);
                                        }
                                        this.ReadEndElement();
                                    }
                                }
                            }
                        }
                        else {
                            this.UnknownNode(((object)(o)), @":AdditionalInfoContainers");
                        }
                    }
                    else {
                        this.UnknownNode(((object)(o)), @":AdditionalInfoContainers");
                    }
                    this.Reader.MoveToContent();
                    this.CheckReaderCount(ref whileIterations0, ref readerCount0);
                }
                this.ReadEndElement();
            }
            return o;
        }
        
        /// <summary>
        /// Reads one key/type/value entry. Each of the three strings is taken from its first
        /// occurrence only, and children may arrive in any order.
        /// </summary>
        private global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue Read2_AttachedSerializationValue(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (!(((xsiType == null) 
                        || (((object)(xsiType.Name) == (object)(this.id14_AttachedSerializationValue)) 
                        && ((object)(xsiType.Namespace) == (object)(this.id2_Item)))))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue o;
            o = new global::PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue();
            {
                // Flags 0, 1 and 2 mark Key, Type and Value as already read, so a repeat goes to
                // UnknownNode and the first value wins.
                bool[] c = new bool[3];
                while (this.Reader.MoveToNextAttribute()) {
                    if ((!(this.IsXmlnsAttribute(this.Reader.Name)))) {
                        this.UnknownNode(((object)(o)));
                    }
                }
                this.Reader.MoveToElement();
                if (this.Reader.IsEmptyElement) {
                    this.Reader.Skip();
                    return o;
                }
                this.Reader.ReadStartElement();
                this.Reader.MoveToContent();
                int whileIterations0 = 0;
                int readerCount0 = this.ReaderCount;
                while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                            && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                    if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                        if ((!(c[0]) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id15_Key)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                            // The value is kept as plain text; nothing here converts it according
                            // to Type.
                            o.@Key = this.Reader.ReadElementString();
                            c[0] = true;
                        }
                        else {
                            if ((!(c[1]) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id16_Type)) 
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.@Type = this.Reader.ReadElementString();
                                c[1] = true;
                            }
                            else {
                                if ((!(c[2]) 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id17_Value)) 
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                    o.@Value = this.Reader.ReadElementString();
                                    c[2] = true;
                                }
                                else {
                                    // Any child other than a first Key, Type or Value is reported
                                    // and skipped.
                                    this.UnknownNode(((object)(o)), @":Key, :Type, :Value");
                                }
                            }
                        }
                    }
                    else {
                        this.UnknownNode(((object)(o)), @":Key, :Type, :Value");
                    }
                    this.Reader.MoveToContent();
                    this.CheckReaderCount(ref whileIterations0, ref readerCount0);
                }
                this.ReadEndElement();
            }
            return o;
        }
        
        /// <summary>
        /// No callbacks are needed because every type is read by the explicit methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Registers each name in the reader's NameTable and keeps the returned instance; the
        /// reference tests in every Read method depend on these exact instances.
        /// </summary>
        protected override void InitIDs() {
            this.id2_Item = this.Reader.NameTable.Add(@"");
            this.id11_AdditionalInfoContainer = this.Reader.NameTable.Add(@"AdditionalInfoContainer");
            this.id15_Key = this.Reader.NameTable.Add(@"Key");
            this.id3_StatisticGroups = this.Reader.NameTable.Add(@"StatisticGroups");
            this.id14_AttachedSerializationValue = this.Reader.NameTable.Add(@"AttachedSerializationValue");
            this.id7_Statistics = this.Reader.NameTable.Add(@"Statistics");
            this.id4_StatisticGroupSerializer = this.Reader.NameTable.Add(@"StatisticGroupSerializer");
            this.id17_Value = this.Reader.NameTable.Add(@"Value");
            this.id6_Expanded = this.Reader.NameTable.Add(@"Expanded");
            this.id16_Type = this.Reader.NameTable.Add(@"Type");
            this.id8_string = this.Reader.NameTable.Add(@"string");
            this.id9_StatisticConverterType = this.Reader.NameTable.Add(@"StatisticConverterType");
            this.id13_AdditionalInfoContainers = this.Reader.NameTable.Add(@"AdditionalInfoContainers");
            this.id5_Id = this.Reader.NameTable.Add(@"Id");
            this.id1_Item = this.Reader.NameTable.Add(@"SystemStatistics_PersistenceModel");
            this.id10_StatisticComparerType = this.Reader.NameTable.Add(@"StatisticComparerType");
            this.id12_Item = this.Reader.NameTable.Add(@"AttachedSerializationValueContainerOfStatistic");
        }
    }
    
    /// <summary>
    /// Gives both concrete serializers their reader and writer; each call returns a fresh instance,
    /// so no reading or writing state is shared between calls.
    /// </summary>
    internal abstract class XmlSerializer11443316072 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSystemStatistics_PersistenceModel1443316072();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSystemStatistics_PersistenceModel1443316072();
        }
    }
    
    /// <summary>
    /// Serializer for the model type alone. Serialize and Deserialize cast the writer or reader
    /// they receive to this file's classes, so those must come from the CreateWriter and
    /// CreateReader methods above, or the cast throws.
    /// </summary>
    internal sealed class SystemStatistics_PersistenceModelSerializer : XmlSerializer11443316072 {
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Tests only the name and namespace of the next start element, without reading any
            // content, which matches the root test in Read6_Item.
            return xmlReader.IsStartElement("SystemStatistics_PersistenceModel", "");
        }
        
        /// <summary>
        /// Forwards to Write6_Item, which writes the document start and root; a null object
        /// therefore yields a nil root element.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSystemStatistics_PersistenceModel1443316072)(writer)).Write6_Item(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            // Returns null for a nil root or for input with no root element, and throws when the
            // root has a different name.
            return ((XmlSerializationReaderSystemStatistics_PersistenceModel1443316072)(reader)).Read6_Item();
        }
    }
    
    /// <summary>
    /// Exposes the reader, writer and serializer for the model type through lookup tables keyed by
    /// the model type's full name followed by two colons.
    /// </summary>
    internal class XmlSerializerContract1443316072 : global::System.Xml.Serialization.XmlSerializerImplementation {
        private global::System.Collections.Hashtable readMethods;
        
        private global::System.Collections.Hashtable writeMethods;
        
        private global::System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each access creates a new reader, so callers must keep the instance they get instead of
        /// reading the property again mid-use.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSystemStatistics_PersistenceModel1443316072();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSystemStatistics_PersistenceModel1443316072();
            }
        }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // Builds the lookup table on first access and caches it; it maps the model key to
                // the name of the reader entry method.
                if ((readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView.SystemStatistics_PersistenceModel::"] = @"Read6_Item";
                    // The field is checked again just before it is stored, so a table that was
                    // stored meanwhile is kept and the new one is dropped.
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Maps the same model key to the writer's entry method, Write6_Item, and is
                    // cached like ReadMethods.
                    _tmp[@"PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView.SystemStatistics_PersistenceModel::"] = @"Write6_Item";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // A single serializer instance is created for the cached table and is returned
                    // from every later access, unlike GetSerializer, which creates a new one each
                    // time.
                    _tmp.Add(@"PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView.SystemStatistics_PersistenceModel::", new SystemStatistics_PersistenceModelSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            // Only the exact model type matches; a subclass gets false, in line with the exact
            // type check in Write5_Item.
            if ((type == typeof(global::PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView.SystemStatistics_PersistenceModel))) {
                return true;
            }
            return false;
        }
        
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Returns a new serializer for the model type and null for any other type, including
            // subclasses.
            if ((type == typeof(global::PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView.SystemStatistics_PersistenceModel))) {
                return new SystemStatistics_PersistenceModelSerializer();
            }
            return null;
        }
    }
}

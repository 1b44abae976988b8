/*
 * Reads XML into a SessionManager_PersistenceModel whose two lists hold column widths and the
 * expanded rows of a tree list, and exposes that reader with a paired writer through the
 * XmlSerializer and XmlSerializerImplementation extension points. Deserialize enters at
 * Read5_Item, which checks the root element and calls Read4_Item. Read4_Item fills ColumnWidths
 * through Read2_ColumnWidth and StatisticTreeListExpandedRows through Read3_TreeListRow, which
 * calls itself for nested Children. Every name test compares the reader's atomized strings by
 * reference against those stored by InitIDs, so InitIDs must have run on the same reader before
 * any Read method. The contract class maps the model type to the concrete serializer and to the
 * names of the read and write entry methods.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView {
    using System.Xml.Serialization;
    
    
    internal class XmlSerializationReaderSessionManager_PersistenceModel2092783713 : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Root element and type name. Like every id field, it is compared by reference and never
        /// by value, so it only matches names that come from this reader's NameTable.
        /// </summary>
        private string id1_Item;
        
        private string id6_TreeListRow;
        
        private string id3_ColumnWidths;
        
        private string id4_ColumnWidth;
        
        private string id7_Id;
        
        private string id8_Expanded;
        
        private string id10_Width;
        
        /// <summary>
        /// The empty namespace, shared by every element this reader accepts; an element in any
        /// other namespace fails the reference test and is treated as unknown.
        /// </summary>
        private string id2_Item;
        
        private string id9_Children;
        
        private string id5_StatisticTreeListExpandedRows;
        
        /// <summary>
        /// Entry point for Deserialize: returns the model when the first content node is a
        /// SessionManager_PersistenceModel element in the empty namespace, and null when that node
        /// is not an element at all.
        /// </summary>
        public object Read5_Item() {
            object o = null;
            // Skips whitespace, comments, processing instructions and the XML declaration, so the
            // root test sees the first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_Item) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                    o = this.Read4_Item(true, true);
                }
                else {
                    // A root element with any other name or namespace throws instead of returning
                    // null.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // A non-element node, such as end of input, is handed to UnknownNode with the
                // expected name; o stays null and the caller gets null.
                this.UnknownNode(null, ":SessionManager_PersistenceModel");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds one model from the current element. With isNullable, xsi:nil="true" yields null;
        /// with checkType, an xsi:type other than SessionManager_PersistenceModel in the empty
        /// namespace throws. Read5_Item passes true for both.
        /// </summary>
        private PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView.SessionManager_PersistenceModel Read4_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                // When the element is nil, ReadNull consumes it, so the early return leaves the
                // reader past it.
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id1_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            // The nil test comes after the type test, so a nil element that also carries a wrong
            // xsi:type still throws.
            if ((isNull == true)) {
                return null;
            }
            PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView.SessionManager_PersistenceModel o = new PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView.SessionManager_PersistenceModel();
            // Both lists are created up front, so a missing child element leaves an empty list,
            // not null. For example, <SessionManager_PersistenceModel/> returns at the
            // empty-element check with both lists empty.
            if ((o.ColumnWidths == null)) {
                o.ColumnWidths = new System.Collections.Generic.List<PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth>();
            }
            _ = o.ColumnWidths;
            if ((o.StatisticTreeListExpandedRows == null)) {
                o.StatisticTreeListExpandedRows = new System.Collections.Generic.List<PELMEDEX.Statistics.UI.Controls.TreeListRow>();
            }
            _ = o.StatisticTreeListExpandedRows;
            // Attributes other than namespace declarations carry no model data and go to
            // UnknownNode one at a time.
            while (Reader.MoveToNextAttribute()) {
                if ((this.IsXmlnsAttribute(Reader.Name) == false)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // Returns from the last attribute to the element itself, so IsEmptyElement and
            // ReadStartElement act on the element.
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // With these counters, CheckReaderCount detects a pass of the loop that did not
            // advance the reader, so malformed input cannot spin this loop forever.
            int readerCount0 = base.ReaderCount;
            // The loop ends at the root's end tag or at end of input.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // There is no read-once flag here, so repeated ColumnWidths elements append to
                    // the same list: two blocks holding 2 and 3 items give 5 entries.
                    if (((object)(Reader.LocalName) == (object)(this.id3_ColumnWidths) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // A ColumnWidths element with xsi:nil="true" is consumed and leaves the
                        // pre-created list as it was.
                        if ((this.ReadNull() == false)) {
                            if ((o.ColumnWidths == null)) {
                                o.ColumnWidths = new System.Collections.Generic.List<PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth>();
                            }
                            System.Collections.Generic.List<PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth> a_2_0 = o.ColumnWidths;
                            if (Reader.IsEmptyElement) {
                                Reader.Skip();
                            }
                            else {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                int whileIterations1 = 0;
                                int readerCount1 = base.ReaderCount;
                                while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                            && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                    if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                        if (((object)(Reader.LocalName) == (object)(this.id4_ColumnWidth) 
                                                    && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                            if ((a_2_0 == null)) {
                                                Reader.Skip();
                                            }
                                            else {
                                                // Each item is read with the nil and type checks on;
                                                // a nil ColumnWidth adds a null entry to the list.
                                                a_2_0.Add(this.Read2_ColumnWidth(true, true));
                                            }
                                        }
                                        else {
                                            // Any other element inside ColumnWidths goes to
                                            // UnknownNode and is kept out of the list.
                                            this.UnknownNode(null, ":ColumnWidth");
                                        }
                                    }
                                    else {
                                        this.UnknownNode(null, ":ColumnWidth");
                                    }
                                    Reader.MoveToContent();
                                    this.CheckReaderCount(ref whileIterations1, ref readerCount1);
                                }
                                // Consumes </ColumnWidths>, so the outer loop resumes at the next
                                // sibling.
                                ReadEndElement();
                            }
                        }
                    }
                    else if (((object)(Reader.LocalName) == (object)(this.id5_StatisticTreeListExpandedRows) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        if ((this.ReadNull() == false)) {
                            if ((o.StatisticTreeListExpandedRows == null)) {
                                o.StatisticTreeListExpandedRows = new System.Collections.Generic.List<PELMEDEX.Statistics.UI.Controls.TreeListRow>();
                            }
                            System.Collections.Generic.List<PELMEDEX.Statistics.UI.Controls.TreeListRow> a_5_0 = o.StatisticTreeListExpandedRows;
                            if (Reader.IsEmptyElement) {
                                Reader.Skip();
                            }
                            else {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                int whileIterations2 = 0;
                                int readerCount2 = base.ReaderCount;
                                while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                            && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                    if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                        if (((object)(Reader.LocalName) == (object)(this.id6_TreeListRow) 
                                                    && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                            if ((a_5_0 == null)) {
                                                Reader.Skip();
                                            }
                                            else {
                                                a_5_0.Add(this.Read3_TreeListRow(true, true));
                                            }
                                        }
                                        else {
                                            this.UnknownNode(null, ":TreeListRow");
                                        }
                                    }
                                    else {
                                        this.UnknownNode(null, ":TreeListRow");
                                    }
                                    Reader.MoveToContent();
                                    this.CheckReaderCount(ref whileIterations2, ref readerCount2);
                                }
                                ReadEndElement();
                            }
                        }
                    }
                    else {
                        // Unexpected child elements of the root are reported with the list of
                        // expected names and do not stop the read.
                        this.UnknownNode(((object)(o)), ":ColumnWidths, :StatisticTreeListExpandedRows");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), ":ColumnWidths, :StatisticTreeListExpandedRows");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the root's end tag, leaving the reader after the whole model.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one TreeListRow element. Its Children elements recurse into this same method, so
        /// the nesting depth of the XML sets the recursion depth. Nil gives null and a wrong
        /// xsi:type throws.
        /// </summary>
        private PELMEDEX.Statistics.UI.Controls.TreeListRow Read3_TreeListRow(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id6_TreeListRow)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            PELMEDEX.Statistics.UI.Controls.TreeListRow o = new PELMEDEX.Statistics.UI.Controls.TreeListRow();
            if ((o.Children == null)) {
                o.Children = new System.Collections.Generic.List<PELMEDEX.Statistics.UI.Controls.TreeListRow>();
            }
            _ = o.Children;
            // paramsRead[0] and paramsRead[1] mark Id and Expanded as read, so only the first of
            // each counts; a second <Id> fails its test and goes to UnknownNode. Children has no
            // such check, so repeated Children elements all append to one list.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if ((this.IsXmlnsAttribute(Reader.Name) == false)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id7_Id) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))))) {
                        // ReadElementString returns the text content and moves past the end tag; a
                        // row with no Id element keeps the value the constructor gave it.
                        o.Id = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id8_Expanded) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))))) {
                        // XmlConvert.ToBoolean accepts only "true", "false", "1" or "0", with
                        // surrounding whitespace trimmed. "True" or "yes" throws FormatException,
                        // which aborts the whole deserialization.
                        o.Expanded = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((object)(Reader.LocalName) == (object)(this.id9_Children) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // A nil Children element leaves the row's list empty.
                        if ((this.ReadNull() == false)) {
                            if ((o.Children == null)) {
                                o.Children = new System.Collections.Generic.List<PELMEDEX.Statistics.UI.Controls.TreeListRow>();
                            }
                            System.Collections.Generic.List<PELMEDEX.Statistics.UI.Controls.TreeListRow> a_6_0 = o.Children;
                            if (Reader.IsEmptyElement) {
                                Reader.Skip();
                            }
                            else {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                int whileIterations4 = 0;
                                int readerCount4 = base.ReaderCount;
                                while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                            && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                    if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                        if (((object)(Reader.LocalName) == (object)(this.id6_TreeListRow) 
                                                    && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                            if ((a_6_0 == null)) {
                                                Reader.Skip();
                                            }
                                            else {
                                                // Recursion: a row nested three levels below this
                                                // one costs three further calls of this method.
                                                a_6_0.Add(this.Read3_TreeListRow(true, true));
                                            }
                                        }
                                        else {
                                            this.UnknownNode(null, ":TreeListRow");
                                        }
                                    }
                                    else {
                                        this.UnknownNode(null, ":TreeListRow");
                                    }
                                    Reader.MoveToContent();
                                    this.CheckReaderCount(ref whileIterations4, ref readerCount4);
                                }
                                ReadEndElement();
                            }
                        }
                    }
                    else {
                        // An unknown element, or a second Id or Expanded, is reported here and
                        // skipped without ending the row.
                        this.UnknownNode(((object)(o)), ":Id, :Expanded, :Children");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), ":Id, :Expanded, :Children");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // Consumes this row's end tag, so the caller's loop continues at the following
            // sibling.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one ColumnWidth element with the same nil, type and attribute handling as a row;
        /// only the first Id and the first Width are used.
        /// </summary>
        private PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth Read2_ColumnWidth(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id4_ColumnWidth)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth o = new PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth();
            // Slot 0 marks Id and slot 1 marks Width, so duplicates fall through to UnknownNode.
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if ((this.IsXmlnsAttribute(Reader.Name) == false)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id7_Id) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))))) {
                        o.Id = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id10_Width) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))))) {
                        o.Width = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        // An unexpected child element of ColumnWidth is reported and skipped.
                        this.UnknownNode(((object)(o)), ":Id, :Width");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), ":Id, :Width");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Nothing to register: every type is read inline by the Read methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Stores the atomized instance of each name. NameTable.Add returns the instance the reader
        /// already holds for an equal string, so these are the same objects the reader returns as
        /// LocalName and NamespaceURI, which makes the reference comparisons valid.
        /// </summary>
        protected override void InitIDs() {
            this.id1_Item = Reader.NameTable.Add("SessionManager_PersistenceModel");
            this.id6_TreeListRow = Reader.NameTable.Add("TreeListRow");
            this.id3_ColumnWidths = Reader.NameTable.Add("ColumnWidths");
            this.id4_ColumnWidth = Reader.NameTable.Add("ColumnWidth");
            this.id7_Id = Reader.NameTable.Add("Id");
            this.id8_Expanded = Reader.NameTable.Add("Expanded");
            this.id10_Width = Reader.NameTable.Add("Width");
            // The empty string as a name, used as the namespace of every accepted element.
            this.id2_Item = Reader.NameTable.Add("");
            this.id9_Children = Reader.NameTable.Add("Children");
            this.id5_StatisticTreeListExpandedRows = Reader.NameTable.Add("StatisticTreeListExpandedRows");
        }
    }
    
    /// <summary>
    /// Pairs this reader with the matching writer. Each call creates a new instance, so no reader
    /// or writer state is shared between serializations.
    /// </summary>
    internal abstract class XmlSerializer12092783713 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSessionManager_PersistenceModel2092783713();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSessionManager_PersistenceModel2092783713();
        }
    }
    
    /// <summary>
    /// Serializer for the model type alone; it routes Serialize and Deserialize to the entry
    /// methods of the paired writer and reader.
    /// </summary>
    internal sealed class SessionManager_PersistenceModelSerializer : XmlSerializer12092783713 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // IsStartElement first moves to content, then is true only for a start element named
            // SessionManager_PersistenceModel in the empty namespace.
            return xmlReader.IsStartElement(@"SessionManager_PersistenceModel", @"");
        }
        
        /// <summary>
        /// The cast expects the writer made by CreateWriter; any other writer type throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSessionManager_PersistenceModel2092783713)(writer)).Write5_Item(objectToSerialize);
        }
        
        /// <summary>
        /// The cast expects the reader made by CreateReader; any other reader type throws
        /// InvalidCastException.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSessionManager_PersistenceModel2092783713)(reader)).Read5_Item();
        }
    }
    
    /// <summary>
    /// Serializer contract for the model type. Its lookup tables all use the same key string for
    /// the one supported type.
    /// </summary>
    internal class XmlSerializerContract2092783713 : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// Each table is built lazily on its first get and then reused.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// A new reader on each get, so callers never share parse state.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSessionManager_PersistenceModel2092783713();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSessionManager_PersistenceModel2092783713();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    // The table is filled in a local and stored only while the field is still
                    // null, so the field goes from null straight to a complete table.
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView.SessionManager_PersistenceModel:::True:"] = @"Read5_Item";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Maps the same key to the name of the writer's entry method, mirroring the
                    // read table.
                    _tmp[@"PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView.SessionManager_PersistenceModel:::True:"] = @"Write5_Item";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The cached table holds a single serializer instance for the type, while
                    // GetSerializer below creates a new one per call.
                    _tmp.Add(@"PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView.SessionManager_PersistenceModel:::True:", new SessionManager_PersistenceModelSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Exact type match only, so a type derived from the model returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView.SessionManager_PersistenceModel))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns null for any type other than the model, and a new serializer on each call for
        /// the model itself.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView.SessionManager_PersistenceModel))) {
                return new SessionManager_PersistenceModelSerializer();
            }
            return null;
        }
    }
}

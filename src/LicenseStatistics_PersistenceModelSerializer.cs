/*
 * Turns an XML document into a LicenseStatistics_PersistenceModel by walking its nested elements,
 * and pairs that reader with a writer for the opposite direction. Deserialize calls Read11_Item,
 * which checks the root and hands it to Read10_Item; from there each composite member has its own
 * ReadN method. Each of those first runs ReadNullAndCheckType, then ReadContent with a lambda that
 * matches the current child element and fills one member, while list members go through ReadList.
 * All name matching compares against the strings that InitIDs interns into the reader's NameTable,
 * so those fields must be filled before any Read call.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module
{
    #region Using Statements

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Reflection;
    using System.Security;
    using System.Xml;
    using System.Xml.Serialization;
    using PELMEDEX.Statistics.UI.Controls;
    using PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions;
    using PELMEDEX.Statistics.UI.DataModel;
    using PELMEDEX.Statistics.UI.DataModel.Parameters;
    using PELMEDEX.Statistics.UI.DataModel.Serialization;

    #endregion

    /// <summary>
    /// Reads a <see cref="LicenseStatistics_PersistenceModel"/> from XML.
    /// </summary>
    internal class XmlSerializationReaderLicenseStatistics_PersistenceModel462108576 : XmlSerializationReader
    {
        #region Fields

        /// <summary>
        /// Atomized element and type names, all set by InitIDs from the reader's NameTable;
        /// IsElement compares them by reference, so each must come from that same table.
        /// </summary>
        private string id20_Statistics;
        private string id23_StatisticComparerType;
        private string id15_Value;
        private string id4_SerializableParameterValues;
        private string id3_StatisticGroupSerializer;
        private string id16_ParameterType;
        private string id19_Expanded;
        private string id8_ColumnWidth;
        private string id12_Direction;
        private string id1_Item;
        private string id5_ParameterValueSerializer;
        private string id26_AdditionalInfoContainers;
        private string id9_SortDirectionAndIndex;
        private string id28_Key;
        private string id14_Width;
        private string id27_AttachedSerializationValue;
        private string id2_Item;
        private string id18_IdString;
        private string id7_ColumnWidths;
        private string id11_ColumnIndex;
        private string id6_LicenseTypeParameterSerializer;
        private string id29_Type;
        private string id24_AdditionalInfoContainer;
        private string id21_string;
        private string id25_Item;
        private string id13_Id;
        private string id10_ColumnSortDirectionAndIndex;
        private string id17_StatisticParameterType;
        private string id22_StatisticConverterType;

        #endregion

        #region Methods

        /// <summary>
        /// Reads the root element of a persisted license statistics model.
        /// </summary>
        /// <returns>The model read, or null</returns>
        public object Read11_Item()
        {
            object model = null;
            // MoveToContent skips the XML declaration, whitespace, comments and processing
            // instructions, so the check below sees the root node.
            Reader.MoveToContent();
            if (Reader.NodeType == XmlNodeType.Element)
            {
                // A root element with any other name, or in a non-empty namespace, is rejected
                // outright.
                if (IsElement(id1_Item))
                {
                    // The root may carry xsi:nil, in which case the result is null.
                    model = Read10_Item(true, true);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                // No element was found (for example an empty document), so the node is reported
                // through UnknownNode and null is returned.
                UnknownNode(null, ":LicenseStatistics_PersistenceModel");
            }
            return model;
        }

        private LicenseStatistics_PersistenceModel Read10_Item(bool isNullable, bool checkType)
        {
            // This returns true only when isNullable is set and the element is marked xsi:nil,
            // which gives a null model.
            if (ReadNullAndCheckType(isNullable, checkType, id1_Item))
            {
                return null;
            }

            LicenseStatistics_PersistenceModel model = new LicenseStatistics_PersistenceModel();
            // Both lists are made non-null up front, so a document that has no
            // SerializableParameterValues or ColumnWidths element still yields empty lists.
            if (model.SerializableParameterValues == null)
            {
                model.SerializableParameterValues = new List<ParameterValueSerializer>();
            }
            if (model.ColumnWidths == null)
            {
                model.ColumnWidths = new List<ColumnWidth>();
            }

            // Each flag lets a single-valued member be read at most once, and the indexes follow
            // the order of the names below. A repeated StatisticGroupSerializer makes the lambda
            // return false, so it is reported as unknown. The list members at indexes 1 and 3 are
            // never flagged, so a repeated list element appends to the same list.
            bool[] read = new bool[5];
            // These names are passed to UnknownNode when a child element matches none of the
            // branches.
            return ReadContent(model, ":StatisticGroupSerializer, :SerializableParameterValues, :LicenseTypeParameterSerializer, :ColumnWidths, :SortDirectionAndIndex", () =>
            {
                if (!read[0] && IsElement(id3_StatisticGroupSerializer))
                {
                    // With isNullable false, xsi:nil on this element is not honoured, and the
                    // element is still read as an object.
                    model.StatisticGroupSerializer = Read4_StatisticGroupSerializer(false, true);
                    read[0] = true;
                    return true;
                }
                if (IsElement(id4_SerializableParameterValues))
                {
                    // ReadNull consumes an element marked xsi:nil and returns true, so a nil list
                    // element leaves the list as it was.
                    if (!ReadNull())
                    {
                        if (model.SerializableParameterValues == null)
                        {
                            model.SerializableParameterValues = new List<ParameterValueSerializer>();
                        }
                        // Read6_ParameterValueSerializer is called with isNullable true, so an
                        // item marked xsi:nil adds a null entry to the list.
                        ReadList(model.SerializableParameterValues, id5_ParameterValueSerializer, ":ParameterValueSerializer",
                            () => Read6_ParameterValueSerializer(true, true));
                    }
                    return true;
                }
                if (!read[2] && IsElement(id6_LicenseTypeParameterSerializer))
                {
                    // This member shares the ParameterValueSerializer reader with the list items,
                    // so it expects the same Value and ParameterType children.
                    model.LicenseTypeParameterSerializer = Read6_ParameterValueSerializer(false, true);
                    read[2] = true;
                    return true;
                }
                if (IsElement(id7_ColumnWidths))
                {
                    if (!ReadNull())
                    {
                        if (model.ColumnWidths == null)
                        {
                            model.ColumnWidths = new List<ColumnWidth>();
                        }
                        ReadList(model.ColumnWidths, id8_ColumnWidth, ":ColumnWidth",
                            () => Read7_ColumnWidth(true, true));
                    }
                    return true;
                }
                if (!read[4] && IsElement(id9_SortDirectionAndIndex))
                {
                    model.SortDirectionAndIndex = Read9_ColumnSortDirectionAndIndex(false, true);
                    read[4] = true;
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// Reads the sort column index and direction of the model's SortDirectionAndIndex element.
        /// </summary>
        private ColumnSortDirectionAndIndex Read9_ColumnSortDirectionAndIndex(bool isNullable, bool checkType)
        {
            if (ReadNullAndCheckType(isNullable, checkType, id10_ColumnSortDirectionAndIndex))
            {
                return null;
            }

            ColumnSortDirectionAndIndex sorting = new ColumnSortDirectionAndIndex();
            bool[] read = new bool[2];
            return ReadContent(sorting, ":ColumnIndex, :Direction", () =>
            {
                if (!read[0] && IsElement(id11_ColumnIndex))
                {
                    // XmlConvert parses culture-invariantly, so "3" gives 3, and non-integer text
                    // throws a FormatException.
                    sorting.ColumnIndex = XmlConvert.ToInt32(Reader.ReadElementString());
                    read[0] = true;
                    return true;
                }
                if (!read[1] && IsElement(id12_Direction))
                {
                    sorting.Direction = Read8_ListSortDirection(Reader.ReadElementString());
                    read[1] = true;
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// Maps the element text to a ListSortDirection; the match is exact and case-sensitive, so
        /// "ascending" throws.
        /// </summary>
        private ListSortDirection Read8_ListSortDirection(string text)
        {
            switch (text)
            {
                case "Ascending":
                    return ListSortDirection.Ascending;
                case "Descending":
                    return ListSortDirection.Descending;
            }
            throw CreateUnknownConstantException(text, typeof(ListSortDirection));
        }

        /// <summary>
        /// Reads one ColumnWidth item; a missing Id or Width child leaves that member at its
        /// default.
        /// </summary>
        private ColumnWidth Read7_ColumnWidth(bool isNullable, bool checkType)
        {
            if (ReadNullAndCheckType(isNullable, checkType, id8_ColumnWidth))
            {
                return null;
            }

            ColumnWidth columnWidth = new ColumnWidth();
            bool[] read = new bool[2];
            return ReadContent(columnWidth, ":Id, :Width", () =>
            {
                if (!read[0] && IsElement(id13_Id))
                {
                    columnWidth.Id = Reader.ReadElementString();
                    read[0] = true;
                    return true;
                }
                if (!read[1] && IsElement(id14_Width))
                {
                    // XmlConvert uses the invariant format, so "120.5" reads as 120.5 in any
                    // culture, and the XML forms "INF" and "NaN" are accepted too.
                    columnWidth.Width = XmlConvert.ToDouble(Reader.ReadElementString());
                    read[1] = true;
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// Used both for the list items and for LicenseTypeParameterSerializer; Value is kept as
        /// raw text.
        /// </summary>
        private ParameterValueSerializer Read6_ParameterValueSerializer(bool isNullable, bool checkType)
        {
            if (ReadNullAndCheckType(isNullable, checkType, id5_ParameterValueSerializer))
            {
                return null;
            }

            ParameterValueSerializer parameterValue = new ParameterValueSerializer();
            bool[] read = new bool[2];
            return ReadContent(parameterValue, ":Value, :ParameterType", () =>
            {
                if (!read[0] && IsElement(id15_Value))
                {
                    parameterValue.Value = Reader.ReadElementString();
                    read[0] = true;
                    return true;
                }
                if (!read[1] && IsElement(id16_ParameterType))
                {
                    // ParameterType is a nested element holding an IdString child, not plain text.
                    parameterValue.ParameterType = Read5_StatisticParameterType(false, true);
                    read[1] = true;
                    return true;
                }
                return false;
            });
        }

        private StatisticParameterType Read5_StatisticParameterType(bool isNullable, bool checkType)
        {
            if (ReadNullAndCheckType(isNullable, checkType, id17_StatisticParameterType))
            {
                return null;
            }

            StatisticParameterType parameterType;
            try
            {
                // Reflection with NonPublic binding lets this create a StatisticParameterType
                // whose parameterless constructor is not public.
                parameterType = (StatisticParameterType)Activator.CreateInstance(
                    typeof(StatisticParameterType),
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance,
                    null,
                    new object[0],
                    (CultureInfo)null);
            }
            catch (MissingMethodException)
            {
                // No parameterless constructor was found, so the error is rethrown in the
                // serializer's own exception form, naming the type.
                throw CreateInaccessibleConstructorException("global::PELMEDEX.Statistics.UI.DataModel.Parameters.StatisticParameterType");
            }
            catch (SecurityException)
            {
                // The constructor exists, but the caller lacks permission to invoke it.
                throw CreateCtorHasSecurityException("global::PELMEDEX.Statistics.UI.DataModel.Parameters.StatisticParameterType");
            }

            bool[] read = new bool[1];
            return ReadContent(parameterType, ":IdString", () =>
            {
                if (!read[0] && IsElement(id18_IdString))
                {
                    parameterType.IdString = Reader.ReadElementString();
                    read[0] = true;
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// Reads the statistic group: its id, expanded state, the list of statistic names,
        /// converter and comparer type names as text, and an optional attached-value container.
        /// </summary>
        private StatisticGroupSerializer Read4_StatisticGroupSerializer(bool isNullable, bool checkType)
        {
            if (ReadNullAndCheckType(isNullable, checkType, id3_StatisticGroupSerializer))
            {
                return null;
            }

            StatisticGroupSerializer group = new StatisticGroupSerializer();
            // Pre-creating the list means a group with no Statistics element still has an empty,
            // non-null list.
            if (group.Statistics == null)
            {
                group.Statistics = new List<string>();
            }

            bool[] read = new bool[6];
            return ReadContent(group, ":Id, :Expanded, :Statistics, :StatisticConverterType, :StatisticComparerType, :AdditionalInfoContainer", () =>
            {
                if (!read[0] && IsElement(id13_Id))
                {
                    group.Id = Reader.ReadElementString();
                    read[0] = true;
                    return true;
                }
                if (!read[1] && IsElement(id19_Expanded))
                {
                    // XmlConvert.ToBoolean accepts "true", "false", "1" and "0"; any other text
                    // throws.
                    group.Expanded = XmlConvert.ToBoolean(Reader.ReadElementString());
                    read[1] = true;
                    return true;
                }
                if (IsElement(id20_Statistics))
                {
                    if (!ReadNull())
                    {
                        if (group.Statistics == null)
                        {
                            group.Statistics = new List<string>();
                        }
                        ReadList(group.Statistics, id21_string, ":string",
                            () => ReadNull() ? null : Reader.ReadElementString());
                    }
                    return true;
                }
                if (!read[3] && IsElement(id22_StatisticConverterType))
                {
                    group.StatisticConverterType = Reader.ReadElementString();
                    read[3] = true;
                    return true;
                }
                if (!read[4] && IsElement(id23_StatisticComparerType))
                {
                    group.StatisticComparerType = Reader.ReadElementString();
                    read[4] = true;
                    return true;
                }
                if (!read[5] && IsElement(id24_AdditionalInfoContainer))
                {
                    // If present, the element's xsi:type must name
                    // AttachedSerializationValueContainerOfStatistic; ReadNullAndCheckType
                    // enforces this.
                    group.AdditionalInfoContainer = Read3_Item(false, true);
                    read[5] = true;
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// Reads a container whose only member is a list of key/type/value entries; repeated
        /// AdditionalInfoContainers elements append to the same list.
        /// </summary>
        private AttachedSerializationValueContainer<Statistic> Read3_Item(bool isNullable, bool checkType)
        {
            if (ReadNullAndCheckType(isNullable, checkType, id25_Item))
            {
                return null;
            }

            AttachedSerializationValueContainer<Statistic> container = new AttachedSerializationValueContainer<Statistic>();
            if (container.AdditionalInfoContainers == null)
            {
                container.AdditionalInfoContainers = new List<AttachedSerializationValue>();
            }

            return ReadContent(container, ":AdditionalInfoContainers", () =>
            {
                if (IsElement(id26_AdditionalInfoContainers))
                {
                    if (!ReadNull())
                    {
                        if (container.AdditionalInfoContainers == null)
                        {
                            container.AdditionalInfoContainers = new List<AttachedSerializationValue>();
                        }
                        ReadList(container.AdditionalInfoContainers, id27_AttachedSerializationValue, ":AttachedSerializationValue",
                            () => Read2_AttachedSerializationValue(true, true));
                    }
                    return true;
                }
                return false;
            });
        }

        private AttachedSerializationValue Read2_AttachedSerializationValue(bool isNullable, bool checkType)
        {
            if (ReadNullAndCheckType(isNullable, checkType, id27_AttachedSerializationValue))
            {
                return null;
            }

            // Key, Type and Value are all kept as raw strings; Value reuses the same atomized name
            // as ParameterValueSerializer's Value.
            AttachedSerializationValue value = new AttachedSerializationValue();
            bool[] read = new bool[3];
            return ReadContent(value, ":Key, :Type, :Value", () =>
            {
                if (!read[0] && IsElement(id28_Key))
                {
                    value.Key = Reader.ReadElementString();
                    read[0] = true;
                    return true;
                }
                if (!read[1] && IsElement(id29_Type))
                {
                    value.Type = Reader.ReadElementString();
                    read[1] = true;
                    return true;
                }
                if (!read[2] && IsElement(id15_Value))
                {
                    value.Value = Reader.ReadElementString();
                    read[2] = true;
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// Determines whether the reader is positioned on the given element in the empty namespace.
        /// </summary>
        private bool IsElement(string localName)
        {
            // Reference equality works because XmlReader returns names atomized in its NameTable,
            // and InitIDs added these strings to that same table, so equal names are the same
            // instance; this avoids character-by-character comparisons.
            return (object)Reader.LocalName == (object)localName && (object)Reader.NamespaceURI == (object)id2_Item;
        }

        /// <summary>
        /// Reads the xsi:type and xsi:nil of the current element and verifies the type.
        /// </summary>
        /// <returns>true if the element is nil</returns>
        private bool ReadNullAndCheckType(bool isNullable, bool checkType, string typeName)
        {
            // GetXsiType reads the xsi:type attribute of the current element and gives null when
            // there is none.
            XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = ReadNull();
            }
            // An explicit xsi:type must name exactly this type in the empty namespace. For
            // example, xsi:type="Other" on a ColumnWidth element throws, so derived types are not
            // accepted.
            if (xsiType != null &&
                ((object)xsiType.Name != (object)typeName || (object)xsiType.Namespace != (object)id2_Item))
            {
                throw CreateUnknownTypeException(xsiType);
            }
            return isNull;
        }

        /// <summary>
        /// Skips the attributes of the current element and reads its child elements.
        /// </summary>
        /// <param name="target">The object being filled</param>
        /// <param name="expectedMembers">The names reported for unknown nodes</param>
        /// <param name="readMember">Reads the current child element; returns false if it is not known</param>
        private T ReadContent<T>(T target, string expectedMembers, Func<bool> readMember)
        {
            // The attribute pass runs before any child is read; namespace declarations are
            // skipped, and every other attribute goes to UnknownNode instead of being stored.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(target);
                }
            }
            // This returns the reader from the last attribute to the element itself, so
            // IsEmptyElement and ReadStartElement act on the element.
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                // A self-closing element such as <ColumnWidth/> yields the target with its
                // defaults, and Skip moves past it.
                Reader.Skip();
                return target;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = ReaderCount;
            // The loop stops at the closing tag or at the end of input, so a truncated document
            // ends the loop instead of spinning.
            while (Reader.NodeType != XmlNodeType.EndElement && Reader.NodeType != XmlNodeType.None)
            {
                // Text nodes, and elements the lambda does not recognise, go to UnknownNode, which
                // consumes them so the loop keeps moving.
                if (Reader.NodeType != XmlNodeType.Element || !readMember())
                {
                    UnknownNode(target, expectedMembers);
                }
                Reader.MoveToContent();
                // Lets the base class notice an iteration that did not advance the reader, which
                // would otherwise loop forever.
                CheckReaderCount(ref whileIterations, ref readerCount);
            }
            // ReadEndElement consumes the parent's closing tag, leaving the reader on the sibling
            // that follows.
            ReadEndElement();
            return target;
        }

        /// <summary>
        /// Reads the items of a list element.
        /// </summary>
        private void ReadList<T>(List<T> list, string itemName, string expectedItem, Func<T> readItem)
        {
            // Fills a list from the child elements named itemName, adding them in document order;
            // an empty list element leaves the list as it is.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = ReaderCount;
            while (Reader.NodeType != XmlNodeType.EndElement && Reader.NodeType != XmlNodeType.None)
            {
                // Only children named itemName in the empty namespace become items; anything else
                // is reported with the expected item name.
                if (Reader.NodeType == XmlNodeType.Element && IsElement(itemName))
                {
                    if (list == null)
                    {
                        Reader.Skip();
                    }
                    else
                    {
                        // readItem may return null for an item marked xsi:nil, and that null is
                        // added as an entry.
                        list.Add(readItem());
                    }
                }
                else
                {
                    UnknownNode(null, expectedItem);
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations, ref readerCount);
            }
            ReadEndElement();
        }

        /// <inheritdoc/>
        protected override void InitCallbacks()
        {
        }

        /// <inheritdoc/>
        protected override void InitIDs()
        {
            // Each name is added to Reader.NameTable, so the returned instance is the one the
            // reader will hand back for matching names; IsElement's reference checks depend on
            // this.
            id20_Statistics = Reader.NameTable.Add("Statistics");
            id23_StatisticComparerType = Reader.NameTable.Add("StatisticComparerType");
            id15_Value = Reader.NameTable.Add("Value");
            id4_SerializableParameterValues = Reader.NameTable.Add("SerializableParameterValues");
            id3_StatisticGroupSerializer = Reader.NameTable.Add("StatisticGroupSerializer");
            id16_ParameterType = Reader.NameTable.Add("ParameterType");
            id19_Expanded = Reader.NameTable.Add("Expanded");
            id8_ColumnWidth = Reader.NameTable.Add("ColumnWidth");
            id12_Direction = Reader.NameTable.Add("Direction");
            id1_Item = Reader.NameTable.Add("LicenseStatistics_PersistenceModel");
            id5_ParameterValueSerializer = Reader.NameTable.Add("ParameterValueSerializer");
            id26_AdditionalInfoContainers = Reader.NameTable.Add("AdditionalInfoContainers");
            id9_SortDirectionAndIndex = Reader.NameTable.Add("SortDirectionAndIndex");
            id28_Key = Reader.NameTable.Add("Key");
            id14_Width = Reader.NameTable.Add("Width");
            id27_AttachedSerializationValue = Reader.NameTable.Add("AttachedSerializationValue");
            // The empty-namespace atom, used by IsElement and ReadNullAndCheckType as the only
            // accepted namespace.
            id2_Item = Reader.NameTable.Add("");
            id18_IdString = Reader.NameTable.Add("IdString");
            id7_ColumnWidths = Reader.NameTable.Add("ColumnWidths");
            id11_ColumnIndex = Reader.NameTable.Add("ColumnIndex");
            id6_LicenseTypeParameterSerializer = Reader.NameTable.Add("LicenseTypeParameterSerializer");
            id29_Type = Reader.NameTable.Add("Type");
            id24_AdditionalInfoContainer = Reader.NameTable.Add("AdditionalInfoContainer");
            id21_string = Reader.NameTable.Add("string");
            id25_Item = Reader.NameTable.Add("AttachedSerializationValueContainerOfStatistic");
            id13_Id = Reader.NameTable.Add("Id");
            id10_ColumnSortDirectionAndIndex = Reader.NameTable.Add("ColumnSortDirectionAndIndex");
            id17_StatisticParameterType = Reader.NameTable.Add("StatisticParameterType");
            id22_StatisticConverterType = Reader.NameTable.Add("StatisticConverterType");
        }

        #endregion
    }

    /// <summary>
    /// Base serializer that supplies the reader and writer for the license statistics model.
    /// </summary>
    internal abstract class XmlSerializer1462108576 : XmlSerializer
    {
        /// <inheritdoc/>
        protected override XmlSerializationReader CreateReader()
        {
            // Each call creates a new reader, so its interned-name fields are not shared between
            // deserializations.
            return new XmlSerializationReaderLicenseStatistics_PersistenceModel462108576();
        }

        /// <inheritdoc/>
        protected override XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterLicenseStatistics_PersistenceModel462108576();
        }
    }

    /// <summary>
    /// Serializes and deserializes a <see cref="LicenseStatistics_PersistenceModel"/>.
    /// </summary>
    internal sealed class LicenseStatistics_PersistenceModelSerializer : XmlSerializer1462108576
    {
        /// <inheritdoc/>
        public override bool CanDeserialize(XmlReader xmlReader)
        {
            // Only the root element's name and empty namespace are checked, not its contents.
            return xmlReader.IsStartElement("LicenseStatistics_PersistenceModel", "");
        }

        /// <inheritdoc/>
        protected override void Serialize(object objectToSerialize, XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterLicenseStatistics_PersistenceModel462108576)writer).Write11_Item(objectToSerialize);
        }

        /// <inheritdoc/>
        protected override object Deserialize(XmlSerializationReader reader)
        {
            // The cast relies on the reader having come from CreateReader; Read11_Item returns
            // null when no root element is found.
            return ((XmlSerializationReaderLicenseStatistics_PersistenceModel462108576)reader).Read11_Item();
        }
    }
}

/*
 * Writes a LicenseStatistics_PersistenceModel as an XML document by walking its object graph, with
 * one write method per type. Write11_Item is the entry point: it starts the document and hands the
 * root to Write10_Item. Write10_Item writes the statistic group, the parameter list, the license
 * type parameter, the column widths and the sort state in that fixed order, passing each nested
 * object to its own method. Every per-type method follows one pattern: handle null, demand the
 * exact declared type unless an xsi:type is requested, open the element, write the children, then
 * close it. All elements here use the empty namespace.
 */
using PELMEDEX.Statistics.UI.DataModel.Parameters;
using PELMEDEX.Statistics.UI.DataModel.Serialization;
using System.Xml.Serialization;

namespace PELMEDEX.Supervisor.SystemStats.Module
{
    /// <summary>
    /// The output target and text escaping come from the base XmlSerializationWriter. This class
    /// only decides element names, their order and how nulls and types are handled.
    /// </summary>
    internal class XmlSerializationWriterLicenseStatistics_PersistenceModel462108576 : XmlSerializationWriter
    {
        /// <summary>
        /// Entry point for one root object. A null root still yields a document holding a single
        /// nil LicenseStatistics_PersistenceModel element.
        /// </summary>
        public void Write11_Item(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteNullTagLiteral(@"LicenseStatistics_PersistenceModel", @"");
                return;
            }
            // Marks the next element as the document root, so namespace declarations the base
            // writer adds go on it.
            TopLevelElement();
            // The cast throws for an object of an unrelated type. A derived instance passes the
            // cast but is rejected by the exact-type check in Write10_Item, because needType is
            // false.
            Write10_Item(@"LicenseStatistics_PersistenceModel", @"", ((LicenseStatistics_PersistenceModel)o), true, false);
        }

        /// <summary>
        /// n and ns are the element name and namespace. isNullable decides whether a null writes an
        /// xsi:nil element or nothing at all. needType adds an xsi:type attribute instead of
        /// running the exact-type check. Every WriteN method below shares this parameter contract.
        /// </summary>
        void Write10_Item(string n, string ns, LicenseStatistics_PersistenceModel o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                // When isNullable is false, a null object leaves no element at all.
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // Only the exact type is accepted. A subclass instance throws through
            // CreateUnknownTypeException, since only this type's element layout is written here.
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t == typeof(LicenseStatistics_PersistenceModel))
                {
                }
                else
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            // Passing o here and again to WriteEndElement(o) lets the base writer track the object
            // while its element is open, which is how it detects circular references.
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"LicenseStatistics_PersistenceModel", @"");
            // Single nested objects are written with isNullable false, so a null
            // StatisticGroupSerializer produces no element rather than a nil one.
            Write4_StatisticGroupSerializer(@"StatisticGroupSerializer", @"", ((StatisticGroupSerializer)o.@StatisticGroupSerializer), false, false);
            System.Collections.Generic.List<ParameterValueSerializer> a9 = ((System.Collections.Generic.List<ParameterValueSerializer>)o.@SerializableParameterValues);
            // A null list is omitted entirely, while an empty list still yields an empty
            // SerializableParameterValues wrapper. The two cases therefore remain distinct in the
            // output.
            if (a9 != null)
            {
                WriteStartElement(@"SerializableParameterValues", @"", null, false);
                for (int ia = 0; ia < ((System.Collections.ICollection)a9).Count; ia++)
                {
                    // Items are written as nullable, so a null entry becomes a nil
                    // ParameterValueSerializer element and later items keep their positions.
                    Write6_ParameterValueSerializer(@"ParameterValueSerializer", @"", ((ParameterValueSerializer)a9[ia]), true, false);
                }
                WriteEndElement();
            }

            // Reuses the ParameterValueSerializer layout under the element name
            // LicenseTypeParameterSerializer.
            Write6_ParameterValueSerializer(@"LicenseTypeParameterSerializer", @"", ((ParameterValueSerializer)o.@LicenseTypeParameterSerializer), false, false);
            System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth> a12 = ((System.Collections.Generic.List<global::PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth>)o.@ColumnWidths);
            // Same rule as the parameter list: a null list is left out, and an empty list gives an
            // empty ColumnWidths element.
            if (a12 != null)
            {
                WriteStartElement(@"ColumnWidths", @"", null, false);
                for (int ie = 0; ie < ((System.Collections.ICollection)a12).Count; ie++)
                {
                    Write7_ColumnWidth(@"ColumnWidth", @"", ((global::PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth)a12[ie]), true, false);
                }
                WriteEndElement();
            }
            // The sort state comes last and, like the other single children, is skipped when null.
            Write9_ColumnSortDirectionAndIndex(@"SortDirectionAndIndex", @"", ((global::PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnSortDirectionAndIndex)o.@SortDirectionAndIndex), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the sort column and direction. For example, index 2 sorted descending gives
        /// &lt;ColumnIndex&gt;2&lt;/ColumnIndex&gt;&lt;Direction&gt;Descending&lt;/Direction&gt;.
        /// </summary>
        void Write9_ColumnSortDirectionAndIndex(string n, string ns, global::PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnSortDirectionAndIndex o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t == typeof(global::PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnSortDirectionAndIndex))
                {
                }
                else
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ColumnSortDirectionAndIndex", @"");
            // XmlConvert produces culture-invariant text. The Raw variant writes it unescaped,
            // since a number contains no characters needing escaping.
            WriteElementStringRaw(@"ColumnIndex", @"", System.Xml.XmlConvert.ToString((int)((int)o.@ColumnIndex)));
            WriteElementString(@"Direction", @"", Write8_ListSortDirection(((global::System.ComponentModel.ListSortDirection)o.@Direction)));
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps each ListSortDirection member to its name. Any other value, such as an integer 5
        /// cast to the enum, throws an exception carrying "5" in invariant culture and the enum's
        /// type name.
        /// </summary>
        string Write8_ListSortDirection(global::System.ComponentModel.ListSortDirection v)
        {
            string s = null;
            switch (v)
            {
                case global::System.ComponentModel.ListSortDirection.@Ascending: s = @"Ascending"; break;
                case global::System.ComponentModel.ListSortDirection.@Descending: s = @"Descending"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"System.ComponentModel.ListSortDirection");
            }
            return s;
        }

        /// <summary>
        /// Writes Id as escaped text and Width through XmlConvert, so 120.5 is written as 120.5
        /// whatever decimal separator the current culture uses.
        /// </summary>
        void Write7_ColumnWidth(string n, string ns, global::PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t == typeof(global::PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions.ColumnWidth))
                {
                }
                else
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ColumnWidth", @"");
            WriteElementString(@"Id", @"", ((global::System.String)o.@Id));
            WriteElementStringRaw(@"Width", @"", System.Xml.XmlConvert.ToString((global::System.Double)o.@Width));
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Value string first, then the parameter type as a non-nullable child, which is
        /// dropped when null.
        /// </summary>
        void Write6_ParameterValueSerializer(string n, string ns, ParameterValueSerializer o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t == typeof(ParameterValueSerializer))
                {
                }
                else
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ParameterValueSerializer", @"");
            WriteElementString(@"Value", @"", ((global::System.String)o.@Value));
            Write5_StatisticParameterType(@"ParameterType", @"", ((global::PELMEDEX.Statistics.UI.DataModel.Parameters.StatisticParameterType)o.ParameterType), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// The parameter type appears in the XML only as its IdString.
        /// </summary>
        void Write5_StatisticParameterType(string n, string ns, global::PELMEDEX.Statistics.UI.DataModel.Parameters.StatisticParameterType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t == typeof(global::PELMEDEX.Statistics.UI.DataModel.Parameters.StatisticParameterType))
                {
                }
                else
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"StatisticParameterType", @"");
            WriteElementString(@"IdString", @"", ((global::System.String)o.@IdString));
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a statistic group in this order: Id, the Expanded flag as XmlConvert boolean text
        /// ("true" or "false"), the list of statistic strings, the converter and comparer type
        /// strings, and finally the additional info container.
        /// </summary>
        void Write4_StatisticGroupSerializer(string n, string ns, StatisticGroupSerializer o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t == typeof(StatisticGroupSerializer))
                {
                }
                else
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"StatisticGroupSerializer", @"");
            WriteElementString(@"Id", @"", ((global::System.String)o.@Id));
            WriteElementStringRaw(@"Expanded", @"", System.Xml.XmlConvert.ToString((global::System.Boolean)o.@Expanded));
            System.Collections.Generic.List<string> a6 = ((System.Collections.Generic.List<string>)o.@Statistics);
            if (a6 != null)
            {
                WriteStartElement(@"Statistics", @"", null, false);
                for (int i7 = 0; i7 < ((System.Collections.ICollection)a6).Count; i7++)
                {
                    // WriteNullableStringLiteral writes a null entry as a nil string element, so
                    // the number of entries is kept.
                    WriteNullableStringLiteral(@"string", @"", ((System.String)a6[i7]));
                }
                WriteEndElement();
            }

            WriteElementString(@"StatisticConverterType", @"", ((global::System.String)o.@StatisticConverterType));
            WriteElementString(@"StatisticComparerType", @"", ((global::System.String)o.@StatisticComparerType));
            // The cast pins the container to the Statistic-specific generic type that Write3_Item
            // checks for exactly.
            Write3_Item(@"AdditionalInfoContainer", @"", ((AttachedSerializationValueContainer<PELMEDEX.Statistics.UI.DataModel.Statistic>)o.@AdditionalInfoContainer), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the container of attached values. When needType is true, the xsi:type name used
        /// is AttachedSerializationValueContainerOfStatistic.
        /// </summary>
        void Write3_Item(string n, string ns, AttachedSerializationValueContainer<global::PELMEDEX.Statistics.UI.DataModel.Statistic> o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t == typeof(AttachedSerializationValueContainer<global::PELMEDEX.Statistics.UI.DataModel.Statistic>))
                {
                }
                else
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AttachedSerializationValueContainerOfStatistic", @"");
            System.Collections.Generic.List<AttachedSerializationValue> a1 = ((System.Collections.Generic.List<AttachedSerializationValue>)o.@AdditionalInfoContainers);
            // A null AdditionalInfoContainers list is left out. Null items inside it become nil
            // AttachedSerializationValue elements.
            if (a1 != null)
            {
                WriteStartElement(@"AdditionalInfoContainers", @"", null, false);
                for (int i2 = 0; i2 < ((System.Collections.ICollection)a1).Count; i2++)
                {
                    Write2_AttachedSerializationValue(@"AttachedSerializationValue", @"", ((AttachedSerializationValue)a1[i2]), true, false);
                }
                WriteEndElement();
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Each attached value is written as three strings, Key, Type and Value, in that order with
        /// normal escaping.
        /// </summary>
        void Write2_AttachedSerializationValue(string n, string ns, AttachedSerializationValue o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t == typeof(AttachedSerializationValue))
                {
                }
                else
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AttachedSerializationValue", @"");
            WriteElementString(@"Key", @"", ((global::System.String)o.@Key));
            WriteElementString(@"Type", @"", ((global::System.String)o.@Type));
            WriteElementString(@"Value", @"", ((global::System.String)o.@Value));
            WriteEndElement(o);
        }

        /// <summary>
        /// Required override of the abstract base class. No callbacks are registered, because each
        /// type is written directly by the methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}

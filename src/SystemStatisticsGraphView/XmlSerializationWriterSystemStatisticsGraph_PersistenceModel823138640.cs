namespace PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView {
    using System.Xml.Serialization;
    
    
    
    /// <summary>
    /// Writes a SystemStatisticsGraph_PersistenceModel document. Element order here fixes the file
    /// layout a reader expects.
    /// </summary>
    internal class XmlSerializationWriterSystemStatisticsGraph_PersistenceModel823138640 : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null model is written as a root carrying xsi:nil rather than as an empty document.
        /// </summary>
        public void Write10_Item(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteNullTagLiteral(@"SystemStatisticsGraph_PersistenceModel", @"");
                return;
            }
            TopLevelElement();
            this.Write9_Item(@"SystemStatisticsGraph_PersistenceModel", @"", ((PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView.SystemStatisticsGraph_PersistenceModel)(o)), true, false);
        }
        
        /// <summary>
        /// needType is false from the top-level call, so a subclass instance throws instead of
        /// being written under an xsi:type.
        /// </summary>
        private void Write9_Item(string n, string ns, PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView.SystemStatisticsGraph_PersistenceModel o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView.SystemStatisticsGraph_PersistenceModel))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(@"SystemStatisticsGraph_PersistenceModel", @"");
            }
            // A null StatisticGroups list omits the element entirely, while an empty list writes
            // an empty <StatisticGroups/>. A reader can tell the two apart.
            System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer> a = o.StatisticGroups;
            int ia;
            if ((a != null)) {
                WriteStartElement(@"StatisticGroups", @"", null, false);
                for (ia = 0; (ia < a.Count); ia = (ia + 1)) {
                    // Null entries become nil elements, since isNullable is passed as true.
                    this.Write4_StatisticGroupSerializer(@"StatisticGroupSerializer", @"", ((PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer)(a[ia])), true, false);
                }
                WriteEndElement();
            }
            System.Collections.Generic.List<System.Int32> b = o.StatisticColors;
            if ((b != null)) {
                WriteStartElement(@"StatisticColors", @"", null, false);
                for (int ib = 0; (ib < b.Count); ib = (ib + 1)) {
                    // Colours are written as plain Int32 values in list order, for example
                    // -16777216 becomes "-16777216".
                    WriteElementStringRaw(@"int", @"", System.Xml.XmlConvert.ToString(((int)(b[ib]))));
                }
                WriteEndElement();
            }
            // Enum values are written by name, not by number, so renaming a member breaks files
            // that were already saved.
            WriteElementString(@"ChartType", @"", this.Write6_ChartType(o.ChartType));
            WriteElementString(@"LineChartTimeSpan", @"", this.Write7_LineChartTimeSpan(o.LineChartTimeSpan));
            WriteElementString(@"LegendPosition", @"", this.Write8_LegendPosition(o.LegendPosition));
            WriteElementStringRaw(@"ShowLegend", @"", System.Xml.XmlConvert.ToString(((bool)(o.ShowLegend))));
            WriteElementStringRaw(@"ShowValues", @"", System.Xml.XmlConvert.ToString(((bool)(o.ShowValues))));
            WriteElementStringRaw(@"ShowLabels", @"", System.Xml.XmlConvert.ToString(((bool)(o.ShowLabels))));
            WriteElementStringRaw(@"Background", @"", System.Xml.XmlConvert.ToString(((int)(o.Background))));
            WriteElementStringRaw(@"GridColor", @"", System.Xml.XmlConvert.ToString(((int)(o.GridColor))));
            WriteElementStringRaw(@"TitleColor", @"", System.Xml.XmlConvert.ToString(((int)(o.TitleColor))));
            WriteElementStringRaw(@"ShowTitle", @"", System.Xml.XmlConvert.ToString(((bool)(o.ShowTitle))));
            WriteElementStringRaw(@"UseCustomTitle", @"", System.Xml.XmlConvert.ToString(((bool)(o.UseCustomTitle))));
            // WriteElementString writes nothing when the string is null, so a null CustomTitle or
            // TitleFont leaves no element in the output.
            WriteElementString(@"CustomTitle", @"", ((string)(o.CustomTitle)));
            WriteElementString(@"TitleFont", @"", ((string)(o.TitleFont)));
            // XmlConvert writes doubles culture-invariantly in round-trip form, for example 12.5
            // becomes "12.5".
            WriteElementStringRaw(@"TitleFontSize", @"", System.Xml.XmlConvert.ToString(((double)(o.TitleFontSize))));
            WriteElementStringRaw(@"AutoScale", @"", System.Xml.XmlConvert.ToString(((bool)(o.AutoScale))));
            WriteElementStringRaw(@"Maximum", @"", System.Xml.XmlConvert.ToString(((double)(o.Maximum))));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps each LegendPosition member to its name. Any value outside Bottom, Right and Left,
        /// such as a cast integer, throws.
        /// </summary>
        private string Write8_LegendPosition(PELMEDEX.Statistics.UI.Charts.LegendPosition v) {
            string s = null;
            switch (v) {
                case PELMEDEX.Statistics.UI.Charts.LegendPosition.Bottom:
                    s = @"Bottom";
                    break;
                case PELMEDEX.Statistics.UI.Charts.LegendPosition.Right:
                    s = @"Right";
                    break;
                case PELMEDEX.Statistics.UI.Charts.LegendPosition.Left:
                    s = @"Left";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"PELMEDEX.Statistics.UI.Charts.LegendPosition");
            }
            return s;
        }
        
        /// <summary>
        /// Names keep their leading underscore, for example _5Minutes, because the element text is
        /// the member name exactly.
        /// </summary>
        private string Write7_LineChartTimeSpan(PELMEDEX.Statistics.UI.Charts.LineChartTimeSpan v) {
            string s = null;
            switch (v) {
                case PELMEDEX.Statistics.UI.Charts.LineChartTimeSpan._5Minutes:
                    s = @"_5Minutes";
                    break;
                case PELMEDEX.Statistics.UI.Charts.LineChartTimeSpan._30Minutes:
                    s = @"_30Minutes";
                    break;
                case PELMEDEX.Statistics.UI.Charts.LineChartTimeSpan._4Hours:
                    s = @"_4Hours";
                    break;
                case PELMEDEX.Statistics.UI.Charts.LineChartTimeSpan._8Hours:
                    s = @"_8Hours";
                    break;
                case PELMEDEX.Statistics.UI.Charts.LineChartTimeSpan._24Hours:
                    s = @"_24Hours";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"PELMEDEX.Statistics.UI.Charts.LineChartTimeSpan");
            }
            return s;
        }
        
        /// <summary>
        /// Every ChartType member, None included, has a name here. Values not listed throw on
        /// write.
        /// </summary>
        private string Write6_ChartType(PELMEDEX.Statistics.UI.Charts.ChartType v) {
            string s = null;
            switch (v) {
                case PELMEDEX.Statistics.UI.Charts.ChartType.None:
                    s = @"None";
                    break;
                case PELMEDEX.Statistics.UI.Charts.ChartType.Column:
                    s = @"Column";
                    break;
                case PELMEDEX.Statistics.UI.Charts.ChartType.Bar:
                    s = @"Bar";
                    break;
                case PELMEDEX.Statistics.UI.Charts.ChartType.Line:
                    s = @"Line";
                    break;
                case PELMEDEX.Statistics.UI.Charts.ChartType.Pie:
                    s = @"Pie";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"PELMEDEX.Statistics.UI.Charts.ChartType");
            }
            return s;
        }
        
        /// <summary>
        /// Writes a statistic group: Id, Expanded, its Statistics names, converter and comparer
        /// type names, and extra attached values.
        /// </summary>
        private void Write4_StatisticGroupSerializer(string n, string ns, PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(PELMEDEX.Statistics.UI.DataModel.Serialization.StatisticGroupSerializer))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(@"StatisticGroupSerializer", @"");
            }
            WriteElementString(@"Id", @"", ((string)(o.Id)));
            WriteElementStringRaw(@"Expanded", @"", System.Xml.XmlConvert.ToString(((bool)(o.Expanded))));
            System.Collections.Generic.List<string> a = o.Statistics;
            if ((a != null)) {
                WriteStartElement(@"Statistics", @"", null, false);
                for (int ia = 0; (ia < a.Count); ia = (ia + 1)) {
                    // A null name is written as a nil <string> element, so the list keeps its
                    // positions.
                    WriteNullableStringLiteral(@"string", @"", ((string)(a[ia])));
                }
                WriteEndElement();
            }
            WriteElementString(@"StatisticConverterType", @"", ((string)(o.StatisticConverterType)));
            WriteElementString(@"StatisticComparerType", @"", ((string)(o.StatisticComparerType)));
            // isNullable is false here, so a null container writes nothing at all rather than a
            // nil element.
            this.Write3_Item(@"AdditionalInfoContainer", @"", o.AdditionalInfoContainer, false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the attached values for the Statistic type. The xsi:type name flattens the
        /// generic type to AttachedSerializationValueContainerOfStatistic.
        /// </summary>
        private void Write3_Item(string n, string ns, PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValueContainer<PELMEDEX.Statistics.UI.DataModel.Statistic> o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValueContainer<PELMEDEX.Statistics.UI.DataModel.Statistic>))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(@"AttachedSerializationValueContainerOfStatistic", @"");
            }
            System.Collections.Generic.List<PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue> a = o.AdditionalInfoContainers;
            if ((a != null)) {
                WriteStartElement(@"AdditionalInfoContainers", @"", null, false);
                for (int ia = 0; (ia < a.Count); ia = (ia + 1)) {
                    this.Write2_AttachedSerializationValue(@"AttachedSerializationValue", @"", ((PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue)(a[ia])), true, false);
                }
                WriteEndElement();
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one key, type and value triple as strings. Any of the three that is null is
        /// omitted.
        /// </summary>
        private void Write2_AttachedSerializationValue(string n, string ns, PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(PELMEDEX.Statistics.UI.DataModel.Serialization.AttachedSerializationValue))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(@"AttachedSerializationValue", @"");
            }
            WriteElementString(@"Key", @"", ((string)(o.Key)));
            WriteElementString(@"Type", @"", ((string)(o.Type)));
            WriteElementString(@"Value", @"", ((string)(o.Value)));
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}

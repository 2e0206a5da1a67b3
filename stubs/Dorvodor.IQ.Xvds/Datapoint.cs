// Stand-in for Dorvodor.IQ.Xvds.Datapoint (the XVDS runtime): one value of a simulated module. Each
// datapoint is one object; refreshing updates it in place.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Values come from the vehicle file: a fixed Value, or a wave between Min and Max over Period
    /// seconds (enumerated datapoints step through their Enum values). Values are kept in metric
    /// units; English = metric * Factor + Offset. A written value replaces the file's value.
    /// </summary>
    public class Datapoint
    {
        private static readonly DateTime Start = DateTime.UtcNow;
        private readonly XElement definition;
        private readonly object syncRoot = new object();
        private readonly List<DatapointEnumeration> enumerations = new List<DatapointEnumeration>();
        private double? written;
        private string writtenText;

        internal Datapoint(Module module, uint id, XElement definition)
        {
            Module = module;
            Id = id;
            this.definition = definition;
            if (definition != null)
            {
                foreach (XElement e in definition.Elements("Enum"))
                {
                    enumerations.Add(new DatapointEnumeration(VehicleFile.Int(e, "Value", 0), VehicleFile.Text(e, "Text", string.Empty)));
                }
            }

            LongDescription = VehicleFile.Text(definition, "Description", definition == null ? string.Format("Datapoint {0}", id) : string.Empty);
            ShortDescription = VehicleFile.Text(definition, "Name", LongDescription);
            OemTag = VehicleFile.Text(definition, "OemTag", string.Empty);
            IsReadOnly = !VehicleFile.Bool(definition, "Writable", false);
            MetricUnits = VehicleFile.Text(definition, "Units", string.Empty);
            EnglishUnits = VehicleFile.Text(definition, "EnglishUnits", MetricUnits);
            Refresh();
        }

        public uint Id { get; private set; }
        public Module Module { get; private set; }
        public string LongDescription { get; private set; }
        public string ShortDescription { get; private set; }
        public string OemTag { get; private set; }
        public bool IsReadOnly { get; private set; }
        public string EnglishUnits { get; private set; }
        public string MetricUnits { get; private set; }
        public string Value { get; private set; }
        public string EnglishValue { get; private set; }
        public string MetricValue { get; private set; }
        public string EnglishValueMinimum { get; private set; }
        public string EnglishValueMaximum { get; private set; }
        public string MetricValueMinimum { get; private set; }
        public string MetricValueMaximum { get; private set; }

        public bool Subscribed
        {
            get { return Module.IsSubscribed(this); }
        }

        public IEnumerable<DatapointEnumeration> Enumerations
        {
            get { return enumerations.ToArray(); }
        }

        public string Units
        {
            get { return IsEnglish ? EnglishUnits : MetricUnits; }
        }

        public string ValueWithUnit
        {
            get
            {
                string value = Value;
                return string.IsNullOrEmpty(Units) || enumerations.Count > 0 ? value : string.Format("{0} {1}", value, Units);
            }
        }

        public string MinimumValue
        {
            get { return IsEnglish ? EnglishValueMinimum : MetricValueMinimum; }
        }

        public string MaximumValue
        {
            get { return IsEnglish ? EnglishValueMaximum : MetricValueMaximum; }
        }

        /// <summary>Name of the vehicle file's test script this datapoint runs (tests and parameters).</summary>
        internal string Script
        {
            get { return VehicleFile.Text(definition, "Script", null); }
        }

        internal XElement Definition
        {
            get { return definition; }
        }

        private bool IsEnglish
        {
            get { return Module.UnitType == UnitType.English; }
        }

        public void Subscribe()
        {
            Module.SubscribeDatapoints(new[] { this });
        }

        public void Unsubscribe()
        {
            Module.UnsubscribeDatapoints(new[] { this });
        }

        /// <summary>Reads the current value from the (simulated) module.</summary>
        public void UpdateAttributes(DatapointAttributes attributes)
        {
            Refresh();
        }

        public void UpdateDescriptions()
        {
        }

        public void UpdateEnumerations()
        {
        }

        internal void Write(string text)
        {
            lock (syncRoot)
            {
                double number;
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    written = IsEnglish && enumerations.Count == 0 ? (number - Offset) / Factor : number;
                    writtenText = null;
                }
                else
                {
                    written = null;
                    writtenText = text;
                }
            }

            Refresh();
        }

        internal void Refresh()
        {
            lock (syncRoot)
            {
                double factor = Factor;
                double offset = Offset;
                int decimals = VehicleFile.Int(definition, "Decimals", 0);
                double min = VehicleFile.Number(definition, "Min", double.NaN);
                double max = VehicleFile.Number(definition, "Max", double.NaN);
                bool range = !double.IsNaN(min) && !double.IsNaN(max);
                MetricValueMinimum = range ? Format(min, decimals) : string.Empty;
                MetricValueMaximum = range ? Format(max, decimals) : string.Empty;
                EnglishValueMinimum = range ? Format(min * factor + offset, decimals) : string.Empty;
                EnglishValueMaximum = range ? Format(max * factor + offset, decimals) : string.Empty;

                double? metric = written;
                string text = writtenText;
                if (metric == null && text == null)
                {
                    double period = VehicleFile.Number(definition, "Period", 0);
                    double phase = period > 0 ? ((DateTime.UtcNow - Start).TotalSeconds % period) / period : 0;
                    if (period > 0 && enumerations.Count > 0)
                    {
                        metric = enumerations[(int)(phase * enumerations.Count) % enumerations.Count].Value;
                    }
                    else if (period > 0 && range)
                    {
                        double triangle = phase < 0.5 ? phase * 2 : (1 - phase) * 2;
                        metric = min + (max - min) * triangle;
                    }
                    else
                    {
                        text = VehicleFile.Text(definition, "Value", definition == null ? "N/A" : string.Empty);
                        double number;
                        if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) && VehicleFile.Text(definition, "Factor", null) != null)
                        {
                            metric = number;
                            text = null;
                        }
                    }
                }

                if (text != null)
                {
                    Value = EnglishValue = MetricValue = text;
                    int index;
                    if (enumerations.Count > 0 && int.TryParse(text, out index))
                    {
                        Value = Describe(index, text);
                    }

                    return;
                }

                if (enumerations.Count > 0)
                {
                    EnglishValue = MetricValue = Format(metric.Value, 0);
                    Value = Describe((int)metric.Value, MetricValue);
                    return;
                }

                MetricValue = Format(metric.Value, decimals);
                EnglishValue = Format(metric.Value * factor + offset, decimals);
                Value = IsEnglish ? EnglishValue : MetricValue;
            }
        }

        private double Factor
        {
            get { return VehicleFile.Number(definition, "Factor", 1); }
        }

        private double Offset
        {
            get { return VehicleFile.Number(definition, "Offset", 0); }
        }

        private string Describe(int value, string fallback)
        {
            DatapointEnumeration e = enumerations.FirstOrDefault(o => o.Value == value);
            return e == null ? fallback : e.Description;
        }

        private static string Format(double value, int decimals)
        {
            return value.ToString("F" + decimals, CultureInfo.InvariantCulture);
        }
    }
}

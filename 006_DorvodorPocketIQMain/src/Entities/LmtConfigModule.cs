/*
 * Describes one vehicle module for XmlSerializer: an element of type Module, with each setting
 * written as an XML attribute.
 */
namespace Dorvodor.PocketIQ.Main.Entities
{
    using System.ComponentModel;
    using System.Xml.Serialization;
    using Dorvodor.IQ.Xvds;

    [XmlType("Module")]
    public class LmtConfigModule : LmtConfigItem, ILmtConfigModule
    {
        /// <summary>
        /// Sets the same values the DefaultValue attributes give, because XmlSerializer leaves out
        /// attributes equal to their DefaultValue when writing and leaves omitted attributes
        /// unchanged when reading.
        /// </summary>
        public LmtConfigModule()
        {
            ModuleId = 6;
            CanChannel = 1;
        }

        [XmlAttribute]
        [DefaultValue(6)]
        public int ModuleId { get; set; }

        [DefaultValue(Protocol.UNDEFINED)]
        [XmlAttribute]
        public Protocol Protocol { get; set; }

        [XmlAttribute]
        public string BinFile { get; set; }

        [XmlAttribute]
        public string EcuId { get; set; }

        [XmlAttribute]
        [DefaultValue(1)]
        public int CanChannel { get; set; }

        [DefaultValue(AutoIdScanMode.AID_SCAN_ALL)]
        [XmlAttribute]
        public AutoIdScanMode AutoIdScanMode { get; set; }
    }
}

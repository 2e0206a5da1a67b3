/*
 * Holds a vehicle's modules as repeated Item elements for XmlSerializer and exposes them through
 * the interface type.
 */
namespace Dorvodor.PocketIQ.Main.Entities
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    [XmlType("Vehicle")]
    public class LmtConfigVehicle : LmtConfigItem,ILmtConfigVehicle
    {
        [XmlElement("Item")]
        public List<LmtConfigModule> ModulesImpl { get; set;}

        /// <summary>
        /// Builds a new list on each read, empty when ModulesImpl is null, so changes to it never
        /// reach ModulesImpl.
        /// </summary>
        [XmlIgnore]
        public List<ILmtConfigModule> Modules 
        {
            get
            {
                return (this.ModulesImpl ?? new List<LmtConfigModule>()).Select(mod => (ILmtConfigModule)mod).ToList();
            }
        }

    }
}

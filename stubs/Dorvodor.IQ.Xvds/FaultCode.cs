// Stand-in for Dorvodor.IQ.Xvds.FaultCode (the XVDS runtime): one fault of a simulated module. Each
// fault is one object; updates change it in place.
using System.Xml.Linq;

namespace Dorvodor.IQ.Xvds
{
    public class FaultCode
    {
        internal FaultCode(Module module, XElement definition)
        {
            Module = module;
            Definition = definition;
            Description = VehicleFile.Text(definition, "Description", string.Empty);
            FlashCode = new FaultCodeAttribute(VehicleFile.Text(definition, "FlashCode", string.Empty), VehicleFile.Text(definition, "FlashCodeType", "Flash code"));
            IdType = new FaultCodeAttribute(VehicleFile.Text(definition, "IdType", "SPN"), "Id type");
            Id = new FaultCodeAttribute(VehicleFile.Text(definition, "Id", string.Empty), "Id");
            Fmi = new FaultCodeAttribute(VehicleFile.Text(definition, "Fmi", string.Empty), "FMI");
            FmiDescription = new FaultCodeAttribute(VehicleFile.Text(definition, "FmiDescription", string.Empty), "FMI description");
            Occurrences = new FaultCodeAttribute(VehicleFile.Text(definition, "Occurrences", "1"), "Occurrences");
            IsActive = VehicleFile.Bool(definition, "Active", false);
            CanSelfClear = VehicleFile.Bool(definition, "CanSelfClear", false);
            GroupId = VehicleFile.Int(definition, "Group", 0);
            FaultId = VehicleFile.Int(definition, "FaultId", 0);
            Key = VehicleFile.Int(definition, "Key", 0);
        }

        public Module Module { get; private set; }
        public string Description { get; private set; }
        public FaultCodeAttribute FlashCode { get; private set; }
        public FaultCodeAttribute IdType { get; private set; }
        public FaultCodeAttribute Id { get; private set; }
        public FaultCodeAttribute Fmi { get; private set; }
        public FaultCodeAttribute FmiDescription { get; private set; }
        public FaultCodeAttribute Occurrences { get; private set; }
        public bool IsActive { get; private set; }
        public bool CanSelfClear { get; private set; }
        public int GroupId { get; private set; }
        public int FaultId { get; private set; }
        public int Key { get; private set; }

        internal XElement Definition { get; private set; }

        /// <summary>Clears this fault in the module.</summary>
        public void Clear()
        {
            Module.RemoveFaultCode(this);
        }

        internal void CountOccurrence()
        {
            int count;
            int.TryParse(Occurrences.Value, out count);
            Occurrences.Value = (count + 1).ToString();
        }
    }
}

/*
 * Keeps the list of diagnostic modules the UI shows, each paired with a description that carries
 * its active and inactive fault-code counts, and tracks which item is selected. The module data
 * comes from the injected XvdsClient. When ConnectionService reports a Bluetooth connection, the
 * vehicle's VIN and a short vehicle ID are read first, and then the items are rebuilt from the
 * modules that need GUI support, in a fixed priority order. Fault codes received later refresh the
 * description of the matching item, hidden child modules being folded into their parent. A change
 * to the Units setting updates every item's unit type. A rebuild and a fault-code update take the
 * same lock, so they do not run over each other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.IO;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC;
using Dorvodor.IQ.Common;

namespace Dorvodor.PocketIQ.Main.Services
{
    /// <summary>
    /// Provides module-related services.
    /// </summary>
    public class ModuleService
    {
        #region Public Events

        /// <summary>
        /// Raised only when a fault code changes an item's description text; the event argument
        /// carries that item.
        /// </summary>
        public event EventHandler<GenericEventArgs<ModuleItem>> ModuleItemChanged;

        /// <summary>
        /// Raised before the selected item is replaced, so handlers still read the old selection.
        /// </summary>
        public event EventHandler SelectedModuleItemChanging;

        public event EventHandler SelectedModuleItemChanged;

        #endregion

        #region Private Members

        private XvdsClient xvdsClient;

        private ConnectionService connectionService;

        /// <summary>
        /// Created lazily by ModuleItems and replaced as a whole by BuildModuleItems, never edited
        /// in place; a Serial connection sets it to null.
        /// </summary>
        private List<ModuleItem> moduleItems;

        private ModuleItem selectedModuleItem;

        /// <summary>
        /// Holds at most the last eight characters of the VIN, with characters that are invalid in
        /// file names replaced by '+'; null when no VIN was found.
        /// </summary>
        private string vehicleId;

        private string vin;

        /// <summary>
        /// Shared by BuildModuleItems and the fault-code handler, so a rebuild of moduleItems and a
        /// description update cannot interleave.
        /// </summary>
        private object lockObject;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the ModuleService with Dependency Injection.
        /// </summary>
        /// <remarks>
        /// This constructor will be the one used by the Dependency Injection container.
        /// Dependency Injection attributes must have the same RegisteredName as the service registration.
        /// </remarks>
        [InjectionConstructor]
        public ModuleService([ServiceDependency]XvdsClient xvdsClient, [ServiceDependency]ConnectionService connectionService)
        {
            this.xvdsClient = xvdsClient;
            // Each fault code the client reports leads to UpdateModuleItem for that code's module,
            // so the counts shown in descriptions follow new faults.
            this.xvdsClient.FaultCodeReceived += new FaultCodeReceivedEventHandler(xvdsClient_FaultCodeReceived);

            this.connectionService = connectionService;
            // A Bluetooth connection triggers the VIN lookup and the item rebuild; a Serial
            // connection clears them.
            this.connectionService.ConnectionTypeChanged += new EventHandler(connectionService_ConnectionTypeChanged);

            // Only the "Units" property is acted on, by pushing the new unit system into every
            // listed module.
            Settings.PropertyChanged += new PropertyChangedEventHandler(Settings_PropertyChanged);

            lockObject = new Object();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the list of modules, represented as module list items.
        /// </summary>
        public List<ModuleItem> ModuleItems
        {
            get 
            {
                // Returns a new empty list rather than null, both before the first build and after
                // a Serial connection has cleared the field.
                if (moduleItems == null)
                {
                    moduleItems = new List<ModuleItem>();
                }

                return moduleItems; 
            }
        }

        /// <summary>
        /// Gets or sets the currently selected module list item.
        /// </summary>
        public ModuleItem SelectedModuleItem
        {
            get 
            {
                return selectedModuleItem;
            }
            set 
            {
                // Assigning the same item again raises no events. Assignments made directly to the
                // field by the connection handler also skip both events.
                if (selectedModuleItem != value)
                {
                    OnSelectedModuleItemChanging(EventArgs.Empty);

                    selectedModuleItem = value;

                    OnSelectedModuleItemChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vehicle ID.
        /// </summary>
        public string VehicleId
        {
            get
            {
                return vehicleId;
            }
            set
            {
                vehicleId = value;
            }
        }

        /// <summary>
        /// Gets the VIN.
        /// </summary>
        public string Vin
        {
            get
            {
                return vin;
            }
        }

        /// <summary>
        /// Gets the displayed modules, which are modules that are visible (i.e. have a visible GUI).
        /// </summary>
        private IEnumerable<Module> DisplayedModules
        {
            get
            {
                // Lazy: modules are yielded only as the caller enumerates, and items or modules
                // that are null are skipped.
                foreach (ModuleItem moduleItem in ModuleItems)
                {
                    if (moduleItem != null && moduleItem.Module != null)
                    {
                        yield return moduleItem.Module;
                    }
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the engine module.
        /// </summary>
        /// <returns></returns>
        public Module GetEngineModule()
        {
            List<Module> list = null;

            // Only visible modules are searched. The rules below are tried one after another, and
            // the first module matching the earliest rule wins. For example, a visible module with
            // EcuId 0 on Jbus is returned even when a module with ModuleId 5 also exists.
            IEnumerable<Module> displayedModules = xvdsClient.Modules.Where(m => m.Visible) as IEnumerable<Module>;
            if (displayedModules != null)
            {
                list = displayedModules.Where(m => m.EcuId == 0 && m.Protocol == Protocol.Jbus).ToList<Module>();
                if (list != null && list.Count > 0)
                {
                    return list[0];
                }

                // Daimler Trucks
                list = displayedModules.Where(m => m.EcuId == 128 && m.Protocol == Protocol.Can).ToList<Module>();
                if (list != null && list.Count() > 0)
                {
                    return list[0];
                }

                // Daimler Trucks North America
                list = displayedModules.Where(m => m.ModuleId == 5).ToList<Module>();
                if (list != null && list.Count() > 0)
                {
                    return list[0];
                }

                // Caterpillar
                list = displayedModules.Where(m => m.EcuId == 0 && m.Protocol == Protocol.SpecialTable).ToList<Module>();
                if (list != null && list.Count() > 0)
                {
                    return list[0];
                }

                // Volvo Trucks
                list = displayedModules.Where(m => m.ModuleId == 7).ToList<Module>();
                if (list != null && list.Count() > 0)
                {
                    return list[0];
                }

                // Voith
                list = displayedModules.Where(m => m.Protocol == Protocol.UseProtocolIdInEcuId && m.EcuId == 2016).ToList<Module>();
                if (list != null && list.Count() > 0)
                {
                    return list[0];
                }

                // Cummins
                list = displayedModules.Where(m => (m.Protocol == Protocol.UseSpecifiedProtocol || m.Protocol == Protocol.Datalink || m.Protocol == Protocol.SpecialTable || m.Protocol == Protocol.CcdOrS_eJ1850 || m.Protocol == Protocol.DlcOrDlpMpp2) &&
                    m.EcuId == 16).ToList<Module>();
                if (list != null && list.Count() > 0)
                {
                    return list[0];
                }
            }

            // Reached when no visible module matches any rule.
            return null;
        }

        /// <summary>
        /// Returns the engine module item.
        /// </summary>
        /// <returns></returns>
        public ModuleItem GetEngineModuleItem()
        {
            // Searches the built items instead of the client's modules, applies only the first
            // four rules of GetEngineModule, and tests all four on each item before moving to the
            // next item. So list order, not rule order, decides the result: an item with ModuleId
            // 5 placed before a Jbus EcuId 0 item is returned first.
            foreach (ModuleItem moduleItem in ModuleItems)
            {
                if (moduleItem.Module.EcuId == 0 && moduleItem.Module.Protocol == Protocol.Jbus)
                {
                    return moduleItem;
                }

                if (moduleItem.Module.EcuId == 128 && moduleItem.Module.Protocol == Protocol.Can)
                {
                    return moduleItem;
                }

                if (moduleItem.Module.ModuleId == 5)
                {
                    return moduleItem;
                }

                if (moduleItem.Module.EcuId == 0 && moduleItem.Module.Protocol == Protocol.SpecialTable)
                {
                    return moduleItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the specification information for all modules.
        /// </summary>
        /// <returns></returns>
        public List<Datapoint> GetSpecifications()
        {
            List<Datapoint> datapoints = new List<Datapoint>();

            // Covers every module the client knows, visible or not, unlike GetTripData.
            foreach (Module module in xvdsClient.Modules)
            {
                List<Datapoint> newDatapoints = GetSpecifications(module);
                datapoints.AddRange(newDatapoints);
            }

            return datapoints;
        }

        /// <summary>
        /// Returns the specification information for the given module.
        /// </summary>
        /// <param name="module"></param>
        /// <returns></returns>
        public List<Datapoint> GetSpecifications(Module module)
        {
            List<Datapoint> datapoints = new List<Datapoint>();

            IList<Category> categories = module.GetCategories(CategoryType.Datapoint);
            foreach (Category category in categories)
            {
                // Datapoints are gathered from each datapoint category whose symbolic name begins
                // with "Vehicle Info", ignoring case.
                if (category.SymbolicName.StartsWith("Vehicle Info", StringComparison.OrdinalIgnoreCase))
                {
                    IList<Datapoint> newDatapoints = category.GetDatapoints(DatapointAttributes.Everything);
                    datapoints.AddRange(newDatapoints);
                }
            }

            return datapoints;
        }

        /// <summary>
        /// Returns the trip data information for all modules.
        /// </summary>
        /// <returns></returns>
        public List<Datapoint> GetTripData()
        {
            List<Datapoint> datapoints = new List<Datapoint>();
            // Only modules that need GUI support are queried, the same filter BuildModuleItems
            // uses.
            foreach (Module module in xvdsClient.Modules.Where(o => o.NeedsGuiSupport))
            {
                List<Datapoint> newDatapoints = GetTripData(module);
                // Modules whose command failed give an empty list and add nothing.
                if (newDatapoints != null && newDatapoints.Count > 0)
                {
                    datapoints.AddRange(newDatapoints);
                }
            }

            return datapoints;
        }

        /// <summary>
        /// Returns the trip data information for the given module.
        /// </summary>
        /// <param name="module"></param>
        /// <returns></returns>
        public List<Datapoint> GetTripData(Module module)
        {
            bool ok = false;
            // The trip values are refreshed on the module first; ok reports whether that command
            // succeeded.
            module.RunVehicleAppCommand(VehicleAppCommand.UpdateTripValues, ref ok);
            
            List<Datapoint> datapoints = new List<Datapoint>();
            // When the refresh fails, an empty list is returned and the categories are not read,
            // so values that were not refreshed are never returned.
            if (!ok)
            {
                return datapoints;
            }

            IList<Category> categories = module.GetCategories(CategoryType.Datapoint);
            foreach (Category category in categories)
            {
                // Only categories whose symbolic name starts with "TripData", ignoring case, add
                // datapoints.
                if (category.SymbolicName.StartsWith("TripData", StringComparison.OrdinalIgnoreCase))
                {
                    IList<Datapoint> newDatapoints = category.GetDatapoints(DatapointAttributes.Everything);
                    datapoints.AddRange(newDatapoints);
                }
            }

            return datapoints;
        }

        /// <summary>
        ///  Sets the vehicle identfier.
        /// </summary>
        private void RetrieveVehicleId()
        {
            // get VIN
            vin = GetVin();
            // With no VIN, the vehicle ID is cleared instead of keeping the value from an earlier
            // connection.
            if (string.IsNullOrEmpty(vin))
            {
                vehicleId = null;
                return;
            }

            // get unique portion from VIN
            if (vin.Length > 8)
            {
                // Keeps the last eight characters. For example, a 17-character VIN
                // "1ABCDEFGH12345678" gives "12345678".
                vehicleId = vin.Substring(vin.Length - 8, 8);

                // replace invalid file name characters with +
                List<char> invalidFileNameChars = new List<Char>(PathEx.GetInvalidFileNameChars());
                StringBuilder sb = new StringBuilder(vehicleId);
                // The ID is changed one character at a time, so its length stays the same; a '/'
                // at position 3 becomes '+' at position 3.
                for (int i = 0; i < sb.Length; i++)
                {
                    char c = sb[i];
                    if (invalidFileNameChars.Contains(c))
                    {
                        sb[i] = '+';
                    }
                }
                vehicleId = sb.ToString();
            }
            else
            {
                // A VIN of eight characters or fewer is used whole, and its characters are not
                // checked against the invalid file-name list.
                vehicleId = vin;
            }
        }

        /// <summary>
        /// Returns the VIN.
        /// </summary>
        /// <returns></returns>
        private string GetVin()
        {
            // One buffer is shared across all modules. It is emptied after a failed command, so
            // text left from one module cannot be returned for another.
            StringBuilder sbVin = new StringBuilder(255);

            // Modules are tried in the client's order, and the first one that yields a value ends
            // the search.
            foreach (Module module in xvdsClient.Modules)
            {
                // try retrieving from Get Engine ID first
                Datapoint serialNumberDp = module.GetDatapoint(Udi.GetEngineId);
                if (serialNumberDp != null)
                {
                    serialNumberDp.UpdateAttributes(DatapointAttributes.UnitValueSymbolicValue);
                    // An empty value and the placeholder texts "N/A" and "--" are treated as no
                    // engine ID, so the VIN command is tried next.
                    if (!string.IsNullOrEmpty(serialNumberDp.Value) && serialNumberDp.Value != "N/A" && serialNumberDp.Value != "--")
                    {
                        return serialNumberDp.Value;
                    }
                }

                // otherwise retrieve from VIN
                XvdsResult result = module.RunVehicleAppCommand(VehicleAppCommand.GetVin, sbVin);

                // if it failed, and it still wrote to the output buffer, clear it
                if (result != XvdsResult.Ok)
                {
                    // Clearing means a failed command can never return partial output, even if it
                    // wrote to the buffer.
                    sbVin.Remove(0, sbVin.Length);
                }

                // if something was written to the output buffer, return it
                if (sbVin.Length > 0)
                {
                    return sbVin.ToString();
                }
            }

            // Null means no module gave an engine ID or a VIN; RetrieveVehicleId then clears both
            // values.
            return null;
        }

        /// <summary>
        /// Recomputes the description of the item that shows the given module and raises
        /// ModuleItemChanged only if the text changed. The new text always comes from
        /// GetModuleName, i.e. Module.Name with counts, even for an item first named from the
        /// system-name datapoint.
        /// </summary>
        public void UpdateModuleItem(Module module)
        {
            // A hidden child has no item of its own, so its faults are shown on the parent's item;
            // the parent is found by ParentModuleId and FamilyIndex.
            if (module.ParentModuleId != 0 && !module.Visible)
            {
                Module parentModule = GetParentModule(module);
                if (parentModule != null)
                {
                    module = parentModule;
                }
            }

            // SingleOrDefault gives null when no item shows this module, for example before any
            // Bluetooth build, and throws if two items show the same module.
            ModuleItem moduleItem = ModuleItems.SingleOrDefault(m => m.Module == module);
            if (moduleItem != null)
            {
                string newDesc = GetModuleName(moduleItem.Module);
                if (moduleItem.Description != newDesc)
                {
                    moduleItem.Description = newDesc;
                    OnModuleItemChanged(new GenericEventArgs<ModuleItem>(moduleItem));
                }
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Copies nothing before the call: the null check and the call read the event field
        /// separately.
        /// </summary>
        protected virtual void OnModuleItemChanged(GenericEventArgs<ModuleItem> e)
        {
            if (ModuleItemChanged != null)
            {
                ModuleItemChanged(this, e);
            }
        }

        protected virtual void OnSelectedModuleItemChanging(EventArgs e)
        {
            if (SelectedModuleItemChanging != null)
            {
                SelectedModuleItemChanging(this, e);
            }
        }

        protected virtual void OnSelectedModuleItemChanged(EventArgs e)
        {
            if (SelectedModuleItemChanged != null)
            {
                SelectedModuleItemChanged(this, e);
            }
        }

        #endregion

        #region Private Methods

        private void connectionService_ConnectionTypeChanged(object sender, EventArgs e)
        {
            switch (connectionService.ConnectionType)
            {
                case ConnectionType.Bluetooth:
                    // The field is cleared directly, so no selection events are raised.
                    selectedModuleItem = null;

                    // retrieve new VIN
                    RetrieveVehicleId();

                    // build module items
                    BuildModuleItems();
                    break;
                case ConnectionType.Serial:
                    selectedModuleItem = null;
                    // The next read of ModuleItems yields a new empty list.
                    moduleItems = null;
                    break;
                case ConnectionType.None:
                default:
                    break;
            }
        }

        private void BuildModuleItems()
        {
            lock (lockObject)
            {
                // Only modules needing GUI support get items; they are ordered by SortModules and
                // then wrapped with their descriptions.
                IEnumerable<Module> displayedModules = xvdsClient.Modules.Where(module => module.NeedsGuiSupport);
                IEnumerable<Module> sortedModules = SortModules(displayedModules);
                moduleItems = GetModuleItems(sortedModules);
            }
        }

        private void Settings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Units":
                    foreach (ModuleItem moduleItem in ModuleItems)
                    {
                        if (moduleItem != null && moduleItem.Module != null)
                        {
                            // Metric maps to Si and Standard to English; any other unit value
                            // leaves the module's unit type unchanged.
                            switch (Settings.Units)
                            {
                                case UnitOfMeasure.Metric:
                                    moduleItem.Module.UnitType = UnitType.Si;
                                    break;
                                case UnitOfMeasure.Standard:
                                    moduleItem.Module.UnitType = UnitType.English;
                                    break;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        private void xvdsClient_FaultCodeReceived(object sender, FaultCodeReceivedEventArgs e)
        {
            // Uses the same lock as BuildModuleItems, so the update does not run while moduleItems
            // is being replaced.
            lock (lockObject)
            {
                // update the corresponding module item
                UpdateModuleItem(e.FaultCode.Module);
            }
        }

        /// <summary>
        /// Uses the instance description when there is one, otherwise the plain module Name without
        /// fault counts.
        /// </summary>
        public string GetModuleDescription(Module module)
        {
            if (module == null)
                throw new ArgumentNullException("module");

            string instanceDescription = GetModuleInstanceDescription(module);
            if (string.IsNullOrEmpty(instanceDescription))
            {
                return module.Name;
            }

            return instanceDescription;
        }

        public string GetModuleInstanceDescription(Module module)
        {
            if (module == null)
                throw new ArgumentNullException("module");

            // Returns null when the module has no system-name datapoint, which makes callers use
            // the module name instead.
            Datapoint datapoint = module.GetDatapoint(Udi.ModuleSystemName);
            if (datapoint != null)
            {
                // Refreshes the value before it is read, so the text shows the module's current
                // system name.
                datapoint.UpdateAttributes(DatapointAttributes.UnitValueSymbolicValue);
                List<FaultCode> faultCodes = GetModuleFaultCodes(module);
                int activeCount = faultCodes.Where(f => f.IsActive).Count();
                int inactiveCount = faultCodes.Where(f => !f.IsActive).Count();

                // For example, a system name "Engine" with 2 active and 3 inactive fault codes
                // gives "Engine (2/3)". The counts include hidden children when the module is a
                // parent.
                return string.Format("{0} ({1}/{2})", datapoint.Value, activeCount, inactiveCount);
            }
            
            return null;
        }

        private List<ModuleItem> GetModuleItems(IEnumerable<Module> modules)
        {
            List<ModuleItem> list = new List<ModuleItem>();
            if (modules != null)
            {
                foreach (Module module in modules)
                {
                    // Each item starts with the instance description and uses the Name-based text
                    // only when that is null or empty.
                    string name = GetModuleInstanceDescription(module);
                    if (string.IsNullOrEmpty(name))
                    {
                        name = GetModuleName(module);
                    }
                    ModuleItem moduleItem = new ModuleItem(module, name);
                    list.Add(moduleItem);
                }
            }

            return list;
        }

        private string GetModuleName(Module module)
        {
            if (module != null)
            {
                // Produces the same "Name (active/inactive)" form as the instance description, but
                // from module.Name; a module with no fault codes gives "Name (0/0)".
                List<FaultCode> faultCodes = GetModuleFaultCodes(module);
                int activeCount = faultCodes.Where(f => f.IsActive).Count();
                int inactiveCount = faultCodes.Where(f => !f.IsActive).Count();

                return string.Format("{0} ({1}/{2})", module.Name, activeCount, inactiveCount);
            }

            // Null is returned only for a null module.
            return null;
        }

        private List<FaultCode> GetModuleFaultCodes(Module module)
        {
            List<FaultCode> faultCodes = new List<FaultCode>();
            if (module != null)
            {
                // The module's own codes come first.
                faultCodes.AddRange(module.FaultCodes);

                // Only a parent module (ParentModuleId 0) also collects the codes of its hidden
                // children. Children are matched by ModuleId alone, without the FamilyIndex check
                // that GetParentModule and GetHiddenChildrenModules use.
                if (module.ParentModuleId == 0)
                { // get children
                    foreach (Module childModule in xvdsClient.Modules.Where(o => o.ParentModuleId == module.ModuleId && !o.Visible))
                    {
                        faultCodes.AddRange(childModule.FaultCodes);
                    }
                }
            }

            return faultCodes;
        }

        private static IEnumerable<Module> SortModules(IEnumerable<Module> modules)
        {
            // A working copy is made so that picked modules can be removed and the caller's
            // sequence is left unchanged.
            List<Module> ecms = new List<Module>(modules);
            List<Module> sortedEcms = new List<Module>();

            // SAE J1939
            foreach (Module module in ecms)
            {
                if (module.Protocol == Protocol.Jbus && module.EcuId == 0)
                {
                    sortedEcms.Add(module);
                    // Removing an entry from the list being enumerated is allowed here only
                    // because the loop breaks right after, before the enumerator moves on.
                    ecms.Remove(module);
                    break;
                }
            }

            // Daimler Trucks
            foreach (Module module in ecms)
            {
                if (module.Protocol == Protocol.Can && module.EcuId == 128)
                {
                    sortedEcms.Add(module);
                    ecms.Remove(module);
                    break;
                }
            }

            // Daimler Trucks North America
            foreach (Module module in ecms)
            {
                if (module.ModuleId == 5)
                {
                    sortedEcms.Add(module);
                    ecms.Remove(module);
                    break;
                }
            }

            // Caterpillar
            foreach (Module module in ecms)
            {
                if (module.Protocol == Protocol.SpecialTable && module.EcuId == 0)
                {
                    sortedEcms.Add(module);
                    ecms.Remove(module);
                    break;
                }
            }

             // Voith
            foreach (Module module in ecms)
            {
                // Jbus with EcuId 11 ranks fifth; GetEngineModule looks for a different protocol
                // and EcuId for its own rule.
                if (module.Protocol == Protocol.Jbus && module.EcuId == 11)
                {
                    sortedEcms.Add(module);
                    ecms.Remove(module);
                    break;
                }
            }

           // Allison
            foreach (Module module in ecms)
            {
                if (module.Protocol == Protocol.Can && module.EcuId == 136)
                {
                    sortedEcms.Add(module);
                    ecms.Remove(module);
                    break;
                }
            }

             // ZF North America
            foreach (Module module in ecms)
            {
                if (module.Protocol == Protocol.Jbus && module.EcuId == 3)
                {
                    sortedEcms.Add(module);
                    ecms.Remove(module);
                    break;
                }
            }

           // Eaton
            foreach (Module module in ecms)
            {
                if (module.Protocol == Protocol.Can && module.EcuId == 130)
                {
                    sortedEcms.Add(module);
                    ecms.Remove(module);
                    break;
                }
            }

            // others
            sortedEcms.AddRange(ecms);

            return sortedEcms;
        }

        /// <summary>
        /// Returns the parent module for the given module. If the module is a parent module itself, the module is returned.
        /// </summary>
        /// <param name="module"></param>
        /// <returns></returns>
        public Module GetParentModule(Module module)
        {
            if (module == null)
                throw new ArgumentNullException("module");

            // A ParentModuleId of 0 marks a top-level module, so the module is its own parent.
            if (module.ParentModuleId == 0)
            {
                return module;
            }

            // The parent must be top-level, have the child's ParentModuleId as its ModuleId, and
            // share its FamilyIndex. Null is returned when there is no such module, and
            // SingleOrDefault throws if more than one matches.
            return xvdsClient.Modules.SingleOrDefault(o => o.ParentModuleId == 0 && o.ModuleId == module.ParentModuleId && o.FamilyIndex == module.FamilyIndex);
        }

        /// <summary>
        /// Returns the hidden children modules for the given module.
        /// </summary>
        /// <param name="module"></param>
        /// <returns></returns>
        public List<Module> GetHiddenChildrenModules(Module module)
        {
            if (module == null)
                throw new ArgumentNullException("module");

            // A module that is itself a child has no children, so an empty list is returned rather
            // than null.
            if (module.ParentModuleId != 0)
            {
                return new List<Module>();
            }

            // Only hidden children in the same family are returned; visible children are left out
            // because they have their own items.
            return xvdsClient.Modules.Where(o => o.ParentModuleId == module.ModuleId && o.FamilyIndex == module.FamilyIndex && !o.Visible).ToList();
        }

        #endregion
    }
}

/*
 * Lets the user drill down through a tree of vehicle choices loaded from an XML configuration,
 * with one combo box per level. On OK it turns the chosen module or vehicle into AutoIdItem
 * entries, writes the choices to an INI file and saves the path for the next run. The constructor
 * loads the tree and shows the root combo. Each selection runs ItemSelected, which either refills
 * or adds the next level through ShowSubItems, or, on a leaf, trims deeper combos and enables OK.
 * visibleLists and visibleLabels are parallel lists indexed by depth and shared by every method,
 * so both are always changed together at the same index. The saved path is the chosen descriptions
 * joined by '¥', replayed one level at a time.
 */
using Dorvodor.CE.IO;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dorvodor.PocketIQ.Main.Dialogs
{
    public class LmtSelectionDialog : PocketDialog
    {
        private const string AppConfigFileName = @"\FlashFX Disk\Dorvodor\xvds\INI\AppConfig.ini";
        private const string ConfigFilePath = @"\FlashFX Disk\Dorvodor\xvds\OEM\cc000006\LMTCFG.xml";
        /// <summary>
        /// Holds the last confirmed selection path, written by WriteLastVehicle and read back by
        /// LoadLastVehicleFromFile.
        /// </summary>
        private const string LastVehicleFilePath = @"\FlashFX Disk\Dorvodor\xvds\OEM\cc000006\LMT_LAST.xml";

        /// <summary>
        /// True only when the configuration loaded with at least one root item; the last-vehicle
        /// button does nothing while this is false.
        /// </summary>
        private bool xmlParsed;
        private LmtConfigRoot rootNode;

        private System.ComponentModel.IContainer components;
        private PocketIQ.Controls.PocketButton buttonLastVehicle;
        private PocketIQ.Controls.PocketButton buttonOK;
        private PocketIQ.Controls.PocketButton buttonCancel;
        private PocketIQ.Controls.PocketHeader pocketHeader1;

        /// <summary>
        /// Filled on OK in the default scan mode and read by the caller through AutoIdItems; that
        /// path appends entries, while the scan-mode path clears the list.
        /// </summary>
        private List<AutoIdItem> listAutoIdItems = new List<AutoIdItem>();

        /// <summary>
        /// Parallel to visibleLabels: entry i is the combo for depth i and visibleLabels[i] is its
        /// caption, so every add or remove touches both lists at the same index.
        /// </summary>
        private List<PocketComboBox> visibleLists = new List<PocketComboBox>();
        private List<PocketLabel> visibleLabels = new List<PocketLabel>();

        public LmtSelectionDialog()
        {
            InitializeComponent();

            ScanMode = AutoIdScanMode.None;

            // Initialize a new instance of the LmtConfigRoot class and pass the configuration file to it
            // to load.
            rootNode = LmtConfigRoot.Create(ConfigFilePath);

            // A null root, a null item list or an empty list each leaves xmlParsed false, so no
            // combo is built and only the warning is shown.
            xmlParsed = (rootNode != null) && (rootNode.Items != null) && rootNode.Items.Any();

            if (xmlParsed == true)
            {
                // Level -1 with no combos yet makes ShowSubItems create the root combo at depth 0.
                this.ShowSubItems(-1, rootNode);
            }
            else
            {
                // Unable to load controller list.
                MessageViewHelper.Show("Unable to load Light Medium Truck vehicle selections. " +
                    "Please install the latest version of Light Medium Truck before continuing.",
                    "LMT Select Application",
                    PocketIQ.Infrastructure.BusinessObjects.MessageViewButtons.OK,
                    PocketIQ.Infrastructure.BusinessObjects.MessageViewType.Warning);
            }
        }

        public List<AutoIdItem> AutoIdItems { get { return listAutoIdItems; } }

        /// <summary>
        /// Stays None unless the first chosen module carries another scan mode, in which case
        /// ConnectLmtModules sets it instead of filling AutoIdItems.
        /// </summary>
        public AutoIdScanMode ScanMode { get; private set; }

        
        /// <summary>
        /// Shows the children of parent in the combo at depth level + 1. If that combo already
        /// exists, it is refilled and every deeper combo is removed; otherwise a new label and
        /// combo are created below the existing ones. For example, with three combos and level 0,
        /// index 2 is removed and index 1 is refilled; with one combo and level 0, a second combo
        /// is created.
        /// </summary>
        private void ShowSubItems(int level, LmtConfigCategory parent)
        {
            // level should be less than visibleLists.Count. However, it doesn't hurt to check it.
            if (level < (visibleLists.Count - 1))
            {
                // Remove all PocketComboBox controls that are more than one level deep.
                for (int index = (visibleLists.Count - 1); index > (level + 1); --index)
                {
                    // Both controls are taken from the parallel lists before removal so they can
                    // still be disposed after being dropped from Controls and from both lists.
                    PocketComboBox pkcbox = visibleLists[index];
                    PocketLabel pklbl = visibleLabels[index];

                    this.Controls.Remove(pkcbox);
                    this.Controls.Remove(pklbl);

                    visibleLists.RemoveAt(index);
                    visibleLabels.RemoveAt(index);

                    pkcbox.Dispose();
                    pklbl.Dispose();
                }

                // Update the second to deepest PocketComboBox control.
                PocketComboBox combo = visibleLists[level + 1];
                PocketLabel lbl = visibleLabels[level + 1];

                // BeginUpdate and EndUpdate bracket the refill so the list redraws once, after all
                // items are added.
                combo.BeginUpdate();
                combo.Items.Clear();

                foreach (ILmtConfigItem item in parent.Items)
                {
                    combo.Items.Add(new PocketListItem()
                    {
                        Text = item.Description,
                        Tag = item
                    });
                }

                combo.EndUpdate();

                // A refilled caption gets a trailing ': ' while a newly created one does not;
                // caption lookups use StartsWith, so both forms match.
                lbl.Text = parent.ChildNodeName + ": ";
            }
            else
            {
                int x = 10;
                int width = this.Width - 10 - 10;
                // Rows are stacked by depth. buttonLastVehicle spans y 70 to 140, so depth 0
                // starts at 220 and each deeper level sits 150 lower, e.g. depth 1 at 370.
                int y = buttonLastVehicle.Bottom + 80;
                y = y + (150 * (level + 1));

                // Add a label and PocketComboBox.
                PocketLabel pkLabel = new PocketLabel()
                {
                    Location = new System.Drawing.Point(x, y),
                    Size = new System.Drawing.Size(width, 50),
                    TabIndex = 0,
                    Text = parent.ChildNodeName
                };

                PocketComboBox pkComboBox = new PocketComboBox()
                {
                    DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawVariable,
                    ItemHeight = 100,
                    Location = new System.Drawing.Point(10, pkLabel.Bottom + 1),
                    MaxDropDownItems = 5,
                    Size = new System.Drawing.Size(width, 50),
                    TabIndex = 5
                };

                // Only newly created combos are wired here; refilled combos keep the handler added
                // when they were created, so ItemSelected hears every level.
                pkComboBox.SelectedIndexChanged += ItemSelected;

                pkComboBox.BeginUpdate();

                foreach (ILmtConfigItem item in parent.Items)
                {
                    pkComboBox.Items.Add(new PocketListItem()
                    {
                        Text = item.Description,
                        Tag = item
                    });
                }

                pkComboBox.EndUpdate();

                // Adding to both lists in the same order keeps each combo and its label at the
                // same depth index.
                visibleLists.Add(pkComboBox);
                visibleLabels.Add(pkLabel);

                this.Controls.Add(pkLabel);
                this.Controls.Add(pkComboBox);
            }
        }

        /// <summary>
        /// Returns the first combo, scanning from the root down, whose caption starts with label,
        /// or null when no caption matches.
        /// </summary>
        private PocketList GetListByLabel(string label)
        {
            for (int i = 0; i < visibleLabels.Count; ++i)
            {
                if (visibleLabels[i].Text.StartsWith(label) == true)
                {
                    return visibleLists[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Collects the chosen descriptions for the INI file: the first three levels by position,
        /// and VIN and type/model by caption so they are found at whatever depth they appear. The
        /// root combo must have a selection, since its item is read without a null check. The
        /// protocol comes from the first module, or ISO15765 when the list is empty.
        /// </summary>
        private void PopulateAppConfig(IEnumerable<ILmtConfigModule> modules)
        {
            string app = string.Empty;
            string make = string.Empty;
            string year = string.Empty;
            string typeModel = string.Empty;
            string vin8thChar = string.Empty;

            // Application
            app = ((ILmtConfigItem)visibleLists[0].SelectedItem.Tag).Description;

            // Make
            if (visibleLists.Count > 1)
            {
                if (visibleLists[1].SelectedItem != null)
                {
                    make = ((ILmtConfigItem)visibleLists[1].SelectedItem.Tag).Description;
                }
            }

            // Year
            if (visibleLists.Count > 2)
            {
                if(visibleLists[2].SelectedItem != null)
                {
                    year = ((ILmtConfigItem)visibleLists[2].SelectedItem.Tag).Description;
                }
            }

            // VIN (8th digit)
            PocketList vinList = this.GetListByLabel(@"VIN (8th digit)");
            if (vinList == null)
            {
                // When no 'VIN (8th digit)' level exists, a 'Vehicle' level supplies the same
                // value.
                vinList = this.GetListByLabel(@"Vehicle");
            }
            if (vinList != null)
            {
                if (vinList.SelectedItem != null)
                {
                    vin8thChar = ((ILmtConfigItem)vinList.SelectedItem.Tag).Description;
                }
            }

            // Type / Model
            PocketList typeModelList = this.GetListByLabel(@"Type / Model");
            if (typeModelList != null)
            {
                if (typeModelList.SelectedItem != null)
                {
                    typeModel = ((ILmtConfigItem)typeModelList.SelectedItem.Tag).Description;
                }
            }

            List<KeyValuePair<string, string>> ecuIdBinFilePair = new List<KeyValuePair<string, string>>();

            foreach (ILmtConfigModule child in modules)
            {
                ecuIdBinFilePair.Add(new KeyValuePair<string, string>(child.EcuId, child.BinFile));
            }

            string protocolString = modules.Any() ? modules.First().Protocol.ToString() : "ISO15765";

            this.WriteAppConfigIniSections(app, make, year, protocolString, typeModel, vin8thChar, ecuIdBinFilePair);
        }

        /// <summary>
        /// Loads the INI file, sets the LMT_VEHICLE_INFO and LMTCONNECTION keys from the arguments,
        /// and saves the file back to the same path.
        /// </summary>
        private void WriteAppConfigIniSections(string make, string year, string module, string protocol, string typeModel, string vin8thChar, List<KeyValuePair<string, string>> ecuIdBinFilePairs)
        {
            IniFile appConfigIni = IniFile.FromFile(LmtSelectionDialog.AppConfigFileName);

            appConfigIni[@"LMT_VEHICLE_INFO"]["APPLICATION"] = make;
            appConfigIni[@"LMT_VEHICLE_INFO"]["YEAR"] = year;
            appConfigIni[@"LMT_VEHICLE_INFO"]["TYPE_MODEL"] = typeModel;
            appConfigIni[@"LMT_VEHICLE_INFO"]["VIN_8TH_CHAR"] = vin8thChar;
            appConfigIni[@"LMT_VEHICLE_INFO"]["MODULE"] = module;

            appConfigIni[@"LMTCONNECTION"]["DEVICEPROTOCOL"] = protocol;

            if (ecuIdBinFilePairs.Any() == true)
            {
                if (ecuIdBinFilePairs[0].Key != null)
                {
                    appConfigIni[@"LMTCONNECTION"]["BINFILENAME"] = ecuIdBinFilePairs[0].Value;

                    string ecuId = ecuIdBinFilePairs[0].Key;
                    // ECU ids longer than four characters are cut to 0x plus their last two
                    // characters: '0x7E0' becomes '0xE0', while '0x7E' is written unchanged.
                    if (ecuId.Length > 4)
                    {
                        ecuId = @"0x" + ecuId.Substring(ecuId.Length - 2);
                    }

                    appConfigIni[@"LMTCONNECTION"]["ECUID"] = ecuId;
                }
            }

            // Every pair with a non-empty id also gets its own BINFILENAME_<id> key, e.g.
            // BINFILENAME_0x7E0, using the full, unshortened id.
            foreach (KeyValuePair<string, string> item in ecuIdBinFilePairs)
            {
                if (string.IsNullOrEmpty(item.Key) == false)
                {
                    appConfigIni[@"LMTCONNECTION"][@"BINFILENAME_" + item.Key] = item.Value;
                }
            }

            appConfigIni.Save(LmtSelectionDialog.AppConfigFileName);
        }

        /// <summary>
        /// Replays the path saved by WriteLastVehicle. It resets to the root combo, then at each
        /// depth selects the item whose description equals the saved segment and opens that item's
        /// children, stopping at the first leaf, which enables OK. A missing or empty file leaves
        /// the dialog unchanged; other read errors propagate.
        /// </summary>
        private void LoadLastVehicleFromFile()
        {
            string lastVehicle;
            try
            {
                using (StreamReader sr = new StreamReader(LastVehicleFilePath))
                {
                    lastVehicle = sr.ReadToEnd();
                }
            }
            catch (FileNotFoundException)
            {
                return;
            }

            if (string.IsNullOrEmpty(lastVehicle)) return;

            // With combos already shown, level -1 removes every combo below the root and refills
            // the root, so replay starts from a clean state.
            this.ShowSubItems(-1, rootNode);
            // OK stays disabled unless replay reaches a module or vehicle leaf, so a saved path
            // that no longer matches the configuration ends with OK off.
            this.buttonOK.Enabled = false;

            // The separator matches the one WriteLastVehicle joins with; segments compare equal to
            // descriptions because each item's Text was set from its Description.
            string[] nodes = lastVehicle.Split('¥');
            // The bound is rechecked on each pass because ShowSubItems may have added a combo for
            // the next depth.
            for (int i = 0; i < nodes.Length && i < visibleLists.Count; ++i)
            {
                visibleLists[i].SelectedIndices.Clear();
                foreach (PocketListItem listItem in visibleLists[i].Items)
                {
                    if (listItem.Tag == null) continue;

                    ILmtConfigItem item = listItem.Tag as ILmtConfigItem;

                    if (item.Description == nodes[i])
                    {
                        if (item is LmtConfigCategory)
                        {
                            listItem.Selected = true;
                            // The next level is built here so the following pass of the loop has a
                            // combo to match against.
                            this.ShowSubItems(i, (LmtConfigCategory)listItem.Tag);
                        }
                        else
                        {
                            listItem.Selected = true;
                            this.buttonOK.Enabled = true;
                            return;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the depth of the combo that raised the event; unknown senders and cleared
        /// selections are ignored.
        /// </summary>
        private void ItemSelected(object sender, EventArgs e)
        {
            // Determine which PocketComboBox raised the this event.
            int index = 0;
            for (; index < visibleLists.Count; ++index)
            {
                if (visibleLists[index] == sender) break;
            }

            if (index == visibleLists.Count) return;
            if (visibleLists[index].SelectedItem == null) return;

            LmtConfigItem selectedItem = visibleLists[index].SelectedItem.Tag as LmtConfigItem;

            // If SelectedItem is an LmtCategory, update the subsequent PocketComboBox control
            // and label and diable the OK button.
            if (selectedItem.GetType() == typeof(LmtConfigCategory))
            {
                ShowSubItems(index, (LmtConfigCategory)selectedItem);
                this.buttonOK.Enabled = false;
            }
            else if (selectedItem is LmtConfigModule || selectedItem is LmtConfigVehicle)
            {
                // Delete all the visible PocketComboBox and disable the OK button. Show the modules
                // available for the selected vehicle.

                // Delete all the visible PocketComboBox controls and labels..
                for (int i = visibleLists.Count - 1; i > index; --i)
                {
                    this.Controls.Remove(visibleLists[i]);
                    visibleLists[i].Dispose();
                    visibleLists.RemoveAt(i);

                    PocketLabel label = visibleLabels[i];
                    this.Controls.Remove(label);
                    visibleLabels.RemoveAt(i);
                    label.Dispose();
                }

                // Enable the OK button.
                this.buttonOK.Enabled = true;
            }
        }

        /// <summary>
        /// OK is enabled only after a leaf is chosen, so the last combo holds a module or a
        /// vehicle. A module is connected on its own and a vehicle with all its modules; in both
        /// cases the path is saved afterwards.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Get the selected item in the last collection of PocketComboBoxes in visibleList.
            ILmtConfigItem selectedItem = visibleLists.Last().SelectedItem.Tag as ILmtConfigItem;

            if (selectedItem is ILmtConfigModule)
            {
                // Use an exact type here for the sole reason that List<T> is invariant. Need to make
                // the following call to ConnectLmtModules compelling: ConnectLmtModules(new List<ILmtConfigModule>{selectedItem}), where
                // selectedItem is an ILmtConfigModule.
                List<ILmtConfigModule> selectedModules = new List<ILmtConfigModule> { (ILmtConfigModule)selectedItem };
                this.ConnectLmtModules(selectedModules);
                this.WriteLastVehicle();
            }
            else if (selectedItem is LmtConfigVehicle)
            {
                var vehicle = (ILmtConfigVehicle)selectedItem;
                this.ConnectLmtModules(vehicle.Modules);
                this.WriteLastVehicle();
            }
        }

        /// <summary>
        /// Builds one AutoIdItem for a module, packing the chosen vehicle details as KEY=value
        /// entries joined by ':' into ReceivedModel, e.g.
        /// 'APPLICATION=X:YEAR=2010:BINFILENAME=a.bin'. useModuleNameForModuleType is true when
        /// several modules are connected, so each item is named after its own module rather than
        /// after the third level's choice.
        /// </summary>
        private AutoIdItem CreateLmtAutoIdItem(ILmtConfigModule selectedModule, bool useModuleNameForModuleType)
        {
            List<string> vehicleInfoCollection = new List<string>();

            // Application
            vehicleInfoCollection.Add("APPLICATION=" + ((ILmtConfigItem)visibleLists[0].SelectedItem.Tag).Description);

            // Year
            if (visibleLists.Count > 1)                
            {                
                string value = ((ILmtConfigItem)visibleLists[1].SelectedItem.Tag).Description;                
                // Choosing 'Auto Detect' at the second level omits the YEAR entry entirely.
                if (value != "Auto Detect")                
                {                    
                    vehicleInfoCollection.Add("YEAR=" + value);                    
                }
            }

            // VIN (8th digit) or Vehicle
            for (int i = 0; i < visibleLists.Count; ++i)
            {
                // Only the first matching level is used; a 'Vehicle' caption counts only when that
                // combo has a selection.
                if (visibleLabels[i].Text.StartsWith(@"VIN (8th digit)") ||
                    (visibleLabels[i].Text.StartsWith(@"Vehicle") &&
                    visibleLists[i] != null &&
                    visibleLists[i].SelectedItem != null))
                {
                    vehicleInfoCollection.Add("VIN_8TH_CHAR=" + ((ILmtConfigItem)visibleLists[i].SelectedItem.Tag).Description);
                    break;
                }
            }

            // Model
            for (int i = 0; i < visibleLists.Count; ++i)
            {
                if (visibleLabels[i].Text.StartsWith(@"Type / Model") && visibleLists[i] != null && visibleLists[i].SelectedItem != null)
                {
                    vehicleInfoCollection.Add("TYPEMODEL=" + ((ILmtConfigItem)visibleLists[i].SelectedItem.Tag).Description);
                    break;
                }
            }

            vehicleInfoCollection.Add("BINFILENAME=" + selectedModule.BinFile);


            string ecuLongName = "ECU";

            if (useModuleNameForModuleType)
            {
                ecuLongName = selectedModule.Description;
            }
            else if (visibleLists.Count > 2)
            {
                ecuLongName = ((ILmtConfigItem)visibleLists[2].SelectedItem.Tag).Description;
            }

            // The first two characters are dropped and the rest is parsed as hex: '0x7E0' gives
            // 0x7E0, i.e. 2016.
            short ecuId = Convert.ToInt16(selectedModule.EcuId.Substring(2), 16);

            string applicationName = "Light Medium Truck";
            if (visibleLists.Count > 0 && visibleLists[0].SelectedItem != null)
            {
                applicationName = visibleLists[0].SelectedItem.Text;
            }

            // ModuleId 100 and ModuleId 7 both map to usage count id 6; every other id is used
            // unchanged.
            short usageCountModuleId = (short)selectedModule.ModuleId;
            if (selectedModule.ModuleId == 100 || selectedModule.ModuleId == 7)
            {
                usageCountModuleId = 6;
            }

            // FamilyIndex places the protocol value in the top four bits over the ECU id: with
            // protocol value 1 and ECU id 0x7E0 it is 0x7E0 ^ 0x1000 = 0x17E0. EcuShortName
            // shortens only 'Transmission', to 'Trans'.
            return new AutoIdItem()
            {
                ApplicationName = applicationName,
                ModuleId = (short)selectedModule.ModuleId,
                ReceivedMake = "LMT",
                EcuId = ecuId,
                FamilyIndex = (short)(ecuId ^ (((short)selectedModule.Protocol) << 12)),
                Protocol = selectedModule.Protocol,
                Channel = (short)selectedModule.CanChannel,
                UsageCountModuleId = usageCountModuleId,
                IsCritical = true,
                IsVisible = true,
                EcuLongName = ecuLongName,
                EcuShortName = ecuLongName == "Transmission" ? "Trans" : ecuLongName,
                ReceivedModel = string.Join(":", vehicleInfoCollection.ToArray()),
            };
        }

        /// <summary>
        /// Chooses between two outcomes based on the first module's scan mode. None, or an empty
        /// list, writes the INI file and appends one AutoIdItem per module; any other mode clears
        /// AutoIdItems and passes the scan mode to the caller through ScanMode.
        /// </summary>
        private void ConnectLmtModules(IEnumerable<ILmtConfigModule> modules)
        {
            // An empty module list counts as default mode: it writes the INI with the ISO15765
            // default and adds no items.
            bool defaultMode = modules.Any() == false || modules.First().AutoIdScanMode == AutoIdScanMode.None;
            if (defaultMode)
            {
                // Write the selected vehicle and modules to AppConfig.ini.
                this.PopulateAppConfig(modules);

                // Add the selected modules to this.AutoIdItems.
                foreach (ILmtConfigModule module in modules)
                {
                    this.AutoIdItems.Add(this.CreateLmtAutoIdItem(module, modules.Count() > 1));
                }
            }
            else
            {
                this.AutoIdItems.Clear();

                // Set up an autoid scan based on the scan mode of the selected module.
                this.ScanMode = modules.First().AutoIdScanMode;
            }
        }

        /// <summary>
        /// Saves the text of every selected level in depth order, joined by '¥', replacing any
        /// earlier file, for LoadLastVehicleFromFile to replay.
        /// </summary>
        private void WriteLastVehicle()
        {
            List<string> nodesList = new List<string>();

            for (int i = 0; i < visibleLists.Count; ++i)
            {
                if (visibleLists[i].SelectedItem != null)
                {
                    nodesList.Add(visibleLists[i].SelectedItem.Text);
                }
            }

            using (StreamWriter sw = new StreamWriter(new FileStream(LastVehicleFilePath, FileMode.Create)))
            {
                sw.Write(string.Join("¥", nodesList.ToArray()));
            }
        }

        private void buttonLastVehicle_Click(object sender, EventArgs e)
        {
            // Without a loaded configuration there is no root combo to replay into.
            if (xmlParsed == false) return;

            this.LoadLastVehicleFromFile();
        }
        
        /// <summary>
        /// Combos and labels still on screen are disposed here; those removed earlier were already
        /// disposed at the point of removal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var item in visibleLists)
                {
                    item.Dispose();
                }

                foreach (var item in visibleLabels)
                {
                    item.Dispose();
                }
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the fixed controls are laid out here; level combos are added at run time by
        /// ShowSubItems below buttonLastVehicle. OK starts disabled until a leaf is chosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonLastVehicle = new PocketIQ.Controls.PocketButton();
            this.buttonOK = new PocketIQ.Controls.PocketButton();
            this.buttonCancel = new PocketIQ.Controls.PocketButton();
            this.pocketHeader1 = new PocketIQ.Controls.PocketHeader();
            this.SuspendLayout();
            // 
            // buttonLastVehicle
            // 
            this.buttonLastVehicle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.buttonLastVehicle.Location = new System.Drawing.Point(10, 70);
            this.buttonLastVehicle.Name = "buttonLastVehicle";
            this.buttonLastVehicle.Size = new System.Drawing.Size(700, 70);
            this.buttonLastVehicle.TabIndex = 10;
            this.buttonLastVehicle.Text = "Select Last Vehicle Connected";
            this.buttonLastVehicle.Click += new System.EventHandler(this.buttonLastVehicle_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(365, 986);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(345, 100);
            this.buttonOK.TabIndex = 11;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(10, 986);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Style = PocketIQ.Controls.PocketButtonStyle.Negative;
            this.buttonCancel.Size = new System.Drawing.Size(345, 100);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Cancel";
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Light Medium Truck";
            // 
            // LmtSelectionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(718, 1096);
            this.Controls.Add(this.pocketHeader1);
            this.Controls.Add(this.buttonLastVehicle);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LmtSelectionDialog";
            this.Text = "LMT Select Application";
            this.ResumeLayout(false);

        }
    }
}

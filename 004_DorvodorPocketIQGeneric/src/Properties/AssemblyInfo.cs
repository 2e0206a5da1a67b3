using Dorvodor.IQ.PluginSupport;

// GuiExtensionService accepts this plug-in for the generic calibration views (module id 0) on a
// device whose service pack is at least 4, as the example device's.
[assembly: GuiExtensionPlugin(ModuleId = 0, MinimumRequiredBundleNumber = 4, CompatibilityLevel = 0)]

using Dorvodor.IQ.PluginSupport;

// GuiExtensionService accepts this plug-in for the generic calibration views (module id 0).
[assembly: GuiExtensionPlugin(ModuleId = 0, MinimumRequiredBundleNumber = 0, CompatibilityLevel = 0)]

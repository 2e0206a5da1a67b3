// Stand-in for the maker's plug-in contract (Dorvodor.IQ.PluginSupport): the GUI-extension interface,
// the assembly attribute a plug-in carries, and the message codes of a plug-in test.
using System;
using System.Windows.Forms;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.IQ.PluginSupport
{
    /// <summary>
    /// A test plug-in. The host creates it by reflection, sets Module and Parent, then hands it every
    /// message of the module through ParseMessage; InvalidOperationException is shown to the user.
    /// </summary>
    public interface IGuiExtension : IDisposable
    {
        Module Module { get; set; }

        Control Parent { get; set; }

        void ParseMessage(string message);
    }

    /// <summary>
    /// Marks an assembly as the plug-in for a module id. The host accepts it only when
    /// MinimumRequiredBundleNumber is not above the device's service pack and CompatibilityLevel is
    /// not below 0.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class GuiExtensionPluginAttribute : Attribute
    {
        public int ModuleId { get; set; }

        public short MinimumRequiredBundleNumber { get; set; }

        public int CompatibilityLevel { get; set; }
    }

    /// <summary>
    /// Codes in field 0 of plug-in test messages. StartGxTest_2 (1§controlId§...) equals
    /// Dorvodor.IQ.Xvds.MachineGroup.T3gCalibration; the generic editors then get their init message
    /// (201 for the numeric, string and password editors, CalibrationStructure for the list editor).
    /// </summary>
    public enum TestCommand
    {
        // module to host
        StartGxTest_2 = 1,
        PerformGxTest_2 = 2,
        StartGxTest_3 = 3,
        QuitGxTest_2 = 4,
        // host to module
        QuitGxTest = 5,
        EndGxTest = 6,
        AbortGxTest = 7,
        // module to plug-in
        CalibrationStructure = 201,
        CalibrationWriteStructStatus = 215,
        DisplayAndProceed = 217,
        // plug-in to module
        TEST_MESSAGE_SET_VALUE = 310,
        TEST_MESSAGE_RESET = 311,
        ScriptCalibrationWriteStruct = 312,
        TestEnd = 313,
    }
}

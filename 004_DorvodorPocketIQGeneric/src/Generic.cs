/*
 * Routes text messages to calibration presenters. ParseMessage splits each message, and when the
 * first token is the calibration machine group, the second token picks a view and presenter pair.
 * That pair is created, its view is shown in the body workspace, and the whole message is then
 * passed on. Messages of other groups go to the presenter created last. Only one presenter is held
 * at a time; it is disposed when replaced or when this object is disposed.
 */
using System;
using System.Windows.Forms;
using OpenNETCF;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Xvds;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.Presenter.Generic;
using Dorvodor.Presenter.Generic.Entities;
using Dorvodor.Presenter.Generic.Presenters;
using Dorvodor.Presenter.Generic.Views;

namespace Dorvodor.PocketIQ.Generic {
  public class Generic : IGuiExtension {
    #region Private Fields

    /// <summary>
    /// Presenter for the current calibration view; null until a calibration message creates one.
    /// </summary>
    private IGenericPresenter presenter;

    #endregion

    #region Public Constructors

    public Generic() { }

    #endregion

    #region Public Properties

    public Module Module { get; set; }

    public Control Parent { get; set; }

    #endregion

    #region Public Methods

    public void ParseMessage(string message) {
      if (string.IsNullOrEmpty(message)) {
        return;
      }

      string[] messageTokens = XvdsClient.SplitXvdsMessage(message);

      if (messageTokens.Length == 0 || string.IsNullOrEmpty(messageTokens[0])) {
        return;
      }

      // int.Parse throws a FormatException on a non-numeric token.
      int xvdsMachineGroup = int.Parse(messageTokens[0]);
      if (xvdsMachineGroup == (int)MachineGroup.T3gCalibration) {
        // The second token selects the view type; for example, the numeric value of
        // ControlId.TechEnum produces a CalibrationEnumView.
        int controlId = int.Parse(messageTokens[1]);
        CreateTest(Module, controlId);
      }

      // A non-calibration message arriving before any calibration message, or a control ID that is
      // defined but not handled in CreateTest, ends here with an exception.
      if (presenter == null) {
        throw new InvalidOperationException("Test not created");
      }
      presenter.ParseMessage(message);
    }

    #endregion

    #region Private Methods

    private void CreateTest(Module module, int controlId) {
      if (module == null) {
        throw new ArgumentNullException("module");
      }
      // Both checks run before the old presenter is disposed, so an invalid ID leaves the current
      // presenter in place.
      if (!Enum.IsDefined(typeof(ControlId), controlId)) {
        throw new ArgumentOutOfRangeException("controlId");
      }

      // Cleanup
      if (presenter != null) {
        // Released before replacement; if no case below matches, presenter stays null afterwards.
        presenter.Dispose();
        presenter = null;
      }

      // Initialize task driven presenter/view.
      switch (controlId) {
        case (int)ControlId.TechEnum: {
          var view = new CalibrationEnumView();
          presenter = new CalibrationEnumPresenter((Module)Module, view);
          ShowView(view);
          break;
        }
        case (int)ControlId.TechNumeric: {
          var view = new CalibrationNumericView();
          presenter = new CalibrationNumericPresenter((Module)Module, view);
          ShowView(view);
          break;
        }
        case (int)ControlId.TechPassword: {
          var view = new CalibrationPasswordView();
          presenter = new CalibrationPasswordPresenter((Module)Module, view);
          ShowView(view);
          break;
        }
        case (int)ControlId.TechString: {
          var view = new CalibrationStringView();
          presenter = new CalibrationStringPresenter((Module)Module, view);
          ShowView(view);
          break;
        }
      }
    }

    private void ShowView(SmartPart view) {
      // Looks up the workspace registered under this name in the root work item.
      var workspace = RootWorkItem.Workspaces.Get("workspace:Body");
      workspace.Show(view);
    }

    #endregion

    #region IDisposable Implementation

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only the managed presenter is released, and only when called with disposing set to true.
    /// </summary>
    protected virtual void Dispose(bool disposing) {
      if (disposing && presenter != null) {
        presenter.Dispose();
        presenter = null;
      }
    }

    #endregion
  }
}

/*
 * Text box that opens the shared PocketKeyboardForm when clicked, setting the keyboard's layout,
 * view and target control from InputType. InputType starts as Alpha and the font as
 * PocketIq2Style.DefaultFont, and the Reset/ShouldSerialize pairs let the designer treat those
 * values as defaults.
 */
using System;
using System.Drawing;
using Dorvodor.CE.Windows.Forms;
using System.Windows.Forms;
using InputMode = Microsoft.WindowsCE.Forms.InputMode;

namespace Dorvodor.PocketIQ.Controls
{
  public class PocketTextBox : TextBoxEx
  {
    #region Designer Generated
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    #region Constructor

    public PocketTextBox()
    {
      InitializeComponent();

      ResetInputType();
      this.Font = PocketIq2Style.DefaultFont;
    }
    #endregion

    #region Properties

    public KeyboardInputType InputType { get; set; }
    #endregion

    #region Event overrides

    /// <summary>
    /// With InputType None no keyboard is shown and only the base click runs. Otherwise the
    /// keyboard is pointed at this control before Show, and base.OnClick raises Click afterwards.
    /// </summary>
    protected override void OnClick(EventArgs e)
    {
      if ( InputType != KeyboardInputType.None )
      {
        int id = IQ.Common.CustomResourceManager.Instance.Culture.LCID;
        if ( id == 1033 )
          PocketKeyboardForm.Instance.Layout = KeyboardLayout.English_UnitedStates;
        else
          PocketKeyboardForm.Instance.Layout = KeyboardLayout.English_UnitedStates;

        // Values other than Alpha, Numeric and Symbol leave the keyboard's current view unchanged.
        switch(InputType)
        {
          case KeyboardInputType.Alpha:
          {
            PocketKeyboardForm.Instance.View = KeyboardViewType.Alpha;
            break;
          }
          case KeyboardInputType.Numeric:
          {
            PocketKeyboardForm.Instance.View = KeyboardViewType.Numeric;
            break;
          }
          case KeyboardInputType.Symbol:
          {
            PocketKeyboardForm.Instance.View = KeyboardViewType.Symbol;
            break;
          }
        }
      
        // Tells the shared keyboard instance which control receives its input before it is shown.
        PocketKeyboardForm.Instance.Control = this;
        PocketKeyboardForm.Instance.Show();
      }

      base.OnClick( e );
    }
    #endregion

    #region Default value resets

    /// <summary>
    /// The designer finds ResetX and ShouldSerializeX methods by name through reflection, so these
    /// private methods still define the defaults it resets to and omits from generated code.
    /// </summary>
    private void ResetFont()
    {
        this.Font = PocketIq2Style.DefaultFont;
    }

    private bool ShouldSerializeFont()
    {
        return !this.Font.Equals( PocketIq2Style.DefaultFont );
    }

    private void ResetInputType()
    {
        InputType = KeyboardInputType.Alpha;
    }

    private bool ShouldSerializeInputType()
    {
        return ( InputType != KeyboardInputType.Alpha );
    }
  }
    #endregion
}

/*
 * Shows modal message boxes for PocketForm's static helpers and tracks which form should own them.
 * Every activated PocketForm stores itself in the shared _current box. A closing form that is
 * still current hands that slot to its Owner, so each dialog is parented to the form the user last
 * brought forward. Most helpers pick the HTML dialog for the six listed languages and the plain
 * PocketMessageBoxForm for any other language. They set caption, icon, text and buttons, show the
 * dialog with ShowDialog, and dispose it. They then turn MessageResult into the value the caller
 * expects, using a default when no button result was recorded. For other languages, MessageBoxCC
 * returns Cancel without showing anything.
 */
using System;
using System.Windows.Forms;
using Win32 = System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Message = Microsoft.WindowsCE.Forms.Message;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.TouchControls;
using Microsoft.WindowsCE.Forms;
using Dorvodor.CE;

namespace Dorvodor.PocketIQ.Controls
{
  #region PocketForm

  public partial class PocketForm
  {
    // The form last activated owns the message boxes; a closing form hands that back to its owner.
    private static readonly System.Runtime.CompilerServices.StrongBox<Form> _current = new System.Runtime.CompilerServices.StrongBox<Form>();
    /// <summary>
    /// Backing field for MessageBoxForm. In this code it is read and written only through that
    /// property, so access from another thread is marshalled onto the form's own thread.
    /// </summary>
    private PocketMessageBoxForm _currentMessageBox;

    /// <summary>
    /// Records this form as the owner for the next message box before base.OnActivated raises
    /// Activated. Handlers that open a message box from that event therefore already see this form
    /// as the owner.
    /// </summary>
    protected override void OnActivated( EventArgs e )
    {
      _current.Value = this;
      base.OnActivated( e );
    }

    /// <summary>
    /// Only the current form hands ownership back; closing a form that is not the last activated
    /// one leaves _current untouched. Owner may be null, in which case later message boxes get no
    /// owner until another PocketForm is activated.
    /// </summary>
    protected override void OnClosed( EventArgs e )
    {
      if ( _current.Value == this )
        _current.Value = Owner;
      base.OnClosed( e );
    }

    #region Static

    #region Message Box

    #region Cancel + Cancel
    /// <summary>
    /// Convenience overload that shows the dialog with no icon.
    /// </summary>
    public static PocketDialogResult MessageBoxCC(string htmlMessage, string title, PocketDialogResult defaultResult)
    {
      return MessageBoxCC( htmlMessage, title, defaultResult, PocketMessageBoxIcon.None );
    }

    /// <summary>
    /// Shows an OK/Cancel HTML dialog and reduces the answer to OK or Cancel, where defaultResult
    /// decides what a Cancel tap means. Example: with defaultResult OK, a Cancel tap fails the
    /// combined test and returns OK; with defaultResult Cancel, the same tap returns Cancel.
    /// </summary>
    public static PocketDialogResult MessageBoxCC( string htmlMessage, string title, PocketDialogResult defaultResult, PocketMessageBoxIcon type )
    {
      // The six listed languages use the HTML dialog, and any other language value takes the
      // default branch. The same split is repeated in every helper below.
      switch ( IQ.Common.CustomResourceManager.Instance.Language )
      {
        case CustomResourceManager.SupportedLanguage.Arabic:
        case CustomResourceManager.SupportedLanguage.Deutsche:
        case CustomResourceManager.SupportedLanguage.English:
        case CustomResourceManager.SupportedLanguage.Farsi:
        case CustomResourceManager.SupportedLanguage.Italiano:
        case CustomResourceManager.SupportedLanguage.Espanol:
        {
          using (PocketHtmlMessageBoxForm form = new PocketHtmlMessageBoxForm())
          {
            form.Caption = title;
            form.MessageType = type;
            form.Html = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.OKCancel;
            // _current.Value can be null if no PocketForm has been activated yet, which leaves the
            // dialog without an owner.
            form.Owner = _current.Value;
            // ShowDialog blocks until the dialog closes. MessageResult is read afterwards, still
            // inside the using block, before the form is disposed.
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            // None means no button click was recorded, and it is treated as Cancel whatever
            // defaultResult is. Only a Cancel tap combined with a Cancel default also yields
            // Cancel; every other tap yields OK.
            if ( result == PocketDialogResult.None ||
                 ( result == PocketDialogResult.Cancel && defaultResult == PocketDialogResult.Cancel) )
              return PocketDialogResult.Cancel;
            else
              return PocketDialogResult.OK;
          }
        }
        // Unlike the other helpers, which fall back to the plain PocketMessageBoxForm here, this
        // branch shows nothing at all.
        default:
          return PocketDialogResult.Cancel;              // Use default.  
                                                          // Returns Cancel by definition of 
                                                          // Cancel + Cancel as this method should not be called
      }
    }
    #endregion

    #region Cancel + OK
    /// <summary>
    /// Convenience overload that shows the dialog with no icon.
    /// </summary>
    public static PocketDialogResult MessageBoxCancelOk( string htmlMessage, string title, PocketDialogResult defaultResult )
    {
      return MessageBoxCancelOk( htmlMessage, title, defaultResult, PocketMessageBoxIcon.None );
    }

    /// <summary>
    /// Shows OK/Cancel and returns the tapped button's result unchanged, or defaultResult when the
    /// dialog closed without a recorded button.
    /// </summary>
    public static PocketDialogResult MessageBoxCancelOk( string htmlMessage, string title, PocketDialogResult defaultResult, PocketMessageBoxIcon type )
    {
      switch ( IQ.Common.CustomResourceManager.Instance.Language )
      {
        case CustomResourceManager.SupportedLanguage.Arabic:
        case CustomResourceManager.SupportedLanguage.Deutsche:
        case CustomResourceManager.SupportedLanguage.English:
        case CustomResourceManager.SupportedLanguage.Farsi:
        case CustomResourceManager.SupportedLanguage.Italiano:
        case CustomResourceManager.SupportedLanguage.Espanol:
        {
          using (PocketHtmlMessageBoxForm form = new PocketHtmlMessageBoxForm())
          {
            form.Caption = title;
            form.MessageType = type;
            form.Html = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.OKCancel;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            // Example: with defaultResult Cancel and the dialog dismissed without a tap, the
            // result is Cancel. A tap on OK gives OK whatever the default is.
            if ( result == PocketDialogResult.None )
              return defaultResult;
            else
              return result;
          }
        }
        default:
          // The plain dialog receives the same text through Message instead of Html and is mapped
          // exactly like the HTML branch. The same pattern holds in the default branches of the
          // helpers below.
          using (PocketMessageBoxForm form = new PocketMessageBoxForm())
          {
            form.Caption = title;
            form.MessageType = type;
            form.Message = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.OKCancel;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            if ( result == PocketDialogResult.None )
              return defaultResult;
            else
              return result;
          }
      }
    }
    #endregion

    #region Cancel + Yes/No

    /// <summary>
    /// Convenience overload that shows the dialog with no icon.
    /// </summary>
    public static PocketDialogResult MessageBoxCancelYesNo(string htmlMessage, string title, PocketDialogResult defaultResult)
    {
      return MessageBoxCancelYesNo( htmlMessage, title, defaultResult, PocketMessageBoxIcon.None );
    }
    /// <summary>
    /// Shows Yes/No buttons. A dismissal without a recorded button returns Cancel whatever
    /// defaultResult is, so Cancel here can only mean the dialog closed without an answer.
    /// </summary>
    public static PocketDialogResult MessageBoxCancelYesNo(string htmlMessage, string title, PocketDialogResult defaultResult, PocketMessageBoxIcon type)
    {
      switch ( IQ.Common.CustomResourceManager.Instance.Language )
      {
        case CustomResourceManager.SupportedLanguage.Arabic:
        case CustomResourceManager.SupportedLanguage.Deutsche:
        case CustomResourceManager.SupportedLanguage.English:
        case CustomResourceManager.SupportedLanguage.Farsi:
        case CustomResourceManager.SupportedLanguage.Italiano:
        case CustomResourceManager.SupportedLanguage.Espanol:
        {
          using (PocketHtmlMessageBoxForm form = new PocketHtmlMessageBoxForm())
          {
            form.Caption = title;
            form.MessageType = type;
            form.Html = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.YesNo;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            // Unlike most helpers, a dismissal returns Cancel rather than defaultResult.
            if ( result == PocketDialogResult.None )
              return PocketDialogResult.Cancel;
            return result == PocketDialogResult.OK ? PocketDialogResult.No : PocketDialogResult.Yes;
          }
        }
        default:
          using (PocketMessageBoxForm form = new PocketMessageBoxForm())
          {
            form.Caption = title;
            form.MessageType = type;
            form.Message = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.YesNo;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            // Same dismissal rule as the HTML branch: no recorded button gives Cancel.
            if ( result == PocketDialogResult.None )
              return PocketDialogResult.Cancel;
            return result == PocketDialogResult.OK ? PocketDialogResult.No : PocketDialogResult.Yes;
          }
      }
    }
    #endregion

    #region OK + OK
    /// <summary>
    /// Uses OK as the dismissal result and no icon.
    /// </summary>
    public static PocketDialogResult MessageBoxOkOk( string htmlMessage, string title )
    {
      return MessageBoxOkOk( htmlMessage, title, PocketMessageBoxIcon.None );
    }

    /// <summary>
    /// Convenience overload that shows the dialog with no icon.
    /// </summary>
    public static PocketDialogResult MessageBoxOkOk( string htmlMessage, string title, PocketDialogResult defaultResult )
    {
      return MessageBoxOkOk( htmlMessage, title, defaultResult, PocketMessageBoxIcon.None );
    }

    /// <summary>
    /// Uses OK as the dismissal result.
    /// </summary>
    public static PocketDialogResult MessageBoxOkOk( string htmlMessage, string title, PocketMessageBoxIcon type )
    {
      return MessageBoxOkOk( htmlMessage, title, PocketDialogResult.OK, type );
    }

    /// <summary>
    /// Shows a single OK button. A tap returns OK; a dismissal without a recorded button returns
    /// defaultResult, which the shorter overloads set to OK.
    /// </summary>
    public static PocketDialogResult MessageBoxOkOk( string htmlMessage, string title, PocketDialogResult defaultResult, PocketMessageBoxIcon type )
    {
      switch ( IQ.Common.CustomResourceManager.Instance.Language )
      {
        case CustomResourceManager.SupportedLanguage.Arabic:
        case CustomResourceManager.SupportedLanguage.Deutsche:
        case CustomResourceManager.SupportedLanguage.English:
        case CustomResourceManager.SupportedLanguage.Farsi:
        case CustomResourceManager.SupportedLanguage.Italiano:
        case CustomResourceManager.SupportedLanguage.Espanol:
        {
          using (PocketHtmlMessageBoxForm form = new PocketHtmlMessageBoxForm())
          {
            form.Caption = title;
            form.MessageType = type;
            form.Html = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.OK;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            if ( result == PocketDialogResult.None )
              return defaultResult;
            else
              return result;
          }
        }
        default:
          using (PocketMessageBoxForm form = new PocketMessageBoxForm())
          {
            form.Caption = title;
            form.MessageType = type;
            form.Message = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.OK;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            if ( result == PocketDialogResult.None )
              return defaultResult;
            else
              return result;
          }
      }
    }
    #endregion

    #region OK + RetryCancel
    /// <summary>
    /// Uses OK as the dismissal result and no icon.
    /// </summary>
    public static PocketDialogResult MessageBoxOkRetryCancel( string htmlMessage, string title )
    {
      return MessageBoxOkRetryCancel( htmlMessage, title, PocketDialogResult.OK, PocketMessageBoxIcon.None );
    }

    /// <summary>
    /// Convenience overload that shows the dialog with no icon.
    /// </summary>
    public static PocketDialogResult MessageBoxOkRetryCancel( string htmlMessage, string title, PocketDialogResult defaultResult )
    {
      return MessageBoxOkRetryCancel( htmlMessage, title, defaultResult, PocketMessageBoxIcon.None );
    }

    /// <summary>
    /// Uses OK as the dismissal result.
    /// </summary>
    public static PocketDialogResult MessageBoxOkRetryCancel( string htmlMessage, string title, PocketMessageBoxIcon type )
    {
      return MessageBoxOkRetryCancel( htmlMessage, title, PocketDialogResult.OK, type );
    }

    /// <summary>
    /// Shows Retry/Cancel and reports Retry as OK. Example: tapping Retry records
    /// DialogResult.Retry, which is returned as OK. Tapping Cancel returns Cancel unchanged, and a
    /// dismissal returns defaultResult.
    /// </summary>
    public static PocketDialogResult MessageBoxOkRetryCancel( string htmlMessage, string title, PocketDialogResult defaultResult, PocketMessageBoxIcon type )
    {
      switch ( IQ.Common.CustomResourceManager.Instance.Language )
      {
        case CustomResourceManager.SupportedLanguage.Arabic:
        case CustomResourceManager.SupportedLanguage.Deutsche:
        case CustomResourceManager.SupportedLanguage.English:
        case CustomResourceManager.SupportedLanguage.Farsi:
        case CustomResourceManager.SupportedLanguage.Italiano:
        case CustomResourceManager.SupportedLanguage.Espanol:
        {
          using (PocketHtmlMessageBoxForm form = new PocketHtmlMessageBoxForm())
          {
            form.Caption = title;
            form.MessageType = type;
            form.Html = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.RetryCancel;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            if ( result == PocketDialogResult.None )
              return defaultResult;

            // Retry is translated to OK so callers compare against OK. Any other recorded result,
            // in practice Cancel, passes through below.
            if ( result == PocketDialogResult.Retry )
              return PocketDialogResult.OK;

            return result;
          }
        }
        default:
          using (PocketMessageBoxForm form = new PocketMessageBoxForm())
          {
            form.Caption = title;
            form.MessageType = type;
            form.Message = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.RetryCancel;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            if ( result == PocketDialogResult.None )
              return defaultResult;

            if ( result == PocketDialogResult.Retry )
              return PocketDialogResult.OK;

            return result;
          }
      }
    }
    #endregion

    #region OK + YesNo

    /// <summary>
    /// Uses OK as the dismissal result.
    /// </summary>
    public static PocketDialogResult MessageBoxOkYesNo(string htmlMessage, string title)
    {
      return MessageBoxOkYesNo( htmlMessage, title, PocketDialogResult.OK );
    }
    /// <summary>
    /// Convenience overload that shows the dialog with no icon.
    /// </summary>
    public static PocketDialogResult MessageBoxOkYesNo(string htmlMessage, string title, PocketDialogResult defaultResult)
    {
      return MessageBoxOkYesNo( htmlMessage, title, defaultResult, PocketMessageBoxIcon.None );
    }
    /// <summary>
    /// Uses OK as the dismissal result.
    /// </summary>
    public static PocketDialogResult MessageBoxOkYesNo(string htmlMessage, string title, PocketMessageBoxIcon type)
    {
      return MessageBoxOkYesNo( htmlMessage, title, PocketDialogResult.OK, type );
    }
    /// <summary>
    /// Shows Yes/No buttons. A dismissal without a recorded button returns defaultResult, which the
    /// shorter overloads set to OK.
    /// </summary>
    public static PocketDialogResult MessageBoxOkYesNo(string htmlMessage, string title, PocketDialogResult defaultResult, PocketMessageBoxIcon type)
    {
      switch ( IQ.Common.CustomResourceManager.Instance.Language )
      {
        case CustomResourceManager.SupportedLanguage.Arabic:
        case CustomResourceManager.SupportedLanguage.Deutsche:
        case CustomResourceManager.SupportedLanguage.English:
        case CustomResourceManager.SupportedLanguage.Farsi:
        case CustomResourceManager.SupportedLanguage.Italiano:
        case CustomResourceManager.SupportedLanguage.Espanol:
        {
          using ( PocketHtmlMessageBoxForm form = new PocketHtmlMessageBoxForm() )
          {
            form.Caption = title;
            form.MessageType = type;
            form.Html = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.YesNo;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            if ( result == PocketDialogResult.None )
              return defaultResult;
            return result == PocketDialogResult.OK ? PocketDialogResult.No : PocketDialogResult.Yes;
          }
        }
        default:
          using ( PocketMessageBoxForm form = new PocketMessageBoxForm() )
          {
            form.Caption = title;
            form.MessageType = type;
            form.Message = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.YesNo;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            if ( result == PocketDialogResult.None )
              return defaultResult;
            return result == PocketDialogResult.OK ? PocketDialogResult.No : PocketDialogResult.Yes;
          }
      }
    }
    #endregion

    #region YesNo + YesNo

    /// <summary>
    /// Convenience overload that shows the dialog with no icon.
    /// </summary>
    public static PocketDialogResult MessageBoxYesNoYesNo(string htmlMessage, string title, PocketDialogResult defaultResult)
    {
      return MessageBoxYesNoYesNo( htmlMessage, title, defaultResult, PocketMessageBoxIcon.None );
    }
    /// <summary>
    /// Shows Yes/No buttons and uses defaultResult == Cancel as a mode switch. With any other
    /// default, a dismissal returns defaultResult. With Cancel, a dismissal returns Yes, a Yes tap
    /// returns Yes, and anything else returns No. Cancel itself is therefore never returned.
    /// </summary>
    public static PocketDialogResult MessageBoxYesNoYesNo(string htmlMessage, string title, PocketDialogResult defaultResult, PocketMessageBoxIcon type)
    {
      switch ( IQ.Common.CustomResourceManager.Instance.Language )
      {
        case CustomResourceManager.SupportedLanguage.Arabic:
        case CustomResourceManager.SupportedLanguage.Deutsche:
        case CustomResourceManager.SupportedLanguage.English:
        case CustomResourceManager.SupportedLanguage.Farsi:
        case CustomResourceManager.SupportedLanguage.Italiano:
        case CustomResourceManager.SupportedLanguage.Espanol:
        {
          using ( PocketHtmlMessageBoxForm form = new PocketHtmlMessageBoxForm() )
          {
            form.Caption = title;
            form.MessageType = type;
            form.Html = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.YesNo;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            // A Cancel default is not returned as such; it selects the second mapping below.
            if ( defaultResult != PocketDialogResult.Cancel )
            {
              if ( result == PocketDialogResult.None )
                return defaultResult;
              return result == PocketDialogResult.OK ? PocketDialogResult.No : PocketDialogResult.Yes;
            }
            else
            {
              if ( result == PocketDialogResult.None )
                return PocketDialogResult.Yes;
              // Example: a No tap records DialogResult.No, which is not Yes, so No is returned.
              return result == PocketDialogResult.Yes ? PocketDialogResult.Yes : PocketDialogResult.No;
            }
          }
        }
        default:
          using ( PocketMessageBoxForm form = new PocketMessageBoxForm() )
          {
            form.Caption = title;
            form.MessageType = type;
            form.Message = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.YesNo;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            if ( defaultResult != PocketDialogResult.Cancel )
            {
              if ( result == PocketDialogResult.None )
                return defaultResult;
              return result == PocketDialogResult.OK ? PocketDialogResult.No : PocketDialogResult.Yes;
            }
            else
            {
              if ( result == PocketDialogResult.None )
                return PocketDialogResult.Yes;
              return result == PocketDialogResult.Yes ? PocketDialogResult.Yes : PocketDialogResult.No;
            }
          }
      }
    }
    #endregion

    #region YesNoCancel + YesNo

    /// <summary>
    /// Convenience overload that shows the dialog with no icon.
    /// </summary>
    public static PocketDialogResult MessageBoxYesNoCancelYesNo(string htmlMessage, string title, PocketDialogResult defaultResult)
    {
      return MessageBoxYesNoCancelYesNo( htmlMessage, title, defaultResult, PocketMessageBoxIcon.None );
    }
    /// <summary>
    /// Shows Yes, No and Cancel. Yes and No pass through, and any other recorded result comes back
    /// as Cancel. defaultResult only decides a dismissal: it is returned itself unless it is
    /// Cancel, in which case a dismissal gives Yes.
    /// </summary>
    public static PocketDialogResult MessageBoxYesNoCancelYesNo(string htmlMessage, string title, PocketDialogResult defaultResult, PocketMessageBoxIcon type)
    {
      switch ( IQ.Common.CustomResourceManager.Instance.Language )
      {
        case CustomResourceManager.SupportedLanguage.Arabic:
        case CustomResourceManager.SupportedLanguage.Deutsche:
        case CustomResourceManager.SupportedLanguage.English:
        case CustomResourceManager.SupportedLanguage.Farsi:
        case CustomResourceManager.SupportedLanguage.Italiano:
        case CustomResourceManager.SupportedLanguage.Espanol:
        {
          using ( PocketHtmlMessageBoxForm form = new PocketHtmlMessageBoxForm() )
          {
            form.Caption = title;
            form.MessageType = type;
            form.Html = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.YesNoCancel;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            if ( defaultResult != PocketDialogResult.Cancel )
            {
              if ( result == PocketDialogResult.None )
                return defaultResult;

              // Example: a tap on the third button records Cancel, which matches neither Yes nor
              // No and falls to the default arm, so Cancel is returned.
              switch ( result )
              {
                case PocketDialogResult.Yes:
                  return PocketDialogResult.Yes;
                case PocketDialogResult.No:
                  return PocketDialogResult.No;
                default:
                  return PocketDialogResult.Cancel;
              }
            }
            else
            {
              // With a Cancel default, a dismissal reads as Yes rather than Cancel.
              if ( result == PocketDialogResult.None )
                return PocketDialogResult.Yes;

              switch ( result )
              {
                case PocketDialogResult.Yes:
                  return PocketDialogResult.Yes;
                case PocketDialogResult.No:
                  return PocketDialogResult.No;
                default:
                  return PocketDialogResult.Cancel;
              }
            }
          }
        }
        default:
          using (PocketMessageBoxForm form = new PocketMessageBoxForm())
          {
            form.Caption = title;
            form.MessageType = type;
            form.Message = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.YesNoCancel;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            // Same mapping as the HTML branch: defaultResult matters only when no button was
            // recorded.
            if ( defaultResult != PocketDialogResult.Cancel )
            {
              if ( result == PocketDialogResult.None )
                return defaultResult;

              switch ( result )
              {
                case PocketDialogResult.Yes:
                  return PocketDialogResult.Yes;
                case PocketDialogResult.No:
                  return PocketDialogResult.No;
                default:
                  return PocketDialogResult.Cancel;
              }
            }
            else
            {
              if ( result == PocketDialogResult.None )
                return PocketDialogResult.Yes;

              switch ( result )
              {
                case PocketDialogResult.Yes:
                  return PocketDialogResult.Yes;
                case PocketDialogResult.No:
                  return PocketDialogResult.No;
                default:
                  return PocketDialogResult.Cancel;
              }
            }
          }
      }
    }
    #endregion

    #region RetryCancel + YesNo

    /// <summary>
    /// Convenience overload that shows the dialog with no icon.
    /// </summary>
    public static PocketDialogResult MessageBoxRetryCancelYesNo(string htmlMessage, string title, PocketDialogResult defaultResult)
    {
      return MessageBoxRetryCancelYesNo( htmlMessage, title, defaultResult, PocketMessageBoxIcon.None );
    }
    /// <summary>
    /// Shows Yes/No buttons and maps results exactly as MessageBoxYesNoYesNo does. A defaultResult
    /// of Cancel again means a dismissal returns Yes and Cancel is never returned.
    /// </summary>
    public static PocketDialogResult MessageBoxRetryCancelYesNo(string htmlMessage, string title, PocketDialogResult defaultResult, PocketMessageBoxIcon type)
    {
      switch ( IQ.Common.CustomResourceManager.Instance.Language )
      {
        case CustomResourceManager.SupportedLanguage.Arabic:
        case CustomResourceManager.SupportedLanguage.Deutsche:
        case CustomResourceManager.SupportedLanguage.English:
        case CustomResourceManager.SupportedLanguage.Farsi:
        case CustomResourceManager.SupportedLanguage.Italiano:
        case CustomResourceManager.SupportedLanguage.Espanol:
        {
          using ( PocketHtmlMessageBoxForm form = new PocketHtmlMessageBoxForm() )
          {
            form.Caption = title;
            form.MessageType = type;
            form.Html = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.YesNo;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            if ( defaultResult != PocketDialogResult.Cancel )
            {
              if ( result == PocketDialogResult.None )
                return defaultResult;
              return result == PocketDialogResult.OK ? PocketDialogResult.No : PocketDialogResult.Yes;
            }
            else
            {
              if ( result == PocketDialogResult.None )
                return PocketDialogResult.Yes;
              return result == PocketDialogResult.Yes ? PocketDialogResult.Yes : PocketDialogResult.No;
            }
          }
        }
        default:
          using ( PocketMessageBoxForm form = new PocketMessageBoxForm() )
          {
            form.Caption = title;
            form.MessageType = type;
            form.Message = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.YesNo;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            if ( defaultResult != PocketDialogResult.Cancel )
            {
              if ( result == PocketDialogResult.None )
                return defaultResult;
              return result == PocketDialogResult.OK ? PocketDialogResult.No : PocketDialogResult.Yes;
            }
            else
            {
              if ( result == PocketDialogResult.None )
                return PocketDialogResult.Yes;
              return result == PocketDialogResult.Yes ? PocketDialogResult.Yes : PocketDialogResult.No;
            }
          }
      }
    }
    #endregion

    #region YesNo + YesNoCancel
    /// <summary>
    /// Convenience overload that shows the dialog with no icon.
    /// </summary>
    public static PocketDialogResult MessageBoxYesNoYesNoCancel(string htmlMessage, string title, PocketDialogResult defaultResult)
    {
      return MessageBoxYesNoYesNoCancel( htmlMessage, title, defaultResult, PocketMessageBoxIcon.None );
    }
    /// <summary>
    /// Shows Yes/No buttons and maps a Yes result to Yes and an OK result to No. What other results
    /// become depends on defaultResult. Example: a No tap records No, which matches neither arm. It
    /// returns Cancel when defaultResult is not Cancel, and No when defaultResult is Cancel.
    /// </summary>
    public static PocketDialogResult MessageBoxYesNoYesNoCancel(string htmlMessage, string title, PocketDialogResult defaultResult, PocketMessageBoxIcon type)
    {
      switch ( IQ.Common.CustomResourceManager.Instance.Language )
      {
        case CustomResourceManager.SupportedLanguage.Arabic:
        case CustomResourceManager.SupportedLanguage.Deutsche:
        case CustomResourceManager.SupportedLanguage.English:
        case CustomResourceManager.SupportedLanguage.Farsi:
        case CustomResourceManager.SupportedLanguage.Italiano:
        case CustomResourceManager.SupportedLanguage.Espanol:
        {
          using ( PocketHtmlMessageBoxForm form = new PocketHtmlMessageBoxForm() )
          {
            form.Caption = title;
            form.MessageType = type;
            form.Html = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.YesNo;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            if ( defaultResult != PocketDialogResult.Cancel )
            {
              if ( result == PocketDialogResult.None )
                return defaultResult;
              switch ( result )
              {
                case PocketDialogResult.Yes:
                  return PocketDialogResult.Yes;
                case PocketDialogResult.OK:
                  return PocketDialogResult.No;
                default:
                  return PocketDialogResult.Cancel;
              }
            }
            else
            {
              // With a Cancel default, a dismissal returns Yes, and every remaining case returns
              // Yes or No, so Cancel is never returned on this path.
              if ( result == PocketDialogResult.None )
                return PocketDialogResult.Yes;
              switch ( result )
              {
                case PocketDialogResult.Yes:
                  return PocketDialogResult.Yes;
                case PocketDialogResult.OK:
                  return PocketDialogResult.No;
                default:
                  return PocketDialogResult.No;
              }
            }
          }
        }
        default:
          using ( PocketMessageBoxForm form = new PocketMessageBoxForm() )
          {
            form.Caption = title;
            form.MessageType = type;
            form.Message = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.YesNo;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            if ( defaultResult != PocketDialogResult.Cancel )
            {
              if ( result == PocketDialogResult.None )
                return defaultResult;
              switch ( result )
              {
                case PocketDialogResult.Yes:
                  return PocketDialogResult.Yes;
                case PocketDialogResult.OK:
                  return PocketDialogResult.No;
                default:
                  return PocketDialogResult.Cancel;
              }
            }
            else
            {
              if ( result == PocketDialogResult.None )
                return PocketDialogResult.Yes;
              switch ( result )
              {
                case PocketDialogResult.Yes:
                  return PocketDialogResult.Yes;
                case PocketDialogResult.OK:
                  return PocketDialogResult.No;
                default:
                  return PocketDialogResult.No;
              }
            }
          }
      }
    }
    #endregion

    #region OK
    /// <summary>
    /// Overloads without defaultResult use Cancel here, unlike MessageBoxOkOk, which uses OK. A
    /// dismissal from this helper therefore reads as Cancel.
    /// </summary>
    public static PocketDialogResult MessageBoxOk( string htmlMessage, string title )
    {
      return MessageBoxOk( htmlMessage, title, PocketDialogResult.Cancel, PocketMessageBoxIcon.None );
    }

    /// <summary>
    /// Convenience overload that shows the dialog with no icon.
    /// </summary>
    public static PocketDialogResult MessageBoxOk( string htmlMessage, string title, PocketDialogResult defaultResult )
    {
      return MessageBoxOk( htmlMessage, title, defaultResult, PocketMessageBoxIcon.None );
    }

    /// <summary>
    /// Uses Cancel as the dismissal result.
    /// </summary>
    public static PocketDialogResult MessageBoxOk( string htmlMessage, string title, PocketMessageBoxIcon type )
    {
      return MessageBoxOk( htmlMessage, title, PocketDialogResult.Cancel, type );
    }

    /// <summary>
    /// Shows a single OK button. A tap returns OK; a dismissal without a recorded button returns
    /// defaultResult.
    /// </summary>
    public static PocketDialogResult MessageBoxOk( string htmlMessage, string title, PocketDialogResult defaultResult, PocketMessageBoxIcon type )
    {
      switch ( IQ.Common.CustomResourceManager.Instance.Language )
      {
        case CustomResourceManager.SupportedLanguage.Arabic:
        case CustomResourceManager.SupportedLanguage.Deutsche:
        case CustomResourceManager.SupportedLanguage.English:
        case CustomResourceManager.SupportedLanguage.Farsi:
        case CustomResourceManager.SupportedLanguage.Italiano:
        case CustomResourceManager.SupportedLanguage.Espanol:
        {
          using (PocketHtmlMessageBoxForm form = new PocketHtmlMessageBoxForm())
          {
            form.Caption = title;
            form.MessageType = type;
            form.Html = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.OK;
            form.Owner = _current.Value;
            form.ShowDialog();

            PocketDialogResult result = form.MessageResult;
            if ( result == PocketDialogResult.None )
              return defaultResult;
            else
              return result;
          }
        }
        default:
          using (PocketMessageBoxForm form = new PocketMessageBoxForm())
          {
            form.Caption = title;
            form.MessageType = type;
            form.Message = htmlMessage;
            form.Buttons = PocketMessageBoxButtons.OK;
            form.Owner = _current.Value;
            form.ShowDialog();
            
            PocketDialogResult result = form.MessageResult;
            if ( result == PocketDialogResult.None )
              return defaultResult;
            else
              return result;
          }
      }
    }
    #endregion

    #endregion

    /// <exclude/>
    public static bool IsMessageBoxShowing( IWin32Window owner )
    {
      // Only a PocketForm owner can be checked. Any other window, including a null owner, reports
      // false.
      if ( owner is PocketForm )
      {
        // Reads through MessageBoxForm, so the check is marshalled onto the owner's thread when
        // called from another thread.
        return ( (PocketForm) owner ).MessageBoxForm != null;
      }

      return false;
    }
    #endregion

    /// <summary>
    /// Gets or sets the message box tracked for this form. When called off the form's thread it
    /// goes through Invoke, so the backing field is only touched on that thread.
    /// </summary>
    protected PocketMessageBoxForm MessageBoxForm
    {
      get
      {

        if ( !InvokeRequired )
          return _currentMessageBox;
        else
          return (PocketMessageBoxForm) Invoke( new Func<PocketMessageBoxForm>( delegate { return _currentMessageBox; } ) );

      }
      set
      {
        if ( !InvokeRequired )
          _currentMessageBox = value;
        else
          Invoke( new Action( delegate { _currentMessageBox = value; } ) );
      }
    }
  }
  #endregion
}

/*
 * Draws a touch-scrolling list of network rows, each with an optional connected checkmark, the
 * name, a security icon, a signal-strength icon and an optional right arrow. The list owns its
 * column and item collections and hands them to the TouchList base through BaseColumns and
 * BaseItems, while BuildItemForRow turns bound data rows into items. When the platform is not
 * Win32NT the constructor enlarges rows and padding and loads twelve paired normal and white
 * images, which Dispose releases under the same check. OnDrawItem sends normal-mode painting to
 * DrawItemInternal, which places icons from both edges and shrinks the text rectangle to whatever
 * space is left.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.TouchControls;
using Dorvodor.CE.Windows.Forms;
using DrawMode = Dorvodor.CE.Windows.Forms.DrawMode;
using DrawItemEventArgs = Dorvodor.CE.Windows.Forms.DrawItemEventArgs;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;
using StateFlags = Dorvodor.CE.Windows.Forms.DrawItemState;
using Microsoft.WindowsCE.Forms;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.Common;

namespace Dorvodor.PocketIQ.Controls
{
  public class PocketNetworkList : TouchList
  {
    /// <summary>
    /// Column headers owned by this list and reached by the base class only through BaseColumns.
    /// </summary>
    private TouchListColumnHeaderCollection columns;
    /// <summary>
    /// Typed item store shared by BaseItems, Items, SelectedItem, BuildItemForRow and drawing,
    /// which indexes it with the row index of each draw event.
    /// </summary>
    private PocketNetworkListItemCollection items;

    /// <summary>
    /// Pixel gap around each icon and the text; 4 by default, raised to 10 in the constructor along
    /// with the row height.
    /// </summary>
    private int Padding = 4;
    private AlphaImage alphaImageRightArrow;
    private AlphaImage alphaImageRightArrowWhite;
    private AlphaImage alphaImageCheckmark;
    private AlphaImage alphaImageCheckmarkWhite;
    private AlphaImage alphaImageWifiSecurity;
    private AlphaImage alphaImageWifiSecurityWhite;

    /// <summary>
    /// Compared with SignalStrength while drawing: values of -67 and up get the good icon, -71 to
    /// -68 fair, -89 to -72 poor, and -90 or lower no icon at all.
    /// </summary>
    const int		SignalFairThreshold				= -67;
    const int		SignalPoorThreshold				= -71;
    const int		SignalNoneThreshold				= -90;

    private AlphaImage alphaImageWifiSignalFair;
    private AlphaImage alphaImageWifiSignalFairWhite;
    private AlphaImage alphaImageWifiSignalGood;
    private AlphaImage alphaImageWifiSignalGoodWhite;
    private AlphaImage alphaImageWifiSignalPoor;
    private AlphaImage alphaImageWifiSignalPoorWhite;

    public PocketNetworkList()
    {
      this.columns = new TouchListColumnHeaderCollection(this);
      this.items = new PocketNetworkListItemCollection(this);
      this.TouchScrollVerticalTheshold = 10;

      // do we need to increase the size of items?
      if (Environment.OSVersion.Platform != PlatformID.Win32NT)
      {
        // Each icon comes in a normal and a white variant so it stays visible on a highlighted
        // row.
        this.ItemHeight = 80;
        this.alphaImageRightArrow = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.Arrow_Right_HD.png");
        this.alphaImageRightArrowWhite = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.Arrow_Right_White_HD.png");
        this.alphaImageCheckmark = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.checkmark_hd.png");
        this.alphaImageCheckmarkWhite = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.checkmark_white_hd.png");
        this.alphaImageWifiSecurity = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.wifihd-security.png");
        this.alphaImageWifiSecurityWhite = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.wifihd-security white.png"); 
        this.alphaImageWifiSignalFair = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.wifihd-signal-fair.png");
        this.alphaImageWifiSignalFairWhite = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.wifihd-signal-fair white.png");
        this.alphaImageWifiSignalGood = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.wifihd-signal-good.png");
        this.alphaImageWifiSignalGoodWhite = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.wifihd-signal-good white.png");
        this.alphaImageWifiSignalPoor = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.wifihd-signal-poor.png");
        this.alphaImageWifiSignalPoorWhite = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.wifihd-signal-poor white.png");
        this.Padding = 10;
      }
    }

    public override IList<TouchListColumnHeader> BaseColumns
    {
      get { return this.columns; }
    }

    public override IList<TouchListItem> BaseItems
    {
      get { return  this.items; }
    }

    public PocketNetworkListItemCollection Items
    {
      get { return this.items; }
    }

    public PocketNetworkListItem SelectedItem
    {
       get
      {
        // An index of -1 or any index outside the item count yields null instead of throwing.
        if (this.SelectedIndex >= 0 && this.SelectedIndex < this.items.Count)
        {
          return this.items[this.SelectedIndex] as PocketNetworkListItem;
        }
        else
        {
          return null;
        }
      }
      set
      {
        // Compares items by reference; a value that matches no item leaves SelectedIndex
        // unchanged.
        foreach (PocketNetworkListItem item in this.items)
        {
          if (item == value)
          {
            this.SelectedIndex = this.items.IndexOf(item);
            break;
          }
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      // The images are loaded only on the device, so this check has to match the constructor's
      // check. Otherwise the fields are null.
      if(disposing && Environment.OSVersion.Platform != PlatformID.Win32NT)
      {
        this.alphaImageRightArrow.Dispose();
        this.alphaImageRightArrowWhite.Dispose();
        this.alphaImageCheckmark.Dispose();
        this.alphaImageCheckmarkWhite.Dispose();
        this.alphaImageWifiSecurity.Dispose();
        this.alphaImageWifiSecurityWhite.Dispose();
        this.alphaImageWifiSignalFair.Dispose();
        this.alphaImageWifiSignalFairWhite.Dispose();
        this.alphaImageWifiSignalGood.Dispose();
        this.alphaImageWifiSignalGoodWhite.Dispose();
        this.alphaImageWifiSignalPoor.Dispose();
        this.alphaImageWifiSignalPoorWhite.Dispose();
      }
      base.Dispose(disposing);
    }

    protected override TouchListItem BuildItemForRow(object row)
    {
      string text = string.Empty;
      // A null or empty DisplayMember falls back to the row's own ToString.
      if (this.DisplayMember != null && this.DisplayMember != string.Empty)
      {
        text = this.properties[this.DisplayMember].GetValue(row).ToString();
      }
      else
      {
        text = row.ToString();
      }
      // Add stores the text as a new item and returns it, so the base class receives the item now
      // held in the collection.
      return this.items.Add(text);
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      if (this.DrawMode == DrawMode.Normal)
      {
        this.DrawItemInternal(e);
      }
      else
      {
        base.OnDrawItem(e);
      }
    }

    protected override void OnSelectedIndexChanged(EventArgs e)
    {
      // Repaints before raising the event so the old and new rows already show their new highlight
      // state when handlers run.
      this.Refresh();
      base.OnSelectedIndexChanged(e);
    }

    internal void DrawItemInternal(DrawItemEventArgs e)
    {
      {
        Rectangle bounds = e.Bounds;
        // Keeps row content clear of the vertical scrollbar while it is shown.
        if (this.vScroll.Visible)
        {
          bounds.Width -= this.vScroll.Width;
        }

        bool disabled = (e.State & StateFlags.Disabled) == StateFlags.Disabled;
        bool focused = (e.State & StateFlags.Focus) == StateFlags.Focus;
        bool selected = (e.State & StateFlags.Selected) == StateFlags.Selected;

        // Background precedence: selected and focused gets Highlight, focus alone FocusLight, then
        // the background image, then a non-transparent BackColor; otherwise nothing is painted.
        if (selected && focused)
        {
          e.DrawBackground(PocketIq2Style.Highlight);
        }
        else if (focused)
        {
          e.DrawBackground(PocketIq2Style.FocusLight);
        }
        else if (this.BackgroundImage != null)
        {
          e.Graphics.DrawImage(this.BackgroundImage, e.Bounds, e.Bounds, GraphicsUnit.Pixel);
        }
        else if (e.BackColor != Color.Transparent)
        {
          e.DrawBackground(e.BackColor);
        }

        PocketNetworkListItem item = this.items[e.Index];

        // Only a row that is both selected and focused gets highlight text; a selected row without
        // focus keeps ControlText to match its unhighlighted background.
        Color foreColor = SystemColors.ControlText;
        if (disabled)
        {
          foreColor = SystemColors.GrayText;
        }
        else if (selected)
        {
          if (focused)
          {
            foreColor = PocketIq2Style.HighlightText;
          }
        }

        int rightArrowWidth = 0;
        if (item.ShowRightArrow)
        {
          // The arrow switches to white on selection alone, while the checkmark, security and
          // signal icons also require focus.
          AlphaImage image = selected ? this.alphaImageRightArrowWhite : this.alphaImageRightArrow;
          rightArrowWidth = image.Width;
          Rectangle rtImageBounds = new Rectangle(bounds.Right - this.Padding - image.Width, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
          image.Draw(e.Graphics, rtImageBounds);
        }

        // Reserves the arrow column plus padding at the right edge; for example a 480-pixel row
        // with a 30-pixel arrow and padding 10 narrows to 440 here.
        bounds.Width -= this.Padding + rightArrowWidth;
        if (!item.IsLabel)
        {
          // if it's connected, show the checkmark
          if (item.IsConnected)
          {
            AlphaImage image = selected && focused ? this.alphaImageCheckmarkWhite : this.alphaImageCheckmark;
            // Drawn at the left edge, after which X moves right and the width shrinks by the same
            // amount so the name starts after the checkmark.
            Rectangle rtImageBounds = new Rectangle(bounds.X + this.Padding, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
            image.Draw(e.Graphics, rtImageBounds);

            // offset the width
            bounds.X += image.Width + this.Padding;
            bounds.Width -= image.Width + this.Padding;
          }

          // show secure icon if need be
          if (item.IsSecure)
          {
            AlphaImage image = selected && focused ? this.alphaImageWifiSecurityWhite : this.alphaImageWifiSecurity;
            // Right-aligned against the edge left after the arrow was reserved.
            Rectangle rtImageBounds = new Rectangle(bounds.Right - this.Padding - image.Width, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
            image.Draw(e.Graphics, rtImageBounds);
          }
          // The security column is reserved even when no icon is drawn, so names on secure and
          // open rows end at the same column.
          bounds.Width -= this.Padding + this.alphaImageWifiSecurity.Width;

          // draw signal strength
          if (item.SignalStrength > SignalNoneThreshold)
          {
            // Example: a strength of -69 passes the -90 check, is not below -71 but is below -67,
            // so the fair image is chosen.
            AlphaImage signalImage = null;
            if (selected && focused)
            {
              if (item.SignalStrength < SignalPoorThreshold)
              {
                signalImage = this.alphaImageWifiSignalPoorWhite;
              }
              else if (item.SignalStrength < SignalFairThreshold)
              {
                signalImage = this.alphaImageWifiSignalFairWhite;
              }
              else
              {
                signalImage = this.alphaImageWifiSignalGoodWhite;
              }
            }
            else
            {
              if (item.SignalStrength < SignalPoorThreshold)
              {
                signalImage = this.alphaImageWifiSignalPoor;
              }
              else if (item.SignalStrength < SignalFairThreshold)
              {
                signalImage = this.alphaImageWifiSignalFair;
              }
              else
              {
                signalImage = this.alphaImageWifiSignalGood;
              }
            }

            // Placed immediately left of the security column, vertically centred in the row.
            Rectangle rtImageBounds = new Rectangle(bounds.Right - this.Padding - signalImage.Width, bounds.Y + (bounds.Height - signalImage.Height) / 2, signalImage.Width, signalImage.Height);
            signalImage.Draw(e.Graphics, rtImageBounds);
          }
          // Reserves the width of the good image whether or not an icon was drawn, keeping the
          // text column the same for all signal levels.
          bounds.Width -= this.Padding + this.alphaImageWifiSignalGood.Width;
        }
        // Insets the text by one padding on each side; label rows skip the icon columns and get
        // the full width up to the arrow.
        bounds.X += this.Padding;
        bounds.Width -= this.Padding;

        // Names wider than the remaining rectangle are cut to one vertically centred line ending
        // in an ellipsis.
        TextFormatFlags formatting = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;

        TextRenderer.DrawText(e.Graphics, item.Text, item.Font, bounds, foreColor, formatting);
      }
    }
  }
}

/*
 * A touch list control that draws each item as two text lines, with the text on top and an
 * optional id and value below, plus an optional per-row button, star toggle or lock icon. Drawing
 * and hit testing use the same bounds helpers, so the area that is painted is the area that
 * responds to a tap. A press on a button or star is stored by item index on mouse down. It raises
 * ButtonClicked or StarClicked only if the mouse up lands inside the same rectangle, and all other
 * presses go to the base list. The Reset and ShouldSerialize pairs follow the WinForms designer
 * convention for default property values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.PocketIQ.Controls
{
  public class PocketDatapointList : TouchList
  {
    /// <summary>
    /// Inset in pixels on every side of an item, also used as the gap between a button or star and
    /// the neighbouring content.
    /// </summary>
    private const int Padding = 4;

    /// <summary>
    /// Index of the item whose button is held down, or -1 when none is. OnMouseDown returns right
    /// after setting either this field or the star field, so one press sets at most one of them.
    /// </summary>
    private int buttonPressedItemIndex;
    /// <summary>
    /// Index of the item whose star is held down, or -1 when none is.
    /// </summary>
    private int starPressedItemIndex;

    private TouchListColumnHeaderCollection columns;
    private PocketDatapointListItemCollection items;

    private PocketImage imageStar;
    private PocketImage imageStarGray;
    private PocketImage imageLock;
    private PocketImage imageLockGray;

    public PocketDatapointList()
    {
      columns = new TouchListColumnHeaderCollection(this);
      items = new PocketDatapointListItemCollection(this);
      buttonPressedItemIndex = -1;
      starPressedItemIndex = -1;

      this.Font = PocketIq2Style.DefaultListItemFont;
      this.HeaderFont = PocketIq2Style.DefaultListHeaderFont;
      // These defaults must stay equal to the values in the
      // ResetItemHeight/ShouldSerializeItemHeight and
      // ResetColumnHeight/ShouldSerializeColumnHeight pairs below.
      this.ItemHeight = 100;
      this.ColumnHeight = 70;
      this.TouchScrollVerticalTheshold = 10;

      // The images are loaded on the device and stay null in the Windows desktop designer.
      if (System.Environment.OSVersion.Platform != PlatformID.Win32NT)
      {
        // When these stay null, GetStarBounds returns Rectangle.Empty, so stars are neither drawn
        // nor tappable, and lock icons are skipped.
        imageStar = PocketImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.favoriteshd.png");
        imageStarGray = PocketImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.favoriteshd_gray.png");
        imageLock = PocketImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.Lock.png");
        imageLockGray = PocketImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.LockGrey.png");
      }
    }

    public event PocketListItemEventHandler ButtonClicked;
    public event PocketListItemEventHandler StarClicked;

    public override IList<TouchListColumnHeader> BaseColumns
    {
      get { return this.columns; }
    }

    public override IList<TouchListItem> BaseItems
    {
      get { return this.items; }
    }

    public PocketDatapointListItemCollection Items
    {
      get { return this.items; }
    }

    public PocketDatapointListItem SelectedItem
    {
      get 
      {
        // Any out-of-range index, such as -1 for no selection, yields null.
        if ((this.SelectedIndex >= 0) && (this.SelectedIndex < this.items.Count))
        {
          return this.items[this.SelectedIndex];
        }
        else
        {
          return null;
        }
      }
      set
      {
        // Null clears the selection. An item that is not found in the list leaves SelectedIndex
        // unchanged.
        if (value == null)
        {
          this.SelectedIndex = -1;
          return;
        }

        foreach (PocketDatapointListItem item in this.items)
        {
          if (item == value)
          {
            this.SelectedIndex = this.items.IndexOf(item);
            break;
          }
        }
      }
    }

    /// <summary>
    /// With DisplayMember set, the row's property of that name is read through the properties
    /// lookup and converted with ToString. Otherwise the row's own ToString is used. The text is
    /// added to items, and the created item is returned.
    /// </summary>
    protected override TouchListItem BuildItemForRow(object row)
    {
      string text = string.Empty;

      if ((this.DisplayMember != null) && (this.DisplayMember != string.Empty))
      {
        text = this.properties[this.DisplayMember].GetValue(row).ToString();
      }
      else
      {
        text = row.ToString();
      }

      return this.items.Add(text);
    }

    protected virtual void OnButtonClicked(PocketListItemEventArgs e)
    {
      if (this.ButtonClicked != null)
      {
        this.ButtonClicked(this, e);
      }
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      // Custom drawing applies only in Normal mode. Other modes fall back to the base drawing.
      if (this.DrawMode == DrawMode.Normal)
      {
        this.DrawItemInternal(e);
      }
      else
      {
        base.OnDrawItem(e);
      }
    }

    /// <summary>
    /// The button is tested before the star, so the button wins where the two overlap. Both paths
    /// return early, so the base list never sees that press.
    /// </summary>
    protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
    {
      int index = this.GetItemAt(e.X, e.Y);
 
      if (index != -1)
      {
        PocketDatapointListItem item = this.Items[index];
        Rectangle buttonBounds = this.GetButtonBounds(item);

        if (buttonBounds.Contains(e.X, e.Y))
        {
          this.buttonPressedItemIndex = index;
          this.Invalidate(buttonBounds);
          return;
        }
        if (this.GetStarBounds(item).Contains(e.X, e.Y))
        {
          this.starPressedItemIndex = index;
          return;
        }
      }

      base.OnMouseDown(e);
    }
    
    protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
    {
      // A click counts only if the release is still inside the pressed rectangle, which is
      // recomputed here. A release outside cancels the press silently, and the index is reset
      // either way.
      if (this.buttonPressedItemIndex != -1)
      {
        PocketDatapointListItem item = this.Items[this.buttonPressedItemIndex];
        Rectangle buttonBounds = this.GetButtonBounds(item);

        if (buttonBounds.Contains(e.X, e.Y))
        {
          this.OnButtonClicked(new PocketListItemEventArgs(this.buttonPressedItemIndex));
        }

        this.buttonPressedItemIndex = -1;
        this.Invalidate(buttonBounds);
      }
      else if (this.starPressedItemIndex != -1)
      {
        PocketDatapointListItem item = this.Items[this.starPressedItemIndex];
        Rectangle starBounds = GetStarBounds(item);

        if (starBounds.Contains(e.X, e.Y))
        {
          // Starred is flipped before StarClicked is raised, so handlers already see the new
          // value.
          item.Starred = !item.Starred;
          this.OnStarClicked(new PocketListItemEventArgs(this.starPressedItemIndex));
        }

        this.starPressedItemIndex = -1;
        this.Invalidate(starBounds);
      }
      else
      {
        base.OnMouseUp(e);
      }
    }

    protected override void OnSelectedIndexChanged(EventArgs e)
    {
      // Repaints the whole control before the base raises the selection event, so the old and new
      // highlighted rows are both redrawn.
      this.Refresh();

      base.OnSelectedIndexChanged(e);
    }

    protected virtual void OnStarClicked(PocketListItemEventArgs e)
    {
      if (this.StarClicked != null)
      {
        this.StarClicked(this, e);
      }
    }

    /// <summary>
    /// Lays out one row: background, then the button, then the lock or star icon at the top right,
    /// then the top text, then the id column and right-aligned value on the bottom line.
    /// </summary>
    internal void DrawItemInternal(DrawItemEventArgs e)
    {
      PocketDatapointListItem item = this.items[e.Index];
      Rectangle textBounds = this.GetItemPaddedBounds(item);
      bool disabled = (e.State & DrawItemState.Disabled) == DrawItemState.Disabled;
      bool focus = (e.State & DrawItemState.Focus) == DrawItemState.Focus;
      bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

      // Selected and focused rows get the highlight. A custom BackColor is used as given.
      // Otherwise even rows use BackColor and odd rows use Gainsboro, so index 3 is Gainsboro.
      if ((selected == true) && (focus == true))
      {
        e.DrawBackground(PocketIq2Style.Highlight);
      }
      else if (e.BackColor != this.BackColor)
      {
        e.DrawBackground(e.BackColor);
      }
      else if (e.Index % 2 == 0)
      {
        e.DrawBackground(e.BackColor);
      }
      else
      {
        e.DrawBackground(Color.Gainsboro);
      }

      if (item.ShowButton == true)
      {
        // draw the button
        Rectangle buttonBounds = this.GetButtonBounds(item);
        ButtonState state = (buttonPressedItemIndex == -1) ? ButtonState.Normal : ButtonState.Pushed;
        PocketButtonRenderer.DrawButton(e.Graphics, buttonBounds, item.ButtonText, item.ButtonFont, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter, false, state, item.ButtonColor, System.Drawing.Color.White);

        // Example: with padded X=4, width 200, and a right-aligned button 60 wide, the button
        // starts at 144 and the text width becomes 144-4-4=136. A left button instead moves the
        // text start past it and shrinks the width by the button width plus Padding.
        if (item.ButtonRightAligned == true)
        {
          textBounds.Width = buttonBounds.X - Padding - textBounds.X;
        }
        else
        {
          textBounds.X = buttonBounds.Right + Padding;
          textBounds.Width -= buttonBounds.Width + Padding;
        }
      }

      // The top line is as tall as a "W" in the item font, and the bottom line takes the remaining
      // height.
      SizeF size = e.Graphics.MeasureString("W", item.Font);
      Rectangle topTextBounds = textBounds;
      topTextBounds.Height = (int)size.Height;

      Rectangle bottomTextBounds = textBounds;
      bottomTextBounds.Y = topTextBounds.Bottom;
      bottomTextBounds.Height -= topTextBounds.Height;

      // When ShowLock is set, the star branch is not reached, so no star is drawn on that row. The
      // lock is drawn only when Locked is set, in colour if Unlockable and in gray if not.
      if (item.ShowLock == true)
      {
        if (item.Locked == true)
        {
          Rectangle imageBounds = Rectangle.Empty;
          if (item.Unlockable == true)
          {
            if (imageLock != null)
            {
              imageBounds = new Rectangle(topTextBounds.Right - imageLock.Width, textBounds.Y, imageLock.Width, imageLock.Height);
              imageLock.Draw(e.Graphics, imageBounds);
            }
          }
          else
          {
            if (imageLockGray != null)
            {
              imageBounds = new Rectangle(topTextBounds.Right - imageLockGray.Width, textBounds.Y, imageLockGray.Width, imageLockGray.Height);
              imageLockGray.Draw(e.Graphics, imageBounds);
            }
          }

          // If the chosen image is null, imageBounds stays empty and nothing is subtracted.
          topTextBounds.Width -= imageBounds.Width;
        }
      }
      else if (item.ShowStar == true && imageStar != null)
      {
        Rectangle starBounds = this.GetStarBounds(item);
        if (item.Starred == true)
        {
          imageStar.Draw(e.Graphics, starBounds);
        }
        else
        {
          imageStarGray.Draw(e.Graphics, starBounds);
        }

        topTextBounds.Width -= imageStar.Width;
      }

      // Disabled rows use gray text. Selected rows use highlight text only while focused, matching
      // the background rule above.
      Color color = SystemColors.ControlText;

      if (disabled == true)
      {
        color = SystemColors.GrayText;
      }
      else if (selected == true)
      {
        if (focus == true)
        {
          color = PocketIq2Style.HighlightText;
        }
      }

      TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;

      TextRenderer.DrawText(e.Graphics, item.Text, item.Font, topTextBounds, color, flags);

      if (!string.IsNullOrEmpty(item.Id))
      {
        // The id column is always six zeros wide, whatever the id's length, so values line up
        // across rows.
        SizeF size2 = e.Graphics.MeasureString("000000", item.Font);
        Rectangle idBounds = bottomTextBounds;
        idBounds.Width = (int)size2.Width;

        TextRenderer.DrawText(e.Graphics, item.Id, item.Font, idBounds, color, TextFormatFlags.Left);
        // The value area starts right after the fixed-width id column.
        bottomTextBounds.X += idBounds.Width;
        bottomTextBounds.Width -= idBounds.Width;
      }

      // The value is right-aligned to the bottom of the second line and ends in an ellipsis when
      // it does not fit.
      TextRenderer.DrawText(e.Graphics, item.Value, item.Font, bottomTextBounds, color, TextFormatFlags.Right | TextFormatFlags.Bottom | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
    }

    /// <summary>
    /// The button fills the full padded height, ButtonWidth wide, at the left or right edge.
    /// Rectangle.Empty contains no point, so rows without a button never register a button hit.
    /// </summary>
    private Rectangle GetButtonBounds(PocketDatapointListItem item)
    {
      if (item.ShowButton == true)
      {
        Rectangle itemPaddedBounds = this.GetItemPaddedBounds(item);

        if (item.ButtonRightAligned == true)
        {
          return new Rectangle(itemPaddedBounds.Right - item.ButtonWidth, itemPaddedBounds.Y, item.ButtonWidth, itemPaddedBounds.Height);
        }
        else
        {
          return new Rectangle(itemPaddedBounds.X, itemPaddedBounds.Y, item.ButtonWidth, itemPaddedBounds.Height);
        }
      }

      return Rectangle.Empty;
    }

    /// <summary>
    /// Example: a row 240 wide shrinks to 232 after the inset, and to 219 with a 13-pixel visible
    /// scrollbar, so content never sits under the scrollbar.
    /// </summary>
    private Rectangle GetItemPaddedBounds(PocketDatapointListItem item)
    {
      Rectangle bounds = item.Bounds;
      bounds.Inflate(-Padding, -Padding);

      if (this.vScroll.Visible == true)
      {
        bounds.Width -= this.vScroll.Width;
      }

      return bounds;
    }

    /// <summary>
    /// The star sits Padding to the left of a right-aligned button. Otherwise it sits at the right
    /// edge of the padded bounds, Padding below the item top, at the image's natural size.
    /// </summary>
    private Rectangle GetStarBounds(PocketDatapointListItem item)
    {
      if (item.ShowStar == true && this.imageStar != null)
      {
        if (item.ShowButton == true && item.ButtonRightAligned == true)
        {
          Rectangle buttonBounds = this.GetButtonBounds(item);
          return new Rectangle(buttonBounds.X - Padding - this.imageStar.Width, buttonBounds.Y, this.imageStar.Width, this.imageStar.Height);
        }
        else
        {
          Rectangle itemPaddedBounds = this.GetItemPaddedBounds(item);
          return new Rectangle(itemPaddedBounds.Right - this.imageStar.Width, item.Bounds.Y + Padding, this.imageStar.Width, this.imageStar.Height);
        }
      }

      return Rectangle.Empty;
    }

    private void ResetHeaderFont()
    {
      this.HeaderFont = PocketIq2Style.DefaultListHeaderFont;
    }

    /// <summary>
    /// The designer writes HeaderFont only when it differs from the style default, and
    /// ResetHeaderFont restores that default.
    /// </summary>
    private bool ShouldSerializeHeaderFont()
    {
      return !this.HeaderFont.Equals(PocketIq2Style.DefaultListHeaderFont);
    }

    private void ResetItemHeight()
    {
      this.ItemHeight = 100;
    }

    /// <summary>
    /// Same pattern for ItemHeight, with 100 as the default value set in the constructor.
    /// </summary>
    private bool ShouldSerializeItemHeight()
    {
      return this.ItemHeight != 100;
    }

    private void ResetColumnHeight()
    {
      this.ColumnHeight = 70;
    }

    /// <summary>
    /// Same pattern for ColumnHeight, with 70 as the default value.
    /// </summary>
    private bool ShouldSerializeColumnHeight()
    {
      return this.ColumnHeight != 70;
    }
  }
}

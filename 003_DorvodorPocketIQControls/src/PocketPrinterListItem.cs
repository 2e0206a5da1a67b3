namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// A row of a <see cref="PocketPrinterList"/>: a printer, marked when it is the default one,
	/// or a label row.
	/// </summary>
	public class PocketPrinterListItem : PocketListItem
	{
		private bool isDefault;
		private bool isLabel;

		public PocketPrinterListItem()
		{
		}

		public PocketPrinterListItem(string text) : base(text)
		{
		}

		public bool IsDefault
		{
			get { return this.isDefault; }
			set
			{
				if (this.isDefault != value)
				{
					this.isDefault = value;
					this.UpdateItem();
				}
			}
		}

		public bool IsLabel
		{
			get { return this.isLabel; }
			set
			{
				if (this.isLabel != value)
				{
					this.isLabel = value;
					this.UpdateItem();
				}
			}
		}
	}
}

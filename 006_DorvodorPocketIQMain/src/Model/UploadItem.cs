/*
 * Holds a description string and a file count, both set once by the constructor.
 */
namespace Dorvodor.PocketIQ.Main.Model
{
    public class UploadItem
	{
		public UploadItem(string description, int fileCount)
		{
			Description = description;
			FileCount = fileCount;
		}

		public string Description { get; private set; }

		public int FileCount { get; private set; }
	}
}

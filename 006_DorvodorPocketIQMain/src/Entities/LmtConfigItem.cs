/*
 * Loads an XML configuration file into a tree of items. The root element is Configuration, and
 * each category holds a list of Item elements. The XmlInclude attributes let each Item be read as
 * a category, vehicle or module subtype. LmtConfigRoot.Create is the entry point, and it returns
 * null rather than throwing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using System;

namespace Dorvodor.PocketIQ.Main.Entities
{
	[XmlInclude(typeof(LmtConfigCategory))]
	[XmlInclude(typeof(LmtConfigVehicle))]
	[XmlInclude(typeof(LmtConfigModule))]
	public class LmtConfigItem 
	{
		[XmlAttribute]
		public string Description
		{
			get;
			set;
		}
	}

	[XmlType("Category")]
	public class LmtConfigCategory : LmtConfigItem, ILmtConfigCategory
	{
		public LmtConfigCategory()
		{
			this.ItemsImpl = new List<LmtConfigItem>();
		}

		[XmlAttribute]
		public string ChildNodeName
		{
			get;
			set;
		}

		[XmlElement("Item")]
		public List<LmtConfigItem> ItemsImpl
		{
			get;
			set;
		}

		[XmlIgnore]
		public IList<ILmtConfigItem> Items
		{
			// Builds a new list on every read, so adding to or removing from the returned list
			// leaves ItemsImpl unchanged.
			get { return this.ItemsImpl.Select(item => (ILmtConfigItem)item).ToList(); }
		}
	}

	[XmlRoot("Configuration")]
	public class LmtConfigRoot : LmtConfigCategory
	{
		private LmtConfigRoot()
		{
		}

		public static LmtConfigRoot Create(string fileName)
		{
			try
			{
				using (XmlReader reader = XmlReader.Create(fileName))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(LmtConfigRoot));
					return (LmtConfigRoot)serializer.Deserialize(reader);
				}
			}
			catch (Exception)
			{
				// Any failure, such as a missing file or malformed XML, yields null, so callers
				// must check the result.
				return null;
			}
		}
	}

}

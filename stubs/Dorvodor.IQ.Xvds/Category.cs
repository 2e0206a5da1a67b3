// Stand-in for Dorvodor.IQ.Xvds.Category (the XVDS runtime): a group of a simulated module's datapoints.
using System.Collections.Generic;

namespace Dorvodor.IQ.Xvds
{
    public class Category
    {
        private readonly List<Datapoint> datapoints;

        internal Category(Module module, int id, CategoryType type, string symbolicName, string description, List<Datapoint> datapoints)
        {
            Module = module;
            Id = id;
            Type = type;
            SymbolicName = symbolicName;
            Description = description;
            this.datapoints = datapoints;
        }

        public int Id { get; private set; }
        public Module Module { get; private set; }
        public CategoryType Type { get; private set; }
        public string SymbolicName { get; private set; }
        public string Description { get; private set; }

        public IList<Datapoint> GetDatapoints()
        {
            return GetDatapoints(DatapointAttributes.All);
        }

        /// <summary>The category's datapoints (always the same objects), refreshed.</summary>
        public IList<Datapoint> GetDatapoints(DatapointAttributes attributes)
        {
            if (Type != CategoryType.FreezeFrame)
            {
                foreach (Datapoint datapoint in datapoints)
                {
                    datapoint.Refresh();
                }
            }

            return datapoints.ToArray();
        }

        public IList<Datapoint> GetDatapoints(DatapointAttributes attributes, bool loadAttributes, bool displayedOnly)
        {
            return GetDatapoints(attributes);
        }

        public Datapoint CreateDatapoint(uint id)
        {
            return Module.CreateDatapoint(id);
        }

        /// <summary>Makes this the module's active session.</summary>
        public void Select()
        {
            Module.SelectedCategory = this;
        }
    }
}

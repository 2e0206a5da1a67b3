// Stand-in for the OpenNETCF.IoC workspace collection (workspaces keyed by string).
using System.Collections.Generic;
using OpenNETCF.IoC.UI;

namespace OpenNETCF.IoC
{
    public class WorkspaceCollection
    {
        private readonly Dictionary<string, IWorkspace> workspaces = new Dictionary<string, IWorkspace>();

        public void Add(IWorkspace workspace, string id)
        {
            lock (workspaces)
            {
                workspaces[id] = workspace;
            }
        }

        /// <summary>
        /// The workspace registered under the id, or null.
        /// </summary>
        public IWorkspace Get(string id)
        {
            lock (workspaces)
            {
                IWorkspace workspace;
                workspaces.TryGetValue(id, out workspace);
                return workspace;
            }
        }

        public IWorkspace this[string id]
        {
            get { return Get(id); }
        }

        public bool Contains(string id)
        {
            lock (workspaces)
            {
                return workspaces.ContainsKey(id);
            }
        }
    }
}

/*
 * Base for multi-view flows: Start records the view to return to, by default the body workspace's
 * active smart part, and ShowPrevious shows it again, doing nothing if none was recorded.
 */
using Dorvodor.PocketIQ.Infrastructure.Constants;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Workflows
{
    public abstract class Workflow
    {
        public virtual ISmartPart PreviousView { get; protected set; }

        public virtual void Start()
        {
            Start(CommonWorkspaces.Body.ActiveSmartPart);
        }

        public virtual void Start(ISmartPart previousView)
        {
            PreviousView = previousView;
        }

        protected virtual void ShowPrevious()
        {
            if (PreviousView != null)
            {
                CommonWorkspaces.Body.Show(PreviousView);
            }
        }
    }
}

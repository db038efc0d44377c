/*
 * Extension that reads a binding manager's table ID through a NAV debug view of the manager, for
 * use when building record-change messages.
 */
using Microsoft.Dynamics.Framework.UI;
using Microsoft.Dynamics.Nav.Client.DataBinder;

namespace Dalrodex.DocumentCapture.Dynamics.Nav.Page
{
    public static class NavBindingManagerExtensions
    {
        public static int GetTableID(this BindingManager bindingManager)
        {
            return new NavBindingManagerDebugView(bindingManager.AsNavBindingManager()).TableId;
        }
    }
}

using Microsoft.Dynamics.Framework.UI;
using Microsoft.Dynamics.Framework.UI.Windows;
using Microsoft.Dynamics.Framework.UI.WinForms;
using Microsoft.Dynamics.Framework.UI.WinForms.Controls;
using System;
using System.Windows.Forms;

namespace Lordenex.DocumentCapture.Dynamics.Nav
{
    /// <summary>
    /// Hooks only the subpage named "Sales Invoice Subform" on the frontmost form; each call adds
    /// another subscription.
    /// </summary>
    class NAVRTCHelper
    {
        static Microsoft.Dynamics.Framework.UI.RowEntry lastSelectedRow = null;

        internal static void GetNamedForm()
        {
            LogicalFormAdapterBase mainform = WindowManagement.LookupFormAdapter((WindowManagement.ZOrderedOpenForms())[0]);

            foreach (LogicalForm f1 in mainform.LogicalForm.ChildForms)
            {
                if (f1.Name == "Sales Invoice Subform")
                {
                    f1.RowChanged += new System.EventHandler<Microsoft.Dynamics.Framework.UI.CurrentRowChangeEventArgs>(F_RowChanged);
                    f1.ActiveControlChanged += new System.EventHandler<Microsoft.Dynamics.Framework.UI.ActiveControlChangedEventArgs>(F_ActiveControlChanged);
                }
            }

        }

        /// <summary>
        /// Keeps the most recently selected row in a static shared by every hooked subpage.
        /// </summary>
        private static void F_RowChanged(object sender, Microsoft.Dynamics.Framework.UI.CurrentRowChangeEventArgs e)
        {
            if (e.NewValue == lastSelectedRow)
            {
                //Do nothing
            }
            else
                lastSelectedRow = e.NewValue;

        }

        /// <summary>
        /// The grid view of the form's first control, or null where that is no grid.
        /// </summary>
        internal static BusinessGridView TryGetBusinessGridView(LogicalForm logicalForm)
        {
            try
            {
                BusinessGrid grid = WindowManagement.LookupLogicalForm(logicalForm).Controls[0].NativeControl as BusinessGrid;
                return grid == null ? null : grid.DataGrid;
            }
            catch
            {
                return null;
            }
        }

        private static void F_ActiveControlChanged(object sender, Microsoft.Dynamics.Framework.UI.ActiveControlChangedEventArgs e)
        {
        }

    }
}

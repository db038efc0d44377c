/*
 * Subscribes to row and active-control changes on every child form named "Sales Invoice Subform"
 * of the frontmost open window, and keeps the most recent row selected there. It also looks up the
 * grid view behind a logical form.
 */
using Microsoft.Dynamics.Framework.UI;
using Microsoft.Dynamics.Framework.UI.Windows;
using Microsoft.Dynamics.Framework.UI.WinForms;
using Microsoft.Dynamics.Framework.UI.WinForms.Controls;
using System;
using System.Windows.Forms;

namespace Lordenex.DocumentCapture.Dynamics.Nav
{
    class NAVRTCHelper
    {
        /// <summary>
        /// Static, so it is shared by every subscribed subform and holds the row from whichever one
        /// changed last.
        /// </summary>
        static RowEntry lastSelectedRow = null;

        internal static void GetNamedForm()
        {
            // Index 0 of the z-ordered list is the frontmost open form, and the code expects at
            // least one form to be open.
            LogicalFormAdapterBase mainform = WindowManagement.LookupFormAdapter(WindowManagement.ZOrderedOpenForms()[0]);

            foreach (LogicalForm childForm in mainform.LogicalForm.ChildForms)
            {
                if (childForm.Name == "Sales Invoice Subform")
                {
                    childForm.RowChanged += new EventHandler<CurrentRowChangeEventArgs>(ChildForm_RowChanged);
                    childForm.ActiveControlChanged += new EventHandler<ActiveControlChangedEventArgs>(ChildForm_ActiveControlChanged);
                }
            }

        }

        private static void ChildForm_RowChanged(object sender, CurrentRowChangeEventArgs e)
        {
            // Stores the new row whenever it differs from the stored one, including null.
            if (e.NewValue != lastSelectedRow)
                lastSelectedRow = e.NewValue;

        }

        /// <summary>
        /// The grid view of the form's first control, or null where that is no grid.
        /// </summary>
        internal static BusinessGridView TryGetBusinessGridView(LogicalForm logicalForm)
        {
            try
            {
                // Any exception during the lookup, such as a form without controls, also returns
                // null.
                BusinessGrid grid = WindowManagement.LookupLogicalForm(logicalForm).Controls[0].NativeControl as BusinessGrid;
                return grid == null ? null : grid.DataGrid;
            }
            catch
            {
                return null;
            }
        }

        private static void ChildForm_ActiveControlChanged(object sender, ActiveControlChangedEventArgs e)
        {
        }

    }
}

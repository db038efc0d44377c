// Stand-in for the ERP client's page model: logical forms, their rows and fields, the windows
// that hold them and the layout panels around an add-in. The host (the example) builds the page
// and moves its current row and field, as the client does when the user clicks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Dynamics.Framework.UI
{
    public class RowEntry
    {
        public bool Draft { get; set; }
        public bool Deleting { get; set; }
    }

    public class BindingManager
    {
        public RowEntry CurrentRow { get; set; }
    }

    public class ColumnBinder
    {
        public string Name { get; set; }
    }

    public class LogicalControl
    {
        public string Name { get; set; }
        public ColumnBinder ColumnBinder { get; set; }
        public object NativeControl { get; set; }
    }

    public class ActiveControlChangedEventArgs : EventArgs
    {
        public ActiveControlChangedEventArgs(bool hasRowChanged)
        {
            HasRowChanged = hasRowChanged;
        }

        public bool HasRowChanged { get; private set; }
    }

    public class CurrentRowChangeEventArgs : EventArgs
    {
        public CurrentRowChangeEventArgs(RowEntry oldValue, RowEntry newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public RowEntry OldValue { get; private set; }
        public RowEntry NewValue { get; private set; }
    }

    public class LogicalForm
    {
        public LogicalForm(string name, BindingManager bindingManager)
        {
            Name = name;
            BindingManager = bindingManager;
            ChildForms = new List<LogicalForm>();
            Controls = new List<LogicalControl>();
        }

        public string Name { get; private set; }
        public BindingManager BindingManager { get; private set; }
        public List<LogicalForm> ChildForms { get; private set; }
        public List<LogicalControl> Controls { get; private set; }
        public LogicalControl ActiveControl { get; private set; }

        public event EventHandler<ActiveControlChangedEventArgs> ActiveControlChanged;
        public event EventHandler<CurrentRowChangeEventArgs> RowChanged;

        /// <summary>
        /// Makes row and control current, then raises RowChanged when the row moved and
        /// ActiveControlChanged when the control did.
        /// </summary>
        public void MoveTo(RowEntry row, LogicalControl control)
        {
            RowEntry oldRow = BindingManager.CurrentRow;
            bool controlChanged = control != ActiveControl;
            BindingManager.CurrentRow = row;
            ActiveControl = control;

            if (oldRow != row && RowChanged != null)
                RowChanged(this, new CurrentRowChangeEventArgs(oldRow, row));
            if (controlChanged && ActiveControlChanged != null)
                ActiveControlChanged(this, new ActiveControlChangedEventArgs(oldRow != row));
        }
    }
}

namespace Microsoft.Dynamics.Framework.UI.WinForms
{
    using Microsoft.Dynamics.Framework.UI;

    public class LogicalFormAdapterBase
    {
        public LogicalFormAdapterBase(LogicalForm logicalForm)
        {
            LogicalForm = logicalForm;
        }

        public LogicalForm LogicalForm { get; private set; }

        public List<LogicalControl> Controls
        {
            get { return LogicalForm.Controls; }
        }
    }

    public class ListFormAdapter : LogicalFormAdapterBase
    {
        public ListFormAdapter(LogicalForm logicalForm) : base(logicalForm)
        {
        }
    }

    public class CardFormAdapter : LogicalFormAdapterBase
    {
        public CardFormAdapter(LogicalForm logicalForm) : base(logicalForm)
        {
        }
    }

    /// <summary>
    /// The client's open windows, frontmost first, each with the adapter of its logical form.
    /// </summary>
    public static class WindowManagement
    {
        private static readonly List<KeyValuePair<Form, LogicalFormAdapterBase>> openForms = new List<KeyValuePair<Form, LogicalFormAdapterBase>>();

        /// <summary>
        /// Opens a window for a page in front of the others; the host calls it.
        /// </summary>
        public static void Open(Form form, LogicalFormAdapterBase adapter)
        {
            openForms.Insert(0, new KeyValuePair<Form, LogicalFormAdapterBase>(form, adapter));
            form.FormClosed += (sender, e) => openForms.RemoveAll(f => f.Key == form);
        }

        public static Form[] ZOrderedOpenForms()
        {
            return openForms.Select(f => f.Key).ToArray();
        }

        public static LogicalFormAdapterBase LookupFormAdapter(Form form)
        {
            return openForms.FirstOrDefault(f => f.Key == form).Value;
        }

        public static LogicalFormAdapterBase LookupLogicalForm(LogicalForm logicalForm)
        {
            return new LogicalFormAdapterBase(logicalForm);
        }
    }
}

namespace Microsoft.Dynamics.Framework.UI.Windows
{
    public class LayoutPlaceholder : Panel
    {
    }

    public class DirectionalLayoutPanel : LayoutPlaceholder
    {
        public void SetOverridePreferredSize(Control control, Size size)
        {
            if (size.Width > 0)
                control.Width = size.Width;
            if (size.Height > 0)
                control.Height = size.Height;
        }

        public void SetPreferredMinimumSize(Control control, Size size)
        {
            control.MinimumSize = size;
        }
    }

    public class InfoPanePlaceholder : Panel
    {
    }
}

namespace Microsoft.Dynamics.Framework.UI.WinForms.Controls
{
    public class BusinessGridView : DataGridView
    {
    }

    /// <summary>
    /// The grid that shows a list part; DataGrid is the view inside it.
    /// </summary>
    public class BusinessGrid : Panel
    {
        public BusinessGrid()
        {
            DataGrid = new BusinessGridView();
            DataGrid.Dock = DockStyle.Fill;
            Controls.Add(DataGrid);
        }

        public BusinessGridView DataGrid { get; private set; }
    }
}

namespace Microsoft.Dynamics.Nav.Client.DataBinder
{
    using Microsoft.Dynamics.Framework.UI;

    public class FieldInfo
    {
        public int FieldNo { get; set; }
        public string FieldType { get; set; }
        public object FieldValue { get; set; }
    }

    /// <summary>
    /// A row of a table: its field values by field number, and its primary key fields.
    /// </summary>
    public class NavRowEntry : RowEntry
    {
        public NavRowEntry()
        {
            Record = new Dictionary<string, object>();
            Keys = new List<FieldInfo>();
        }

        public Dictionary<string, object> Record { get; private set; }
        public List<FieldInfo> Keys { get; private set; }
    }

    public class NavBindingManager : BindingManager
    {
        public int TableId { get; set; }
    }

    public class NavRowEntryDebugView
    {
        private readonly NavRowEntry rowEntry;

        public NavRowEntryDebugView(NavRowEntry rowEntry)
        {
            this.rowEntry = rowEntry;
        }

        public IEnumerable<FieldInfo> Keys
        {
            get { return rowEntry.Keys; }
        }
    }

    public class NavBindingManagerDebugView
    {
        private readonly NavBindingManager bindingManager;

        public NavBindingManagerDebugView(NavBindingManager bindingManager)
        {
            this.bindingManager = bindingManager;
        }

        public int TableId
        {
            get { return bindingManager.TableId; }
        }
    }

    public static class DataBinderExtensions
    {
        public static NavRowEntry AsNavRowEntry(this RowEntry rowEntry)
        {
            return rowEntry as NavRowEntry;
        }

        public static NavBindingManager AsNavBindingManager(this BindingManager bindingManager)
        {
            return bindingManager as NavBindingManager;
        }
    }
}

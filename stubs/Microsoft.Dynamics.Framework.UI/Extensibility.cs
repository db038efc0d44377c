// Stand-in for the ERP client's add-in framework: the members the add-ins call, and the few a
// host needs to load them (Control). It is not the client.
using System;
using System.Windows.Forms;

namespace Microsoft.Dynamics.Framework.UI.Extensibility
{
    /// <summary>
    /// Names the add-in as the page refers to it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ControlAddInExportAttribute : Attribute
    {
        public ControlAddInExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// Marks a member that the page's code may reach.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Event)]
    public class ApplicationVisibleAttribute : Attribute
    {
    }

    public delegate void ControlAddInEventHandler(int index, string data);

    public interface IValueControlAddInDefinition<T>
    {
        T Value { get; set; }

        bool HasValueChanged { get; }
    }

    public interface IEventControlAddInDefinition
    {
        event ControlAddInEventHandler ControlAddIn;
    }

    public interface IObjectControlAddInDefinition : IValueControlAddInDefinition<object>, IEventControlAddInDefinition
    {
    }

    public interface IStringControlAddInDefinition : IValueControlAddInDefinition<string>, IEventControlAddInDefinition
    {
    }

    /// <summary>
    /// Minimum, preferred and maximum size in pixels; the stand-in's pages lay out by the
    /// control's own size, so it keeps none of them.
    /// </summary>
    public class DisplaySize
    {
        public DisplaySize(int minimum, int preferred, int maximum)
        {
        }
    }
}

namespace Microsoft.Dynamics.Framework.UI.Extensibility.WinForms
{
    public abstract class WinFormsControlAddInBase : IDisposable
    {
        private Control control;

        protected abstract Control CreateControl();

        /// <summary>
        /// The add-in's control, created on first use; the host places it on the page.
        /// </summary>
        public Control Control
        {
            get
            {
                if (control == null)
                {
                    control = CreateControl();
                    control.VisibleChanged += (sender, e) => OnVisibleChanged(control.Visible);
                }
                return control;
            }
        }

        public virtual bool AllowCaptionControl
        {
            get { return true; }
        }

        /// <summary>
        /// The client sizes the add-in's part of the page by this; the stand-in's pages lay out by
        /// the control's own size.
        /// </summary>
        protected void ApplySize(DisplaySize width, DisplaySize height)
        {
        }

        protected virtual void OnVisibleChanged(bool visible)
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && control != null)
                control.Dispose();
        }
    }

    public abstract class StringControlAddInBase : WinFormsControlAddInBase, IStringControlAddInDefinition
    {
        public event ControlAddInEventHandler ControlAddIn;

        public virtual string Value { get; set; }

        public virtual bool HasValueChanged
        {
            get { return false; }
        }

        protected void RaiseControlAddInEvent(int index, string data)
        {
            if (ControlAddIn != null)
                ControlAddIn(index, data);
        }
    }
}

/*
 * Runs in one of two modes chosen by the arguments. In page mode it loads add-in classes by name
 * from the add-in assembly and builds a root logical form with grid subpages from a text file. It
 * shows the add-ins and grids in a window, then applies each standard-input line on the UI thread,
 * either to an add-in's value or to a subpage's current row and field; add-in events print to
 * standard output. In object mode it finds the class whose ProgId attribute matches and creates
 * it. For each input line it then reads or sets a property, or calls a method, through reflection,
 * and prints one answer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Lordenex.DocumentCapture.Dynamics.Nav;
using Lordenex.DocumentCapture.Dynamics.Nav.Shared;
using Microsoft.Dynamics.Framework.UI;
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using Microsoft.Dynamics.Framework.UI.WinForms;
using Microsoft.Dynamics.Framework.UI.WinForms.Controls;
using Microsoft.Dynamics.Nav.Client.DataBinder;
using FieldInfo = Microsoft.Dynamics.Nav.Client.DataBinder.FieldInfo;

namespace Example
{
    /// <summary>
    /// Does the ERP client's part, driven by standard input:
    ///   Example.exe page PAGEFILE ADDIN...   hosts the add-ins on the page the file describes
    ///   Example.exe object PROGID            creates an automation object and calls its members
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the thread that runs the window.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // Page mode needs a page file and at least one add-in name.
            if (args.Length >= 3 && args[0] == "page")
                return RunPage(args[1], args.Skip(2).ToArray());
            if (args.Length == 2 && args[0] == "object")
                return RunObject(args[1]);

            Console.Error.WriteLine("usage: Example.exe page PAGEFILE ADDIN... | Example.exe object PROGID");
            // The exit code is 2 for bad usage, 1 for an unknown add-in or object, and 0 once the
            // run ends.
            return 2;
        }

        #region Add-ins

        /// <summary>
        /// The page file, a line each: "page TABLENO NAME", then for each subpage
        /// "subpage TABLENO NAME", its fields "field NO TYPE [key]" and rows "row VALUE...".
        /// Input lines: "N TEXT" sets add-in N's value; "select SUBPAGE ROW FIELD" moves a
        /// subpage's current row (from 1) and field (its number).
        /// </summary>
        private static int RunPage(string pageFile, string[] addInNames)
        {
            List<WinFormsControlAddInBase> addIns;
            try
            {
                // FindAddIn throws ArgumentException for an unknown or ambiguous name, so every
                // name is resolved before any window is built.
                addIns = addInNames.Select(FindAddIn).ToList();
            }
            catch (ArgumentException ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }

            LogicalForm root = null;
            List<Subpage> subpages = new List<Subpage>();
            // Blank lines and lines starting with # are skipped; a # after leading spaces is not
            // treated as a comment.
            foreach (string line in File.ReadAllLines(pageFile).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
            {
                // Splits on runs of spaces or tabs. Names are joined again with single spaces, so
                // "Sales  Lines" becomes "Sales Lines".
                string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                switch (words[0])
                {
                    case "page":
                        // The page line must come before any subpage line, because each subpage is
                        // added to root's child forms.
                        root = new LogicalForm(string.Join(" ", words.Skip(2)), new NavBindingManager { TableId = int.Parse(words[1]) });
                        break;
                    case "subpage":
                        subpages.Add(new Subpage(new LogicalForm(string.Join(" ", words.Skip(2)), new NavBindingManager { TableId = int.Parse(words[1]) })));
                        root.ChildForms.Add(subpages.Last().Form);
                        break;
                    case "field":
                        // Field and row lines belong to the most recent subpage; a fourth word
                        // "key" marks the field as part of the row key.
                        subpages.Last().AddField(words[1], words[2], words.Length > 3 && words[3] == "key");
                        break;
                    case "row":
                        subpages.Last().AddRow(words.Skip(1).ToArray());
                        break;
                }
            }

            Form window = new Form { Text = root.Name, Width = 900, Height = 600 };
            WindowManagement.Open(window, new CardFormAdapter(root));
            FlowLayoutPanel content = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true, WrapContents = false };
            window.Controls.Add(content);

            for (int n = 0; n < addIns.Count; n++)
            {
                // The index is copied so each handler prints its own number; a for loop's variable
                // is shared by all its iterations. Each add-in is cast to
                // IEventControlAddInDefinition, so one that does not implement it throws
                // InvalidCastException here.
                int number = n;
                ((IEventControlAddInDefinition)addIns[n]).ControlAddIn += (index, data) => Print(number + " event " + index + ": " + data);
                // Add-ins are stacked top-down in command-line order, so input index N is the Nth
                // name, counting from 0.
                content.Controls.Add(addIns[n].Control);
            }
            foreach (Subpage subpage in subpages)
            {
                content.Controls.Add(new Label { Text = subpage.Form.Name, AutoSize = true });
                content.Controls.Add(subpage.Grid);
            }

            // Console.ReadLine blocks, so input is read off the UI thread. Invoke waits for
            // Execute to finish before the next line is read, so commands run strictly in order.
            Thread input = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    // The command is copied per iteration because the loop keeps reassigning line.
                    string command = line;
                    window.Invoke(new Action(() => Execute(command, addIns, subpages)));
                }
            });
            // As a background thread, it does not keep the process alive once the window closes,
            // even while ReadLine is waiting.
            input.IsBackground = true;
            // Starting on Shown ensures the window handle exists, which Invoke needs, before the
            // first command arrives.
            window.Shown += (sender, e) => input.Start();
            Application.Run(window);
            // Run returns only when the window closes; reaching the end of input leaves the window
            // open.
            return 0;
        }

        private static void Execute(string line, List<WinFormsControlAddInBase> addIns, List<Subpage> subpages)
        {
            try
            {
                // Splits into at most two parts: the command word and the rest, which may contain
                // spaces.
                string[] words = line.Split(new[] { ' ' }, 2);
                if (words[0] == "select")
                {
                    string[] target = words[1].Split(' ');
                    string name = string.Join(" ", target.Take(target.Length - 2));
                    // Single throws unless exactly one subpage has that name; the error is printed
                    // below.
                    subpages.Single(s => s.Form.Name == name).Select(int.Parse(target[target.Length - 2]) - 1, target[target.Length - 1]);
                    return;
                }

                // Otherwise the first word is an add-in index from 0, and a bare "N" sets the
                // empty string.
                object addIn = addIns[int.Parse(words[0])];
                string value = words.Length > 1 ? words[1] : string.Empty;
                // String-valued add-ins receive the text as a string. Any other add-in is cast to
                // the object-valued interface, so one with some third value type throws and prints
                // an error.
                if (addIn is IValueControlAddInDefinition<string>)
                    ((IValueControlAddInDefinition<string>)addIn).Value = value;
                else
                    ((IValueControlAddInDefinition<object>)addIn).Value = value;
            }
            catch (Exception ex)
            {
                // A bad index, an unparsable number or an unknown subpage is printed, and input
                // carries on.
                Print("error: " + ex.Message);
            }
        }

        /// <summary>
        /// An add-in by its export name, or by its class's full name where two classes export one
        /// name.
        /// </summary>
        private static WinFormsControlAddInBase FindAddIn(string name)
        {
            // Only the assembly holding MatchInfoBar is searched. Full class names are tried
            // first, so a full name never counts as ambiguous even when its export name is shared.
            Type[] types = typeof(MatchInfoBar).Assembly.GetTypes().Where(t => t.FullName == name).ToArray();
            if (types.Length == 0)
                types = typeof(MatchInfoBar).Assembly.GetTypes().Where(t => t.GetCustomAttributes<ControlAddInExportAttribute>().Any(a => a.Name == name)).ToArray();
            if (types.Length != 1)
                throw new ArgumentException(types.Length == 0 ? "No add-in is named " + name : name + " names several classes; give the full name of one: "
                    + string.Join(", ", types.Select(t => t.FullName)));
            // The class needs a public parameterless constructor and must derive from
            // WinFormsControlAddInBase, or the cast throws.
            return (WinFormsControlAddInBase)Activator.CreateInstance(types[0]);
        }

        /// <summary>
        /// A subpage shown as a grid; clicking a cell makes its row and field current.
        /// </summary>
        private class Subpage
        {
            /// <summary>
            /// fields[i] describes grid column i and value i of each row; rows[i] is the entry
            /// behind grid row i.
            /// </summary>
            private readonly List<FieldInfo> fields = new List<FieldInfo>();
            private readonly List<NavRowEntry> rows = new List<NavRowEntry>();

            public Subpage(LogicalForm form)
            {
                Form = form;
                Grid = new BusinessGrid { Width = 850, Height = 150 };
                // The grid is read-only and has no new-row line, so its rows match the rows list
                // one to one.
                Grid.DataGrid.ReadOnly = true;
                Grid.DataGrid.AllowUserToAddRows = false;
                Grid.DataGrid.CellClick += (sender, e) =>
                {
                    // Clicks on headers give an index of -1 and are ignored.
                    if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                        Select(e.RowIndex, fields[e.ColumnIndex].FieldNo.ToString());
                };
                form.Controls.Add(new LogicalControl { Name = form.Name, NativeControl = Grid });
            }

            public LogicalForm Form { get; private set; }
            public BusinessGrid Grid { get; private set; }

            public void AddField(string number, string type, bool key)
            {
                // The type is upper-cased so AddRow's "INTEGER" test matches however the file
                // spells it.
                fields.Add(new FieldInfo { FieldNo = int.Parse(number), FieldType = type.ToUpperInvariant() });
                Grid.DataGrid.Columns.Add(number, number + (key ? " (key)" : "") + " " + type);
                // The key flag is kept in the column's Tag for AddRow to read back.
                Grid.DataGrid.Columns[fields.Count - 1].Tag = key;
            }

            public void AddRow(string[] values)
            {
                NavRowEntry row = new NavRowEntry();
                for (int i = 0; i < fields.Count; i++)
                {
                    // INTEGER fields hold int values and all others hold the raw text. A row with
                    // fewer values than fields throws, and extra values are ignored.
                    object value = fields[i].FieldType == "INTEGER" ? (object)int.Parse(values[i]) : values[i];
                    // The record is keyed by the field number as text; for example, field 10 is
                    // stored under "10".
                    row.Record[fields[i].FieldNo.ToString()] = value;
                    // Key fields are also added to the row's key list together with their value.
                    if ((bool)Grid.DataGrid.Columns[i].Tag)
                        row.Keys.Add(new FieldInfo { FieldNo = fields[i].FieldNo, FieldType = fields[i].FieldType, FieldValue = value });
                }
                rows.Add(row);
                // The grid shows the raw text, even for integer fields.
                Grid.DataGrid.Rows.Add(values.Take(fields.Count).ToArray<object>());
            }

            public void Select(int rowIndex, string fieldNo)
            {
                // rowIndex counts from 0, and both the control's name and the column binder's name
                // carry the field number as text.
                Form.MoveTo(rows[rowIndex], new LogicalControl { Name = fieldNo, ColumnBinder = new ColumnBinder { Name = fieldNo } });
            }
        }

        #endregion

        #region Automation objects

        /// <summary>
        /// Each input line is a member name and its tab-separated arguments: a property is read
        /// without arguments and set with one; a method is called with them.
        /// </summary>
        private static int RunObject(string progId)
        {
            // Only the assembly holding BigString is searched, for an exact ProgId match; two
            // matching classes make SingleOrDefault throw.
            Type type = typeof(BigString).Assembly.GetTypes().SingleOrDefault(t =>
                t.GetCustomAttributes<ProgIdAttribute>().Any(a => a.Value == progId));
            if (type == null)
            {
                Console.Error.WriteLine("No object has the ProgId " + progId);
                return 1;
            }

            object automationObject = Activator.CreateInstance(type);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Blank lines print nothing, and every other line prints exactly one answer.
                if (line.Trim().Length == 0)
                    continue;
                try
                {
                    Print(Call(automationObject, line.Split('\t')));
                }
                catch (Exception ex)
                {
                    // Reflection wraps exceptions thrown inside the called member in
                    // TargetInvocationException, so the inner message is the member's own.
                    Print("error: " + (ex.InnerException ?? ex).Message);
                }
            }
            return 0;
        }

        private static string Call(object automationObject, string[] words)
        {
            // Fields are separated by tabs, so arguments may contain spaces.
            string[] arguments = words.Skip(1).ToArray();
            // A property takes precedence over a method of the same name. With arguments it is set
            // from the first one, converted to the property's type (for example "5" to 5 for an
            // int), and any further arguments are ignored.
            PropertyInfo property = automationObject.GetType().GetProperty(words[0]);
            if (property != null && arguments.Length == 0)
                return Show(property.GetValue(automationObject));
            if (property != null)
            {
                property.SetValue(automationObject, Convert.ChangeType(arguments[0], property.PropertyType));
                return "ok";
            }

            // Picks the first public method with this name and argument count whose parameters are
            // all strings, primitives or IBigString, by reference or not. Overloads that differ
            // only in type are not told apart.
            MethodInfo method = automationObject.GetType().GetMethods().FirstOrDefault(m => m.Name == words[0]
                && m.GetParameters().Length == arguments.Length
                && m.GetParameters().All(p => ParameterType(p) == typeof(string) || ParameterType(p).IsPrimitive || ParameterType(p) == typeof(IBigString)));
            if (method == null)
                throw new ArgumentException("No member " + words[0] + " takes " + arguments.Length + " arguments");
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[arguments.Length];
            // IBigString parameters get a new BigString holding the text. Other values go through
            // Convert.ChangeType with the current culture, so how "1.5" is read as a double
            // depends on its decimal separator.
            for (int i = 0; i < values.Length; i++)
                values[i] = ParameterType(parameters[i]) == typeof(IBigString) ? new BigString { Text = arguments[i] } : Convert.ChangeType(arguments[i], ParameterType(parameters[i]));

            // Invoke writes ref and out results back into values, which is where the loop below
            // reads them.
            object returned = method.Invoke(automationObject, values);
            string result = method.ReturnType == typeof(void) ? "ok" : Show(returned);
            for (int i = 0; i < values.Length; i++)
                if (parameters[i].ParameterType.IsByRef)
                    result += "\t" + parameters[i].Name + "=" + values[i];
            return result;
        }

        private static Type ParameterType(ParameterInfo parameter)
        {
            // ref and out parameters have type T&, and GetElementType gives T.
            return parameter.ParameterType.IsByRef ? parameter.ParameterType.GetElementType() : parameter.ParameterType;
        }

        private static string Show(object result)
        {
            if (result == null)
                return "(null)";
            IFileList fileList = result as IFileList;
            // A file list prints its items 0 to Length-1, separated by tabs.
            if (fileList != null)
                return string.Join("\t", Enumerable.Range(0, fileList.Length).Select(fileList.Item));
            return result.ToString();
        }

        #endregion

        private static void Print(string text)
        {
            Console.WriteLine(text);
            Console.Out.Flush();
        }
    }
}

/*
 * Pairs a name with a WPF Rect region, kept hidden from COM; the rectangle can be given at
 * construction or assigned later.
 */
using System.Windows;
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    public class SelectableArea
    {
        public Rect Rect { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Leaves Rect at default(Rect), a zero-size rectangle at the origin rather than
        /// Rect.Empty.
        /// </summary>
        public SelectableArea(string name)
        {
            Name = name;
        }

        public SelectableArea(string name, Rect rect)
        {
            Name = name;
            Rect = rect;
        }

    }
}

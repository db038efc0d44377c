/*
 * Gives SetupForm two bitmaps, looked up by name through one shared ResourceManager and assigned
 * to its picture boxes.
 */
using System.Drawing;
using System.Resources;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Installer.Properties
{
    /// <summary>
    /// The installer's images, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The resource base name is this class's full name, so the embedded .resources file must
        /// carry that name.
        /// </summary>
        private static readonly ResourceManager resourceManager = new ResourceManager(typeof(Resources).FullName, typeof(Resources).Assembly);

        internal static Bitmap Picture3
        {
            get { return (Bitmap)resourceManager.GetObject("Picture3"); }
        }

        internal static Bitmap WarningIcon
        {
            get { return (Bitmap)resourceManager.GetObject("WarningIcon"); }
        }
    }
}

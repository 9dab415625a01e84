using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Vallator.Gui
{
    /// <summary>
    /// Loads cursors from the program's manifest resources.
    /// </summary>
    public static class CursorHelper
    {
        /// <summary>The cursor stored under <paramref name="resourceName"/>, or null when the resource is absent.</summary>
        public static Cursor GetCursor(string resourceName)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                return stream == null ? null : new Cursor(stream);
            }
        }
    }
}

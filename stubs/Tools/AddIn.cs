// Stand-in for the Office add-in runtime (VSTO), which no registry serves: only the members that
// the add-in and its host call. The host builds the add-in, then raises Startup and Shutdown.
namespace Microsoft.Office.Tools
{
    using System;

    public class AddInBase
    {
        public event EventHandler Startup;

        public event EventHandler Shutdown;

        /// <summary>
        /// Raised by the host once the add-in is loaded.
        /// </summary>
        public void OnStartup()
        {
            this.Startup?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised by the host when Word closes.
        /// </summary>
        public void OnShutdown()
        {
            this.Shutdown?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Microsoft.Office.Tools.Word
{
    using Microsoft.Office.Tools.Ribbon;

    public class ApplicationFactory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        /// <summary>
        /// The one ribbon factory of the add-in.
        /// </summary>
        public RibbonFactory GetRibbonFactory()
        {
            return this.ribbonFactory;
        }
    }
}

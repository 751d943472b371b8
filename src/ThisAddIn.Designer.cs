namespace PointingOut
{
    using System;
    using Microsoft.Office.Interop.Word;
    using Office = Microsoft.Office.Core;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class Globals
    {
        private static global::PointingOut.ThisAddIn _ThisAddIn;

        private static global::Microsoft.Office.Tools.Word.ApplicationFactory _factory;

        private static global::PointingOut.ThisRibbonCollection _ThisRibbonCollection;

        private Globals()
        {
        }

        internal static global::PointingOut.ThisAddIn ThisAddIn
        {
            get
            {
                return global::PointingOut.Globals._ThisAddIn;
            }
            set
            {
                if ((global::PointingOut.Globals._ThisAddIn == null))
                {
                    global::PointingOut.Globals._ThisAddIn = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static global::Microsoft.Office.Tools.Word.ApplicationFactory Factory
        {
            get
            {
                return global::PointingOut.Globals._factory;
            }
            set
            {
                if ((global::PointingOut.Globals._factory == null))
                {
                    global::PointingOut.Globals._factory = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static global::PointingOut.ThisRibbonCollection Ribbons
        {
            get
            {
                if ((global::PointingOut.Globals._ThisRibbonCollection == null))
                {
                    global::PointingOut.Globals._ThisRibbonCollection = new global::PointingOut.ThisRibbonCollection(global::PointingOut.Globals._factory.GetRibbonFactory());
                }
                return global::PointingOut.Globals._ThisRibbonCollection;
            }
        }
    }
}

namespace Microsoft.Office.Interop.Word
{
    using System;

    [System.Runtime.InteropServices.TypeIdentifierAttribute("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentChangeEventHandler")]
    public delegate void ApplicationEvents4_DocumentChangeEventHandler();

    [System.Runtime.InteropServices.TypeIdentifierAttribute("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.ApplicationEvents4_WindowSelectionChangeEventHandler")]
    public delegate void ApplicationEvents4_WindowSelectionChangeEventHandler([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Microsoft.Office.Interop.Word.Selection Sel);
}

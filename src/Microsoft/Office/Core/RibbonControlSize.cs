#pragma warning disable 1591

namespace Microsoft.Office.Core {
    
    
    /// <summary>
    /// Indicates the expected size of the control in the Ribbon.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.RibbonControlSize")]
    public enum RibbonControlSize {
        
        /// <summary>
        /// These values must match the Office type library, which identifies this embedded type by
        /// its GUID and name.
        /// </summary>
        RibbonControlSizeRegular = 0,
        
        RibbonControlSizeLarge = 1,
    }
}

#pragma warning restore 1591

// Stand-in for the ribbon part of the Office add-in runtime (VSTO), which no registry serves:
// the controls the add-in's designer builds, with the properties it sets. The host reads them and
// raises a button's Click.
namespace Microsoft.Office.Tools.Ribbon
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Microsoft.Office.Core;

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonControlEventArgs
    {
    }

    public class RibbonUIEventArgs
    {
    }

    public class RibbonFactory
    {
        /// <summary>
        /// The ribbons built on this factory, in the order they were built.
        /// </summary>
        internal List<RibbonBase> Ribbons { get; } = new List<RibbonBase>();

        public RibbonPosition RibbonPosition { get; } = new RibbonPosition();

        public RibbonTab CreateRibbonTab() => new RibbonTab();

        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();

        public RibbonButton CreateRibbonButton() => new RibbonButton();

        public RibbonMenu CreateRibbonMenu() => new RibbonMenu();
    }

    public class RibbonPosition
    {
        /// <summary>
        /// The built-in tab this one follows; null for the default place.
        /// </summary>
        public string OfficeId { get; private set; }

        public RibbonPosition AfterOfficeId(string officeId) => new RibbonPosition { OfficeId = officeId };
    }

    public class RibbonBase : RibbonComponent
    {
        public RibbonBase(RibbonFactory factory)
        {
            this.Factory = factory;
            factory.Ribbons.Add(this);
        }

        public event RibbonUIEventHandler Load;

        public RibbonFactory Factory { get; }

        public IList<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        public string RibbonType { get; set; }

        /// <summary>
        /// Raised by the host when it shows the ribbon.
        /// </summary>
        public void OnLoad()
        {
            this.Load?.Invoke(this, new RibbonUIEventArgs());
        }
    }

    public class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;

        public RibbonCollectionBase(RibbonFactory factory)
        {
            this.factory = factory;
        }

        /// <summary>
        /// The ribbon of type T built on this collection's factory.
        /// </summary>
        protected T GetRibbon<T>() where T : RibbonBase
        {
            return this.factory.Ribbons.OfType<T>().FirstOrDefault();
        }
    }

    public class RibbonComponent : Component
    {
        public string Name { get; set; }

        public string Label { get; set; }

        public object Tag { get; set; }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }
    }

    public class RibbonControl : RibbonComponent
    {
        public bool Enabled { get; set; } = true;

        public RibbonControlSize ControlSize { get; set; }

        public string Description { get; set; }

        public string OfficeImageId { get; set; }

        public string ScreenTip { get; set; }

        public bool ShowImage { get; set; }

        public string SuperTip { get; set; }
    }

    public class RibbonTab : RibbonComponent
    {
        public IList<RibbonGroup> Groups { get; } = new List<RibbonGroup>();

        public RibbonPosition Position { get; set; }
    }

    public class RibbonGroup : RibbonComponent
    {
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonMenu : RibbonControl
    {
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonButton : RibbonControl
    {
        public event RibbonControlEventHandler Click;

        /// <summary>
        /// Raised by the host when the user clicks the button.
        /// </summary>
        public void PerformClick()
        {
            this.Click?.Invoke(this, new RibbonControlEventArgs());
        }
    }
}

// Stand-in for CAB smart parts and workspaces.
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SmartPartAttribute : Attribute
    {
    }

    public interface IWorkspace
    {
        void Show(object smartPart);
    }
}

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>Shows one smart part at a time, docked to fill it.</summary>
    public class DeckWorkspace : Panel, IWorkspace
    {
        public void Show(object smartPart)
        {
            var part = (Control)smartPart;
            part.Dock = DockStyle.Fill;
            if (!Controls.Contains(part))
                Controls.Add(part);
            part.BringToFront();
            part.Show();
        }
    }
}

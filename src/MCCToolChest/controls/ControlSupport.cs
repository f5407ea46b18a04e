/*
 * Reports whether a component is hosted by a designer by reading its site's DesignMode flag. A
 * control with no site defers to its parent, recursively, and a null component or an unsited
 * non-control counts as runtime.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace MCCToolChest.controls
{
    public class ControlSupport
    {
        public static bool IsInRuntimeMode(IComponent component) {
            return !(IsInDesignMode(component));
        }

        public static bool IsInDesignMode(IComponent component) {
            bool inDesignMode = false;

            if (component != null) {
                ISite site = component.Site;
                if (site != null) {
                    inDesignMode = site.DesignMode;
                } else {
                    // A top-level control with no site reaches a null parent and so yields false.
                    if (component is Control) {
                        Control control = (Control)component;
                        IComponent parent = control.Parent;
                        inDesignMode = IsInDesignMode(parent);
                    }
                }
            }

            return inDesignMode;
        }
    }
}

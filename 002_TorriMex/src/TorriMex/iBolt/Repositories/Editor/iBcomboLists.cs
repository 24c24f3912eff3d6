/*
 * Fixed option lists for editor combo boxes. Each list is a List<iBCombo> whose constructor adds
 * value and display-text pairs in the order they are shown. The sync and default-interface lists
 * set SelectedValue_Int, and the two-phase list sets SelectedValue_Boolean.
 */
using System.Collections.Generic;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Repositories.Editor
{
    public class iBSyncComboList : List<iBCombo>
    {
        public iBSyncComboList()
        {
            this.Add(new iBCombo() { SelectedValue_Int = 0, DisplayValue = "Parallel" });
            this.Add(new iBCombo() { SelectedValue_Int = 1, DisplayValue = "Linear" });
            this.Add(new iBCombo() { SelectedValue_Int = 2, DisplayValue = "Both" });

        }

    }
    public class iBTwoPhaseComboList : List<iBCombo>
    {
        public iBTwoPhaseComboList()
        {
            this.Add(new iBCombo() { SelectedValue_Boolean = false, DisplayValue = "No" });
            this.Add(new iBCombo() { SelectedValue_Boolean = true, DisplayValue = "Yes" });          
        }
    }

    public class iBDefaultInterfaceComboList : List<iBCombo>
    {
        public iBDefaultInterfaceComboList()
        {
            // These values start at 1, not 0, so no entry in this list matches a SelectedValue_Int
            // of 0.
            this.Add(new iBCombo() { SelectedValue_Int = 1, DisplayValue = "XML" });
            this.Add(new iBCombo() { SelectedValue_Int = 2, DisplayValue = "Method" });     
        }

    }

}

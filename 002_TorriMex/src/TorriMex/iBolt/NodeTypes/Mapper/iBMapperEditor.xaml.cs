/*
 * Hosts the mapper editor control. The constructor builds a MapperDataContext from the given
 * mapper, binds it as the DataContext and hands its mapper manager to the tree, whose selection
 * changes are passed to itemSelected subscribers. A replication routine for complex XSD fields
 * first checks, recursively, that no field name carries "#" other than "#1", then replicates
 * either into the field itself or into a clone inserted in its parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Documents;

using TorriMex.iBolt.MapperNS.Schemas.FieldNS;

namespace TorriMex.iBolt.NodeTypes.Mapper
{
    /// <summary>
    /// Interaction logic for iBMapperEditor.xaml
    /// </summary>
    public partial class iBMapperEditor : UserControl
    {
        public delegate MapperNS.Mapper getCurrentMapper();
		public event getCurrentMapper onGetCurrentMapper;
        public delegate void ItemSelect(object obj);
        public event ItemSelect itemSelected;

		List<Line> arrayLineConnections = new List<Line>(); //only used here, but every open mapper editor has its own (global to the editor)
		public iBMapperEditor(MapperNS.Mapper mapper)
        {
            InitializeComponent();
			// Must follow InitializeComponent, because treeMapper is only created by the XAML
			// load.
			InitializeModel(mapper);
        }

		private void InitializeModel(MapperNS.Mapper mapper)
		{
			Editor.ViewModel.MapperDataContext mdContext = new Editor.ViewModel.MapperDataContext(mapper);
			this.DataContext = mdContext;

			treeMapper.MapperManager = mdContext.mapperManager;
			// The schema or field selected in either tree goes to the Properties window.
			treeMapper.AddHandler(TreeView.SelectedItemChangedEvent, new RoutedPropertyChangedEventHandler<object>(treeMapper_SelectedItemChanged));
		}

		private void treeMapper_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			// Nothing is raised when there are no subscribers or when the selection is cleared
			// (NewValue null).
			if (itemSelected != null && e.NewValue != null)
				itemSelected(e.NewValue);
		}

        /// <summary>
        /// The FieldPath test applies only to the top-level call; children recurse with ParentCheck
        /// false, so one child named "X#2" rejects the whole subtree, while "X#1" passes.
        /// </summary>
        private bool canReplicateMe(Field complexToReplicate, bool ParentCheck)
        {
            if (ParentCheck && complexToReplicate.FieldPath.Contains("#") && !complexToReplicate.FieldName.Contains("#1")) return false;
            if (complexToReplicate.FieldName.Contains("#") && !complexToReplicate.FieldName.Contains("#1")) return false;
            foreach (Field f in complexToReplicate.arrayFieldsSons)
                if (!canReplicateMe(f, false))
                    return false;
            return true;
        }

        private void ReplicateXmlComplex(FieldXSDComplex complexToReplicate)
        {
            if (!canReplicateMe(complexToReplicate, true))
                return;
            FieldXSDComplex complexToRreplicateIntoMe = null;
            // With no replicas yet, the field replicates into itself and nothing is inserted.
            if (complexToReplicate.ReplicatedCount == 0)
                complexToRreplicateIntoMe = complexToReplicate;
            else
            {
                complexToRreplicateIntoMe = (FieldXSDComplex)complexToReplicate.Clone();
                // Example: field at index 3 with ReplicatedCount 2 gets its clone inserted at
                // index 5 of the parent's sons.
                complexToReplicate.parentField.arrayFieldsSons.Insert(complexToReplicate.parentField.arrayFieldsSons.IndexOf(complexToReplicate) + complexToReplicate.ReplicatedCount, complexToRreplicateIntoMe);
            }
            complexToReplicate.ReplicateMe(complexToRreplicateIntoMe);
        }
	}
}

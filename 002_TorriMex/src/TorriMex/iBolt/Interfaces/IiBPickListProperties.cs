using System.Collections.Generic;
using System.Windows;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.Repositories;

namespace TorriMex.iBolt.Interfaces
{
    /// <summary>
    /// A pick list window: it shows the items a ListDataProvider lists, in the given columns, and
    /// tells which item was chosen and with which button the window closed.
    /// </summary>
    public interface IiBPickListProperties
    {
        object SelectedObject { get; set; }
        ButtonPressed btnPressed { get; }
        event RoutedEventHandler OnButtonClick;
        void SetData(List<RepositoryBaseItem> PickListData, List<PickListColumnDefinition> HeaderList, string title);
        bool? ShowPickList();
    }
}

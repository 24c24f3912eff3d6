/*
 * A bindable tree node for WPF views: each item holds a display text, a collection of child items
 * of the same type, a number and a label brush. Every property setter raises PropertyChanged only
 * when the stored value actually changes, so bound controls refresh without redundant events. A
 * new item starts with a random GUID string as its text, an empty child collection and a light
 * grey, partly transparent brush.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace TorriMex.iBolt.NodeTypes.Mapper.Editor.ViewModel
{
      public class BusinessItem : INotifyPropertyChanged
        {

            private string _text;
            private ObservableCollection<BusinessItem> _children;
            private int _number;

            private Brush _labelBrush;

            public BusinessItem()
            {
                Text = Guid.NewGuid().ToString();
                Children = new ObservableCollection<BusinessItem>();
                // An alpha of 205 out of 255 makes this grey about 80% opaque.
                LabelBrush = new SolidColorBrush(Color.FromArgb(205, 226, 226, 226));
            }

            public String Text
            {
                get
                {
                    return _text;

                }
                set
                {
                    // While _text is null every assignment, even null again, is stored and
                    // notified; this also keeps Equals from being called on null. Setting text
                    // equal to the current value raises nothing.
                    if (_text == null || !_text.Equals(value))
                    {
                        _text = value;
                        InvokePropertyChanged("Text");
                    }
                }
            }
            public ObservableCollection<BusinessItem> Children
            {
                get
                {
                    return _children;
                }
                set
                {
                    // Compared by reference: assigning a different collection notifies, but adding
                    // or removing children inside it only raises the collection's own
                    // CollectionChanged, not this event.
                    if (_children != value)
                    {
                        _children = value;
                        InvokePropertyChanged("Children");
                    }
                }
            }
            public int Number
            {
                get { return _number; }
                set
                {
                    if (_number != value)
                    {
                        _number = value;
                        InvokePropertyChanged("Number");
                    }
                }
            }
            public Brush LabelBrush
            {
                get
                {
                    return _labelBrush;
                }
                set
                {
                    // Brushes are compared by reference, so a new brush with the same colour still
                    // counts as a change and notifies.
                    if (_labelBrush != value)
                    {
                        _labelBrush = value;
                        InvokePropertyChanged("LabelBrush");

                    }
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            public void InvokePropertyChanged(string propertyName)
            {
                // With no subscribers attached, raising is skipped.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
}

/*
 * Describes one menu entry for binding: title, command, tooltip, a 16 by 16 icon and a parameter
 * list. The constructor reuses the title as the tooltip and as the first parameter, and builds the
 * icon bitmap only when a URI is supplied; otherwise Icon stays an empty Image.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace TorriMex.iBolt
{
    public class iBMenuEntry
    {
        private string _mnuTitle;
        public string Title
        {
            get { return _mnuTitle; }
            set { _mnuTitle = value; }
        }

        private ICommand _mnuCommand;
        public ICommand Command
        {
            get { return _mnuCommand; }
            set { _mnuCommand = value; }
        }

        private string _mnuToolTip;
        public string ToolTip
        {
            get { return _mnuToolTip; }
            set { _mnuToolTip = value; }
        }
        /// <summary>
        /// Starts as an empty Image, so Icon is not null unless the setter assigns null.
        /// </summary>
        private System.Windows.Controls.Image _mnuICON = new System.Windows.Controls.Image();
        public System.Windows.Controls.Image Icon
        {
            get { return _mnuICON; }
            set { _mnuICON = value; }
        }
        /// <summary>
        /// Starts empty; the constructor adds the title as element 0.
        /// </summary>
        private List<object> _mnuParam = new List<object>();
        public List<object> Parameters
        {
            get { return _mnuParam; }
            set { _mnuParam = value; }
        }

        public iBMenuEntry(string Title, ICommand Command, Uri UriSource)
        {
            _mnuTitle = Title;
            _mnuCommand = Command;
            _mnuToolTip = Title;
            // A command receiving Parameters finds the title at index 0.
            _mnuParam.Add(Title);
            if (UriSource != null)
            {
                _mnuICON.Width = 16;
                _mnuICON.Height = 16;
                BitmapImage myBitmapImage = new BitmapImage();
                // UriSource has to be set between BeginInit and EndInit for the bitmap to take it.
                myBitmapImage.BeginInit();
                myBitmapImage.UriSource = UriSource;
                myBitmapImage.EndInit();
                _mnuICON.Source = myBitmapImage;
            }
        }
    }
}

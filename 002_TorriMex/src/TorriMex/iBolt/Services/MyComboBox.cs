/*
 * Holds two strings behind the read-write properties myX and myY, and the constructor fills both
 * with fixed placeholder text.
 */
using System;

namespace TorriMex.iBolt.Services
{
    public class MyComboBox
    {
        private String x;
        private String y;

        public String myX
        {
            get { return x; }
            set { x = value; }
        }
        
        public String myY
        {
            get { return y; }
            set { y = value; }
        }
        
        public MyComboBox ()
	    {
            x = "aaaaaa";
            y = "bbbbbbb";
	    }
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TorriMex.iBolt
{
    /// <summary>
    /// A project property page of text fields, each bound to a property of the project file.
    /// </summary>
    [ComVisible(true)]
    public abstract class iBTextPropertyPage : iBPropertyPage
    {
        private readonly string[][] fields;
        private readonly Dictionary<string, TextBox> boxes = new Dictionary<string, TextBox>();

        /// <summary>
        /// fields: pairs of label and project property name.
        /// </summary>
        protected iBTextPropertyPage(string title, params string[][] fields)
        {
            Title = title;
            this.fields = fields;
        }

        protected override void Initialize()
        {
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            foreach (string[] field in fields)
            {
                TextBox box = new TextBox { Dock = DockStyle.Fill };
                box.TextChanged += OnPropertyChanged;
                boxes[field[1]] = box;
                table.Controls.Add(new Label { Text = field[0], AutoSize = true, Anchor = AnchorStyles.Left });
                table.Controls.Add(box);
            }
            Controls.Add(table);
        }

        protected override void FillProperties()
        {
            foreach (KeyValuePair<string, TextBox> box in boxes)
                box.Value.Text = GetProperty(box.Key) ?? string.Empty;
            IsDirty = false;
        }

        protected override void ApplyChanges()
        {
            foreach (KeyValuePair<string, TextBox> box in boxes)
                ProjectMgr.SetProjectProperty(box.Key, box.Value.Text.Trim());
        }
    }

    /// <summary>
    /// General page of the project: the folder of the runtime server the build deploys to.
    /// </summary>
    [ComVisible(true)]
    [Guid(iBGuids.guidGeneralPropertyPageString)]
    public class iBGeneralPropertyPage : iBTextPropertyPage
    {
        public iBGeneralPropertyPage()
            : base("General", new[] { "Server path", "ServerPath" })
        {
        }
    }

    /// <summary>
    /// Deployment page of the project: host and port of the runtime server (the shortcuts the
    /// build makes).
    /// </summary>
    [ComVisible(true)]
    [Guid(iBGuids.guidSamplePropertyPageString)]
    public class iBPropertyPageForm : iBTextPropertyPage
    {
        public iBPropertyPageForm()
            : base("Deployment", new[] { "Host name", "HostName" }, new[] { "Port number", "PortNumber" })
        {
        }
    }
}

// Stands in for TX Text Control's ribbon (commercial, not available): tabs whose buttons format, zoom and insert in the TextControl.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TXTextControl.Windows.Forms.Ribbon
{
    public partial class Ribbon : TabControl
    {
        public TextControl TextControl { get; set; }
    }

    public class RibbonTab : TabPage
    {
        readonly FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };

        public RibbonTab()
        {
            Controls.Add(bar);
        }

        protected TextControl Editor => (Parent as Ribbon)?.TextControl;

        protected void Add(string caption, Action<TextControl> action)
        {
            var b = new Button { Text = caption, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            b.Click += (s, e) =>
            {
                var tc = Editor;
                if (tc == null)
                    return;
                action(tc);
                tc.Focus();
            };
            bar.Controls.Add(b);
        }

        protected static void Style(TextControl tc, FontStyle style)
        {
            Font f = tc.SelectionFont ?? tc.Font;
            tc.SelectionFont = new Font(f, f.Style ^ style);
        }
    }

    public class RibbonFormattingTab : RibbonTab
    {
        public RibbonFormattingTab()
        {
            Add("B", tc => Style(tc, FontStyle.Bold));
            Add("I", tc => Style(tc, FontStyle.Italic));
            Add("U", tc => Style(tc, FontStyle.Underline));
            Add("Font...", tc =>
            {
                using (var d = new FontDialog { Font = tc.SelectionFont ?? tc.Font })
                    if (d.ShowDialog() == DialogResult.OK)
                        tc.SelectionFont = d.Font;
            });
            Add("Color...", tc =>
            {
                using (var d = new ColorDialog { Color = tc.SelectionColor })
                    if (d.ShowDialog() == DialogResult.OK)
                        tc.SelectionColor = d.Color;
            });
            Add("Left", tc => tc.SelectionAlignment = HorizontalAlignment.Left);
            Add("Center", tc => tc.SelectionAlignment = HorizontalAlignment.Center);
            Add("Right", tc => tc.SelectionAlignment = HorizontalAlignment.Right);
            Add("Bullets", tc => tc.SelectionBullet = !tc.SelectionBullet);
        }
    }

    public class RibbonViewTab : RibbonTab
    {
        public RibbonViewTab()
        {
            Add("Zoom +", tc => tc.ZoomFactor = Math.Min(tc.ZoomFactor * 1.25f, 8f));
            Add("Zoom -", tc => tc.ZoomFactor = Math.Max(tc.ZoomFactor / 1.25f, 0.25f));
            Add("100 %", tc => tc.ZoomFactor = 1f);
        }
    }

    public class RibbonInsertTab : RibbonTab
    {
        public RibbonInsertTab()
        {
            Add("Date", tc => tc.SelectedText = DateTime.Now.ToShortDateString());
            Add("File...", tc =>
            {
                using (var d = new OpenFileDialog { Filter = "Rich text (*.rtf)|*.rtf|Text (*.txt)|*.txt" })
                    if (d.ShowDialog() == DialogResult.OK)
                    {
                        string s = File.ReadAllText(d.FileName);
                        if (s.StartsWith(@"{\rtf"))
                            tc.SelectedRtf = s;
                        else
                            tc.SelectedText = s;
                    }
            });
        }
    }
}

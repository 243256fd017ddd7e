/*
 * Shows a modal dialog with a two-column details list whose header is painted in fixed colors. One
 * constructor builds a row for each filter that Recipe.GetFiltersByReport returns for each
 * report's SQLITEID, and the other builds rows from key/value pairs and sets the caption and
 * column titles. The static Apply overloads create the form, show it modally and dispose it.
 * colorListViewHeader turns on owner drawing and hooks handlers so that only the header is custom
 * painted.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class RCPXFilterInfoForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Button closeButton;
        private ListView filterListView;
        private ColumnHeader reportColumnHeader;
        private ColumnHeader filterColumnHeader;
        private Panel bottomPanel;
        public RCPXFilterInfoForm(List<RCPX> rcpx)
        {
            InitializeComponent();
            Translator.TranslateControl(this);
            // This must run after InitializeComponent, because the list view is created there.
            colorListViewHeader(ref this.filterListView, Color.LightSteelBlue, Color.Black);

            foreach (var report in rcpx)
            {
                // A report with no filters adds no row, and a report with three filters adds three
                // rows that repeat its name.
                foreach (var i in Recipe.GetFiltersByReport(report.SQLITEID))
                {
                    // Items.Add returns the new item, so SubItems.Add puts the filter name in the
                    // second column.
                    filterListView.Items.Add(report.Name).SubItems.Add(i.FilterName);
                }
            }
        }

        public RCPXFilterInfoForm(List<KeyValuePair<string, string>> data, string caption, string col1, string col2)
        {
            InitializeComponent();
            Translator.TranslateControl(this);
            colorListViewHeader(ref this.filterListView, Color.LightSteelBlue, Color.Black);
            Text = caption;
            // Indices 0 and 1 exist because InitializeComponent adds exactly two headers, and
            // these titles replace the translated ones.
            filterListView.Columns[0].Text = col1;
            filterListView.Columns[1].Text = col2;

            foreach (var dataItem in data)
            {
                filterListView.Items.Add(dataItem.Key).SubItems.Add(dataItem.Value);
            }
        }

        public static void Apply(List<KeyValuePair<string, string>> data, string caption, string col1, string col2)
        {
            // The using block disposes the form after ShowDialog returns, because closing a modal
            // form does not dispose it.
            using (RCPXFilterInfoForm form = new RCPXFilterInfoForm(data, caption, col1, col2))
                form.ShowDialog();
        }

        public static void Apply(List<RCPX> rcpx)
        {
            using (RCPXFilterInfoForm form = new RCPXFilterInfoForm(rcpx))
                form.ShowDialog();
        }

        public static void colorListViewHeader(ref ListView list, Color backColor, Color foreColor)
        {
            list.OwnerDraw = true;

            // The lambda captures the colors to pass them through the fixed event signature.
            // Calling this twice on one list adds a second set of handlers.
            list.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler
                ((sender, e) => listView_DrawColumnHeader(sender, e, backColor, foreColor));

            list.DrawItem += new DrawListViewItemEventHandler(listView_DrawItem);

            // With OwnerDraw on, rows and cells are painted only because these handlers set
            // DrawDefault.
            list.DrawSubItem += new DrawListViewSubItemEventHandler((sender, e) => e.DrawDefault = true);
        }

        private static void listView_DrawColumnHeader(
                                 object sender, DrawListViewColumnHeaderEventArgs e, Color backColor, Color foreColor)
                           {   // Background of Header
                                using (SolidBrush backBrush = new SolidBrush(backColor))
                                    e.Graphics.FillRectangle(backBrush, e.Bounds);
                                using (SolidBrush foreBrush = new SolidBrush(foreColor)) // Text of Header
                                {
                                    StringFormat sf = new StringFormat();
                                    sf.Alignment = StringAlignment.Center;
                                    sf.LineAlignment = StringAlignment.Center;
                                    // Header text is centered both ways in the cell, whatever the
                                    // column's alignment.
                                    e.Graphics.DrawString(e.Header.Text, e.Font, foreBrush, e.Bounds, sf);
                                }
                           }

        private static void listView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void RCPXFilterInfoForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling stops the default help-cursor mode and starts a process instead.
            e.Cancel = true;
            ICEAPI.ProcessStart(baa.bgt.asx(), baa.bgt.E());
        }
        protected override void Dispose(bool disposing)
        {
            // components stays null because InitializeComponent never assigns it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            closeButton = new Button();
            filterListView = new ListView();
            reportColumnHeader = new ColumnHeader();
            filterColumnHeader = new ColumnHeader();
            bottomPanel = new Panel();
            bottomPanel.SuspendLayout();
            SuspendLayout();

            closeButton.DialogResult = DialogResult.Cancel;
            closeButton.Location = new Point(229, 7);
            closeButton.Name = baa.bgt.cc();
            closeButton.Size = new Size(75, 23);
            closeButton.TabIndex = 1;
            closeButton.Text = baa.bgt.aMr();
            closeButton.UseVisualStyleBackColor = true;

            filterListView.Columns.AddRange(new ColumnHeader[] { reportColumnHeader, filterColumnHeader });
            filterListView.Dock = DockStyle.Fill;
            filterListView.FullRowSelect = true;
            filterListView.GridLines = true;
            filterListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            filterListView.HideSelection = false;
            filterListView.Location = new Point(0, 0);
            filterListView.MultiSelect = false;
            filterListView.Name = baa.bgt.asY();
            filterListView.Size = new Size(502, 327);
            filterListView.TabIndex = 5;
            filterListView.UseCompatibleStateImageBehavior = false;
            filterListView.View = View.Details;

            reportColumnHeader.Text = baa.bgt.NM();
            reportColumnHeader.Width = 236;
            filterColumnHeader.Text = baa.bgt.eZ();
            filterColumnHeader.Width = 236;

            bottomPanel.Controls.Add(closeButton);
            bottomPanel.Dock = DockStyle.Bottom;
            bottomPanel.Location = new Point(0, 327);
            bottomPanel.Name = baa.bgt.T();
            bottomPanel.Size = new Size(502, 38);
            bottomPanel.TabIndex = 4;

            AcceptButton = closeButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeButton;
            ClientSize = new Size(502, 365);
            Controls.Add(filterListView);
            Controls.Add(bottomPanel);
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = baa.bgt.asy();
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = baa.bgt.asQ();
            HelpButtonClicked += new System.ComponentModel.CancelEventHandler(RCPXFilterInfoForm_HelpButtonClicked);
            bottomPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

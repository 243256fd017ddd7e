/*
 * Lets the user pick charts from the ChartsById collection in a checklist and writes the chosen
 * ones to one JSON file. The Load handler fills the list. The export button collects the checked
 * Chart items, asks for a path with a save dialog and passes the selection to ExportChartsToJSON,
 * whose text is written as UTF-8. The form closes with an OK result only after a successful write.
 * An empty selection, a cancelled save dialog or any exception leaves it open, and an exception is
 * shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text.Json;
using System.Linq;

namespace IceCreamCalculator
{
    public class ExportChartsForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private CheckedListBox chartsListBox;
        private Button exportButton;
        private Button cancelButton;

        public ExportChartsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows a new instance modally and ignores its DialogResult, so callers cannot tell
        /// whether anything was exported.
        /// </summary>
        public static void Apply()
        {
            var dialog = new ExportChartsForm();
            dialog.ShowDialog();
        }

        private void ExportChartsForm_Load(object sender, EventArgs e)
        {
            // Populate list with all charts
            foreach (var chart in global::A.DataStore.ChartsById.Values)
            {
                // Each chart starts unchecked. The Chart object itself is stored as the item,
                // which is what lets exportButton_Click cast the checked items back.
                chartsListBox.Items.Add(chart, false);
            }
        }

        private void exportButton_Click(object sender, EventArgs e)
        {
            try
            {
                var selectedCharts = new List<Chart>();
                foreach (var item in chartsListBox.CheckedItems)
                {
                    // Checked items that are not Chart instances are skipped.
                    if (item is Chart chart)
                        selectedCharts.Add(chart);
                }

                // Returning here keeps the dialog open, because the export button's DialogResult
                // is None.
                if (selectedCharts.Count == 0)
                {
                    MessageBox.Show(Program.LocalizationManager.GetString("xlsChartData"),
                                   Program.LocalizationManager.GetString("export"),
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Warning);
                    return;
                }

                using (var saveDialog = new SaveFileDialog())
                {
                    saveDialog.Title = Program.LocalizationManager.GetString("chartExportTitle");
                    saveDialog.Filter = Program.LocalizationManager.GetString("selectionJSONFile");
                    saveDialog.DefaultExt = Program.LocalizationManager.GetString("jsonEXT");
                    // The suggested name is the prefix, a yyyyMMdd_HHmmss local timestamp and the
                    // extension, so exports made in different seconds get different default names.
                    saveDialog.FileName = $"{Program.LocalizationManager.GetString("exportedChartsPrefix")}{DateTime.Now:yyyyMMdd_HHmmss}{Program.LocalizationManager.GetString("jsonEXT")}";

                    if (saveDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Serialization runs before the write, so if ExportChartsToJSON throws,
                        // nothing is written and the catch below reports the error.
                        var exportedData = ExportChartsToJSON(selectedCharts);
                        File.WriteAllText(saveDialog.FileName, exportedData, System.Text.Encoding.UTF8);

                        MessageBox.Show($"{Program.LocalizationManager.GetString("fileExportedSuccess")}{selectedCharts.Count}{Program.LocalizationManager.GetString("chartsTo")}\n{saveDialog.FileName}",
                                       Program.LocalizationManager.GetString("exportFeature"),
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Information);

                        // Setting DialogResult before Close makes ShowDialog return OK.
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{Program.LocalizationManager.GetString("exportError")}{ex.Message}",
                               Program.LocalizationManager.GetString("exportFeature"),
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Wraps the charts' ToExportData results in a ChartExportFile whose ChartCount is the list
        /// length and stamps it with the local time. It then serializes it as indented camelCase
        /// JSON and leaves out null properties. Any error is rethrown as InvalidOperationException
        /// with the original as inner exception.
        /// </summary>
        private string ExportChartsToJSON(List<Chart> charts)
        {
            try
            {
                var exportFile = new ChartExportFile
                {
                    ExportDate = DateTime.Now,
                    ChartCount = charts.Count,
                    Charts = charts.Select(chart => chart.ToExportData()).ToList()
                };

                var options = new JsonSerializerOptions
                {
                    WriteIndented = true,
                    PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                    DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
                };

                return JsonSerializer.Serialize(exportFile, options);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException($"{Program.LocalizationManager.GetString("jsonConversionError")}{ex.Message}", ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            chartsListBox = new CheckedListBox();
            exportButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            // 
            // chartsListBox
            // 
            chartsListBox.CheckOnClick = true;
            chartsListBox.FormattingEnabled = true;
            chartsListBox.Location = new System.Drawing.Point(12, 12);
            chartsListBox.Name = "chartsListBox";
            chartsListBox.Size = new System.Drawing.Size(399, 379);
            chartsListBox.TabIndex = 0;
            // 
            // exportButton
            // 
            exportButton.DialogResult = DialogResult.None;
            exportButton.Location = new System.Drawing.Point(131, 410);
            exportButton.Name = "exportButton";
            exportButton.Size = new System.Drawing.Size(75, 23);
            exportButton.TabIndex = 1;
            exportButton.Text = Program.LocalizationManager.GetString("exportFeature");
            exportButton.UseVisualStyleBackColor = true;
            exportButton.Click += exportButton_Click;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(212, 410);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 2;
            cancelButton.Text = Program.LocalizationManager.GetString("cancel");
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // ExportChartsForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(419, 450);
            Controls.Add(cancelButton);
            Controls.Add(exportButton);
            Controls.Add(chartsListBox);
            Name = "ExportChartsForm";
            Text = "ExportChartsForm";
            Load += ExportChartsForm_Load;
            ResumeLayout(false);
        }
    }
}

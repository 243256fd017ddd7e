/*
 * A modal dialog that edits a MapData object in place. It fills its text boxes from the map on
 * load. The X and Y select buttons let the user pick a data item from the recipe's computed data
 * and show that item's Info text. Save copies every box back into the same MapData. Cancel writes
 * nothing because the map is only changed in the Save handler, and nothing here persists the map
 * to the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class EditMapForm : Form
    {
        /// <summary>
        /// The map being edited; it is the caller's object, so changes made on Save are visible to
        /// the caller without a copy.
        /// </summary>
        MapData map;
        /// <summary>
        /// Lookup from data item name to RecipeData, built once in the constructor and used for
        /// both axes' Info text.
        /// </summary>
        Dictionary<string, RecipeData> dict;
        Recipe recipe;

        private IContainer components;
        private TextBox TXXInfo;
        private Label LBXInfo;
        private Button XSelBT;
        private TextBox TXXData;
        private Label LBXData;
        private Label LBXMinLabel;
        private TextBox TXXMinLabel;
        private Button CancelBT;
        private Button SaveBT;
        private GroupBox GBX;
        private Label LBXMaxLabel;
        private TextBox TXXMaxLabel;
        private Label LBXMaxValue;
        private TextBox TXXMaxValue;
        private Label LBXMinValue;
        private TextBox TXXMinValue;
        private GroupBox GBY;
        private Label LBYMaxValue;
        private Label LBYMinLabel;
        private TextBox TXYMaxValue;
        private TextBox TXYMinLabel;
        private Label LBYMinValue;
        private Label LBYData;
        private TextBox TXYMinValue;
        private TextBox TXYData;
        private Label LBYMaxLabel;
        private Button YSelBT;
        private TextBox TXYMaxLabel;
        private Label LBYInfo;
        private TextBox TXYInfo;
        private TextBox TXName;

        /// <summary>
        /// Calc runs before GetDataDict so the dictionary is built from freshly calculated recipe
        /// data.
        /// </summary>
        public EditMapForm(MapData m, Recipe r)
        {
            InitializeComponent();

            map = m;
            recipe = r;
            r.Calc();
            dict = r.GetDataDict(true);
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK, which SaveBT sets through its
        /// DialogResult after SaveBT_Click has updated the map.
        /// </summary>
        public static bool Apply(MapData m, Recipe r)
        {
            using var f = new EditMapForm(m, r);
            if (f.ShowDialog() == DialogResult.OK) return true;
            return false;
        }

        /// <summary>
        /// Only the first selected item is used, and an empty selection leaves both boxes
        /// unchanged. The selected name is assumed to be a key in dict.
        /// </summary>
        private void XSel_Click(object sender, EventArgs e)
        {
            var l = SelectDataForm2.Apply(recipe, true, true, true);
            if (l.Count <= 0) return;
            TXXInfo.Text = dict[l[0]].Info;
            TXXData.Text = l[0];
        }

        /// <summary>
        /// The ContainsKey guards keep a stored data item name that the current recipe does not
        /// produce from failing; its Info box then stays empty. Numbers are formatted with the
        /// invariant culture, so the decimal separator does not follow the user's locale.
        /// </summary>
        private void EditMapForm_Load(object sender, EventArgs e)
        {
            if (dict.ContainsKey(map.XDataItem)) TXXInfo.Text = dict[map.XDataItem].Info;
            if (dict.ContainsKey(map.YDataItem)) TXYInfo.Text = dict[map.YDataItem].Info;
            TXName.Text = map.Name;
            TXXData.Text = map.XDataItem;
            TXXMinLabel.Text = map.XMinLabel;
            TXXMinValue.Text = map.XMinValue.ToString(ICEAPI.OutFormat(), CultureInfo.InvariantCulture);
            TXXMaxLabel.Text = map.XMaxLabel;
            TXXMaxValue.Text = map.XMaxValue.ToString(ICEAPI.OutFormat(), CultureInfo.InvariantCulture);
            TXYData.Text = map.YDataItem;
            TXYMinLabel.Text = map.YMinLabel;
            TXYMinValue.Text = map.YMinValue.ToString(ICEAPI.OutFormat(), CultureInfo.InvariantCulture);
            TXYMaxLabel.Text = map.YMaxLabel;
            TXYMaxValue.Text = map.YMaxValue.ToString(ICEAPI.OutFormat(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// All four min and max value boxes are parsed back with ICEAPI.GetWeight.
        /// </summary>
        private void SaveBT_Click(object sender, EventArgs e)
        {
            map.Name = TXName.Text;
            map.XDataItem = TXXData.Text;
            map.XMinLabel = TXXMinLabel.Text;
            map.XMinValue = ICEAPI.GetWeight(TXXMinValue.Text);
            map.XMaxLabel = TXXMaxLabel.Text;
            map.XMaxValue = ICEAPI.GetWeight(TXXMaxValue.Text);
            map.YDataItem = TXYData.Text;
            map.YMinLabel = TXYMinLabel.Text;
            map.YMinValue = ICEAPI.GetWeight(TXYMinValue.Text);
            map.YMaxLabel = TXYMaxLabel.Text;
            map.YMaxValue = ICEAPI.GetWeight(TXYMaxValue.Text);
        }

        /// <summary>
        /// This handler is attached to all four min and max value boxes, not only the X minimum.
        /// </summary>
        private void XMin_Validating(object sender, CancelEventArgs e)
        {
            ICEAPI.ValidateDoubleString(sender, e, null, null);
        }

        private void YSel_Click(object sender, EventArgs e)
        {
            var l = SelectDataForm2.Apply(recipe, true, true, true);
            if (l.Count <= 0) return;
            TXYInfo.Text = dict[l[0]].Info;
            TXYData.Text = l[0];
        }

        /// <summary>
        /// Setting Cancel suppresses the form's built-in help cursor mode, so the click only opens
        /// the help page.
        /// </summary>
        private void EditMapForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            ICEAPI.ProcessStart(ICEAPI.BaseURL(), ICEAPI.HelpPageUrl());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Save button carries DialogResult.OK and Cancel carries DialogResult.Cancel. The data
        /// name and Info boxes are read-only, so they change only through the select buttons.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditMapForm));
            TXXInfo = new TextBox();
            LBXInfo = new Label();
            XSelBT = new Button();
            TXXData = new TextBox();
            LBXData = new Label();
            LBXMinLabel = new Label();
            TXXMinLabel = new TextBox();
            CancelBT = new Button();
            SaveBT = new Button();
            GBX = new GroupBox();
            LBXMaxValue = new Label();
            TXXMaxValue = new TextBox();
            LBXMinValue = new Label();
            TXXMinValue = new TextBox();
            LBXMaxLabel = new Label();
            TXXMaxLabel = new TextBox();
            GBY = new GroupBox();
            LBYMaxValue = new Label();
            LBYMinLabel = new Label();
            TXYMaxValue = new TextBox();
            TXYMinLabel = new TextBox();
            LBYMinValue = new Label();
            LBYData = new Label();
            TXYMinValue = new TextBox();
            TXYData = new TextBox();
            LBYMaxLabel = new Label();
            YSelBT = new Button();
            TXYMaxLabel = new TextBox();
            LBYInfo = new Label();
            TXYInfo = new TextBox();
            TXName = new TextBox();
            GBX.SuspendLayout();
            GBY.SuspendLayout();
            SuspendLayout();
            // 
            // TXXInfo
            // 
            TXXInfo.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(TXXInfo, "TXXInfo");
            TXXInfo.Name = "TXXInfo";
            TXXInfo.ReadOnly = true;
            // 
            // LBXInfo
            // 
            resources.ApplyResources(LBXInfo, "LBXInfo");
            LBXInfo.Name = "LBXInfo";
            // 
            // XSelBT
            // 
            XSelBT.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(XSelBT, "XSelBT");
            XSelBT.Name = "XSelBT";
            XSelBT.UseVisualStyleBackColor = true;
            XSelBT.Click += new EventHandler(XSel_Click);
            // 
            // TXXData
            // 
            TXXData.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(TXXData, "TXXData");
            TXXData.Name = "TXXData";
            TXXData.ReadOnly = true;
            // 
            // LBXData
            // 
            resources.ApplyResources(LBXData, "LBXData");
            LBXData.Name = "LBXData";
            // 
            // LBXMinLabel
            // 
            resources.ApplyResources(LBXMinLabel, "LBXMinLabel");
            LBXMinLabel.Name = "LBXMinLabel";
            // 
            // TXXMinLabel
            // 
            resources.ApplyResources(TXXMinLabel, "TXXMinLabel");
            TXXMinLabel.Name = "TXXMinLabel";
            // 
            // CancelBT
            // 
            CancelBT.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(CancelBT, "CancelBT");
            CancelBT.Name = "CancelBT";
            CancelBT.UseVisualStyleBackColor = true;
            // 
            // SaveBT
            // 
            SaveBT.DialogResult = DialogResult.OK;
            resources.ApplyResources(SaveBT, "SaveBT");
            SaveBT.Name = "SaveBT";
            SaveBT.UseVisualStyleBackColor = true;
            SaveBT.Click += new EventHandler(SaveBT_Click);
            // 
            // GBX
            // 
            GBX.Controls.Add(LBXMaxValue);
            GBX.Controls.Add(LBXMinLabel);
            GBX.Controls.Add(TXXMaxValue);
            GBX.Controls.Add(TXXMinLabel);
            GBX.Controls.Add(LBXMinValue);
            GBX.Controls.Add(LBXData);
            GBX.Controls.Add(TXXMinValue);
            GBX.Controls.Add(TXXData);
            GBX.Controls.Add(LBXMaxLabel);
            GBX.Controls.Add(XSelBT);
            GBX.Controls.Add(TXXMaxLabel);
            GBX.Controls.Add(LBXInfo);
            GBX.Controls.Add(TXXInfo);
            resources.ApplyResources(GBX, "GBX");
            GBX.Name = "GBX";
            GBX.TabStop = false;
            // 
            // LBXMaxValue
            // 
            resources.ApplyResources(LBXMaxValue, "LBXMaxValue");
            LBXMaxValue.Name = "LBXMaxValue";
            // 
            // TXXMaxValue
            // 
            resources.ApplyResources(TXXMaxValue, "TXXMaxValue");
            TXXMaxValue.Name = "TXXMaxValue";
            TXXMaxValue.Validating += new CancelEventHandler(XMin_Validating);
            // 
            // LBXMinValue
            // 
            resources.ApplyResources(LBXMinValue, "LBXMinValue");
            LBXMinValue.Name = "LBXMinValue";
            // 
            // TXXMinValue
            // 
            resources.ApplyResources(TXXMinValue, "TXXMinValue");
            TXXMinValue.Name = "TXXMinValue";
            TXXMinValue.Validating += new CancelEventHandler(XMin_Validating);
            // 
            // LBXMaxLabel
            // 
            resources.ApplyResources(LBXMaxLabel, "LBXMaxLabel");
            LBXMaxLabel.Name = "LBXMaxLabel";
            // 
            // TXXMaxLabel
            // 
            resources.ApplyResources(TXXMaxLabel, "TXXMaxLabel");
            TXXMaxLabel.Name = "TXXMaxLabel";
            // 
            // GBY
            // 
            GBY.Controls.Add(LBYMaxValue);
            GBY.Controls.Add(LBYMinLabel);
            GBY.Controls.Add(TXYMaxValue);
            GBY.Controls.Add(TXYMinLabel);
            GBY.Controls.Add(LBYMinValue);
            GBY.Controls.Add(LBYData);
            GBY.Controls.Add(TXYMinValue);
            GBY.Controls.Add(TXYData);
            GBY.Controls.Add(LBYMaxLabel);
            GBY.Controls.Add(YSelBT);
            GBY.Controls.Add(TXYMaxLabel);
            GBY.Controls.Add(LBYInfo);
            GBY.Controls.Add(TXYInfo);
            resources.ApplyResources(GBY, "GBY");
            GBY.Name = "GBY";
            GBY.TabStop = false;
            // 
            // LBYMaxValue
            // 
            resources.ApplyResources(LBYMaxValue, "LBYMaxValue");
            LBYMaxValue.Name = "LBYMaxValue";
            // 
            // LBYMinLabel
            // 
            resources.ApplyResources(LBYMinLabel, "LBYMinLabel");
            LBYMinLabel.Name = "LBYMinLabel";
            // 
            // TXYMaxValue
            // 
            resources.ApplyResources(TXYMaxValue, "TXYMaxValue");
            TXYMaxValue.Name = "TXYMaxValue";
            TXYMaxValue.Validating += new CancelEventHandler(XMin_Validating);
            // 
            // TXYMinLabel
            // 
            resources.ApplyResources(TXYMinLabel, "TXYMinLabel");
            TXYMinLabel.Name = "TXYMinLabel";
            // 
            // LBYMinValue
            // 
            resources.ApplyResources(LBYMinValue, "LBYMinValue");
            LBYMinValue.Name = "LBYMinValue";
            // 
            // LBYData
            // 
            resources.ApplyResources(LBYData, "LBYData");
            LBYData.Name = "LBYData";
            // 
            // TXYMinValue
            // 
            resources.ApplyResources(TXYMinValue, "TXYMinValue");
            TXYMinValue.Name = "TXYMinValue";
            TXYMinValue.Validating += new CancelEventHandler(XMin_Validating);
            // 
            // TXYData
            // 
            TXYData.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(TXYData, "TXYData");
            TXYData.Name = "TXYData";
            TXYData.ReadOnly = true;
            // 
            // LBYMaxLabel
            // 
            resources.ApplyResources(LBYMaxLabel, "LBYMaxLabel");
            LBYMaxLabel.Name = "LBYMaxLabel";
            // 
            // YSelBT
            // 
            YSelBT.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(YSelBT, "YSelBT");
            YSelBT.Name = "YSelBT";
            YSelBT.UseVisualStyleBackColor = true;
            YSelBT.Click += new EventHandler(YSel_Click);
            // 
            // TXYMaxLabel
            // 
            resources.ApplyResources(TXYMaxLabel, "TXYMaxLabel");
            TXYMaxLabel.Name = "TXYMaxLabel";
            // 
            // LBYInfo
            // 
            resources.ApplyResources(LBYInfo, "LBYInfo");
            LBYInfo.Name = "LBYInfo";
            // 
            // TXYInfo
            // 
            TXYInfo.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(TXYInfo, "TXYInfo");
            TXYInfo.Name = "TXYInfo";
            TXYInfo.ReadOnly = true;
            // 
            // TXName
            // 
            resources.ApplyResources(TXName, "TXName");
            TXName.Name = "TXName";
            // 
            // EditMapForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(TXName);
            Controls.Add(GBY);
            Controls.Add(GBX);
            Controls.Add(CancelBT);
            Controls.Add(SaveBT);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EditMapForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            HelpButtonClicked += new CancelEventHandler(EditMapForm_HelpButtonClicked);
            Load += new EventHandler(EditMapForm_Load);
            GBX.ResumeLayout(false);
            GBX.PerformLayout();
            GBY.ResumeLayout(false);
            GBY.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

/*
 * Lets the user pick a target batch weight for a recipe and follow its production ingredient by
 * ingredient. The constructor makes its own Recipe from the argument, and FormLoad records that
 * recipe's starting weight. Each weight input (typed grams, preset kg buttons, multiples of the
 * starting weight, or a mix or ice cream volume) ends by writing grams into weightTextBox and
 * calling Recalculate. Recalculate parses that text, rebalances the recipe to it and rebuilds the
 * ingredient table from scratch. Each table row carries a ProcRow in its buttons' Tag that
 * accumulates the amounts the user records, and UpdateRow repaints the row from it. Apply runs the
 * form as a modal dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Reflection;

namespace IceCreamCalculator
{
    public class ProductionProcessForm : Form
    {
        private IContainer components;
        /// <summary>
        /// Built from the constructor argument; Recalculate rebalances this instance, not the
        /// caller's r.
        /// </summary>
        private Recipe recipe;
        /// <summary>
        /// Mix weight parsed from weightTextBox on the last Recalculate; Apply hands it back when
        /// the dialog ends with OK.
        /// </summary>
        public double RWeight;
        /// <summary>
        /// Recipe weight at load time, taken before the first rebalance; the X buttons multiply
        /// this value, so repeated clicks never compound.
        /// </summary>
        private double recipeWeight;

        private TextBox weightTextBox;
        private Label weightLabel;
        private Label gramsLabel;
        private Button w1Button;
        private Button w2Button;
        private Button w3Button;
        private Button w4Button;
        private Button w5Button;
        private TableLayoutPanel ingredientsTable;
        private Panel bottomPanel;
        private Button cancelButton;
        private Button okButton;
        private NumericUpDown portionsNumericUpDown;
        private Label portionsLabel;
        private Label mixWeightLabel;
        private Button exportButton;
        private Button customWeightsButton;
        private Label dryWeightLabel;
        private Label waterWeightLabel;
        private Label waterCaptionLabel;
        private Label dryCaptionLabel;
        private Label mixCaptionLabel;
        private Label waterPortionLabel;
        private Label dryPortionLabel;
        private Label mixPortionLabel;
        private ToolTip toolTip;
        private Button ratioButton;
        private Button x5Button;
        private Button x4Button;
        private Button x3Button;
        private Button x2Button;
        private Button x1Button;
        private Label recipeWeightLabel;
        private CheckBox addInsCheckBox;
        private Label mixVolumeUnitLabel;
        private Label mixVolumeLabel;
        private TextBox mixVolumeTextBox;
        private Label iceCreamVolumeUnitLabel;
        private Label iceCreamVolumeLabel;
        private TextBox iceCreamVolumeTextBox;

        /// <summary>
        /// DoubleBuffered is a protected Control property, so it is set through reflection on the
        /// table, which reduces flicker when Recalculate clears and refills it.
        /// </summary>
        public ProductionProcessForm(Recipe r)
        {
            InitializeComponent();

            Translator.TranslateControl(this);

            // The title is translated first and the recipe name is appended afterwards, so the
            // name itself is never passed through the translator.
            recipe = new Recipe(r);
            this.Text = this.Text + " - " + recipe.Name;

            var m = ingredientsTable.GetType();
            var p = m.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            p?.SetValue(ingredientsTable, true, null);
        }

        /// <summary>
        /// Returns false with weight 0.0 unless the dialog closes with OK; the using block disposes
        /// the form in both cases.
        /// </summary>
        public static bool Apply(Recipe r, out double weight)
        {
            weight = 0.0;
            using (var frm = new ProductionProcessForm(r))
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    weight = frm.RWeight;
                    return true;
                }
            return false;
        }

        private void FormLoad(object m, EventArgs n)
        {
            // Captured before Recalculate calls BalanceWeight, so it reflects the recipe as passed
            // in; "0.###" gives for example 1234.5678 -> "1234.568".
            recipeWeight = recipe.Weight();
            weightTextBox.Text = recipeWeight.ToString("0.###", CultureInfo.InvariantCulture);
            recipeWeightLabel.Text = weightTextBox.Text + " g";

            // Both volume boxes show values in the unit currently selected in ICCForm.
            iceCreamVolumeUnitLabel.Text = mixVolumeUnitLabel.Text = ICCForm.VolumeUnits[ICCForm.VolumeIdx].Key;

            UpdateWeightButtons();
            Recalculate();
        }
        /// <summary>
        /// Turns the text in weightTextBox into everything else on the form, so callers set that
        /// text first and then call this.
        /// </summary>
        private void Recalculate()
        {
            ICEAPI.GetWeight(weightTextBox.Text, out var mixf);
            RWeight = mixf;

            // Rebalances the recipe to the typed weight; the volumes and ingredient weights read
            // below come from this balanced state.
            recipe.BalanceWeight(mixf, -1);
            recipe.IMix = null;

            // PortionsValueChanged keeps this at 1 or more, so the divisions by count below never
            // divide by zero.
            var count = (int)portionsNumericUpDown.Value;
            // Dry weight counts only recipe.Ingredients with water below 0.1, and the rest of the
            // mix is shown as water. For example, mix 1000 and dry 300 give water 700, and with 4
            // portions the labels read "4 x 250", "4 x 75" and "4 x 175".
            var mixW = GetDryWeight(recipe);
            var reswater = mixf - mixW;

            // Volumes are converted by multiplying by the selected unit's factor; the volume
            // Validated handlers divide by the same factor to undo it.
            var v = recipe.VolumeMix * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value;
            mixVolumeTextBox.Text = v.ToString("0.####", CultureInfo.InvariantCulture);

            var vi = recipe.VolumeIceCream * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value;
            // With add-ins included, the ice cream volume also counts them.
            if (addInsCheckBox.Checked)
                vi = recipe.VolumeIceCreamWithAddIns * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value;

            iceCreamVolumeTextBox.Text = vi.ToString("0.####", CultureInfo.InvariantCulture);

            mixWeightLabel.Text = mixf.ToString("0.###", CultureInfo.InvariantCulture);
            dryWeightLabel.Text = mixW.ToString("0.###", CultureInfo.InvariantCulture);
            waterWeightLabel.Text = reswater.ToString("0.###", CultureInfo.InvariantCulture);
            // Per-portion splits appear only for two or more portions; otherwise the three labels
            // are blanked.
            if (count > 1)
            {
                mixPortionLabel.Text = count + " x " + (mixf / count).ToString("0.###", CultureInfo.InvariantCulture);
                dryPortionLabel.Text = count + " x " + (mixW / count).ToString("0.###", CultureInfo.InvariantCulture);
                waterPortionLabel.Text = count + " x " + (reswater / count).ToString("0.###", CultureInfo.InvariantCulture);
            }
            else
                dryPortionLabel.Text = waterPortionLabel.Text = mixPortionLabel.Text = "";

            // The whole table is rebuilt, so any ProcRow progress shown in earlier rows starts
            // over with new ProcRow objects.
            ingredientsTable.Controls.Clear();
            ingredientsTable.RowStyles.Clear();
            ingredientsTable.ColumnStyles.Clear();

            // Column layout: 0 name, 1 weight, 2 amount added so far, 3 add button, 4
            // take-the-rest button. UpdateRow reads controls back by these positions.
            ingredientsTable.ColumnCount = 5;
            ingredientsTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 300F));
            ingredientsTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            ingredientsTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            ingredientsTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            ingredientsTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));

            // Rows are reserved for every add-in even when the check box is off, because GrowStyle
            // is FixedSize and the table cannot grow on its own; unused rows stay empty.
            ingredientsTable.RowCount = recipe.Ingredients.Count + recipe.AddIns.Count + 1;
            ingredientsTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));

            CreateLabel(LTF.Ingredient, 0, 0, true).TextAlign = ContentAlignment.MiddleCenter;
            CreateLabel(LTF.Weight, 0, 1, true).TextAlign = ContentAlignment.MiddleCenter;
            CreateLabel(Lang._("Добавить", "Add"), 0, 2, true).TextAlign = ContentAlignment.MiddleCenter;
            CreateLabel(Lang._("Выбрать", "Select"), 0, 3, true).TextAlign = ContentAlignment.MiddleCenter;
            CreateLabel(Lang._("Вода", "Water"), 0, 4, true).TextAlign = ContentAlignment.MiddleCenter;

            // Add-ins come after the base ingredients and are flagged so their names are drawn in
            // italics.
            var rows = new List<ProcRow>();
            for (var i = 0; i < recipe.Ingredients.Count; i++)
                rows.Add(new ProcRow(recipe.Ingredients[i], count, false));

            if (addInsCheckBox.Checked)
                for (var i = 0; i < recipe.AddIns.Count; i++)
                    rows.Add(new ProcRow(recipe.AddIns[i], count, true));

            for (var i = 0; i < rows.Count; i++)
            {
                var procRow = rows[i];
                var ingr = rows[i].i;
                // Row 0 holds the headers, so data rows start at 1.
                var r = i + 1;
                // Per-portion weight: 600 g over 3 portions is 200 g, shown as "... = 3 x 200 g".
                var weight = ingr.Weight / (double)portionsNumericUpDown.Value;

                ingredientsTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));

                var c = CreateLabel(ingr.Name, r, 0);
                if (procRow.addin)
                    c.Font = new Font(c.Font, FontStyle.Italic);
                // Uses the same 0.1 water threshold as GetDryWeight, so the blue names are exactly
                // the ingredients left out of the dry weight.
                if (ingr.Water.Val >= 0.1)
                    c.ForeColor = Color.Blue;

                var weightstr = ingr.WeightStr;
                if (count > 1)
                    weightstr = weightstr + " = " + count + " x " + weight.ToString("0.###", CultureInfo.InvariantCulture) + " " + Lang._("г", "g");
                CreateLabel(weightstr, r, 1).TextAlign = ContentAlignment.MiddleRight;

                // Placeholder text; UpdateRow replaces it with the added amount once the row is
                // used.
                CreateLabel(Lang._("Выбрать", "Select"), r, 2).TextAlign = ContentAlignment.MiddleRight;

                var addButton = CreateButton(ingr.WeightStr, r, 3);
                toolTip.SetToolTip(addButton, Lang._("Добавить ингредиент в равновесную смесь", "Add the ingredient to the balanced mix"));

                var weightButton = CreateButton("", r, 4);
                weightButton.Image = Properties.Resources.i24;

                // The Tag lets the click handlers get the row's ProcRow back; the row index is
                // found from the button's table position.
                addButton.Tag = procRow;
                weightButton.Tag = procRow;

                toolTip.SetToolTip(weightButton, Lang._("Выбрать количество", "Select the amount") + " " + ingr.WeightStr);

                addButton.Click += AddButtonClick;
                weightButton.Click += WeightButtonClick;
            }

            // Width is the table width plus 40, clamped to 603..1920; a 500-wide table gives 540,
            // raised to 603.
            int w = ingredientsTable.Width + 40;
            if (w < 603) w = 603;
            if (w > 1920) w = 1920;

            var h = ingredientsTable.Location.Y
                + ingredientsTable.Height
                + bottomPanel.Height
                + 50;

            this.MinimumSize = new Size(w, h);
            this.Size = new Size(w, h);
        }

        /// <summary>
        /// Records the whole remaining amount at once, then UpdateRow repaints the row according to
        /// procRow.done.
        /// </summary>
        private void WeightButtonClick(object m, EventArgs n)
        {
            // Moving focus to bottomPanel takes it off any text box being edited, so that box's
            // validation handlers run.
            bottomPanel.Focus();

            var weightButton = (Button)m;
            var procRow = (ProcRow)weightButton.Tag;

            weightButton.BackColor = Color.FromArgb(192, 255, 192);

            procRow.Remove(procRow.Remains);
            var rownumber = ingredientsTable.GetRow(weightButton);

            UpdateRow(rownumber, procRow);
        }

        /// <summary>
        /// Depends on the column layout from Recalculate: a Label in column 2 and Buttons in
        /// columns 3 and 4, otherwise the casts fail.
        /// </summary>
        private void UpdateRow(int row, ProcRow procRow)
        {
            var addedLabel = (Label)ingredientsTable.GetControlFromPosition(2, row);
            addedLabel.Text = procRow.Added.ToString("0.###", CultureInfo.InvariantCulture);

            // Every cell in the row turns green once procRow.done is set, and back to the default
            // color otherwise.
            var rowColor = procRow.done ? Color.FromArgb(192, 255, 192) : SystemColors.Control;
            for (var col = 0; col < 5; col++)
                ingredientsTable.GetControlFromPosition(col, row).BackColor = rowColor;

            toolTip.SetToolTip(addedLabel, procRow.LogString);

            var addButton = (Button)ingredientsTable.GetControlFromPosition(3, row);
            addButton.Text = procRow.Remains.ToString("0.###", CultureInfo.InvariantCulture);

            var weightButton = (Button)ingredientsTable.GetControlFromPosition(4, row);
            toolTip.SetToolTip(weightButton, Lang._("Выбрать количество", "Select the amount") + " " + procRow.Remains.ToString("0.###", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// AddProcWeightForm.Apply returns the amount the user entered, which is subtracted from
        /// the row's remainder before the row is repainted.
        /// </summary>
        private void AddButtonClick(object m, EventArgs n)
        {
            bottomPanel.Focus();

            var addButton = (Button)m;
            var procRow = (ProcRow)addButton.Tag;
            var rownumber = ingredientsTable.GetRow(addButton);

            var added = AddProcWeightForm.Apply(procRow);
            procRow.Remove(added);

            UpdateRow(rownumber, procRow);
        }

        /// <summary>
        /// Sums only base ingredients with water below 0.1; add-ins are not counted.
        /// </summary>
        private double GetDryWeight(Recipe r)
        {
            var result = 0.0;
            foreach (var ingr in r.Ingredients)
                if (ingr.Water.Val < 0.1) result += ingr.Weight;
            return result;
        }

        /// <summary>
        /// Takes (row, col) but TableLayoutPanel.Controls.Add takes (col, row), hence the swapped
        /// order below.
        /// </summary>
        private Button CreateButton(string text, int row, int col)
        {
            var button = new Button();

            button.FlatStyle = FlatStyle.Flat;
            button.Text = text;
            button.Dock = DockStyle.Fill;
            ingredientsTable.Controls.Add(button, col, row);

            return button;
        }
        /// <summary>
        /// Zero margin and padding let the label fill its 30-pixel row completely; bold is used
        /// only for the header row.
        /// </summary>
        private Label CreateLabel(string text, int row, int col, bool bold = false)
        {
            var label = new Label();

            if (bold) label.Font = new Font(label.Font.FontFamily, 10, FontStyle.Bold);
            else label.Font = new Font(label.Font.FontFamily, 10);
            label.Text = text;
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Margin = new Padding(0, 0, 0, 0);
            label.Padding = new Padding(0, 0, 0, 0);

            ingredientsTable.Controls.Add(label, col, row);

            return label;
        }
        /// <summary>
        /// Flips the sender between green and the default color; its Tag must hold an int row index
        /// or the cast throws.
        /// </summary>
        private void ToggleButtonClick(object m, EventArgs n)
        {
            bottomPanel.Focus();

            var b = (Button)m;
            if (b.BackColor == Color.FromArgb(192, 255, 192))
                b.BackColor = SystemColors.Control;
            else
                b.BackColor = Color.FromArgb(192, 255, 192);

            var r = (int)b.Tag;
            ingredientsTable.GetControlFromPosition(0, r + 1);
            ingredientsTable.GetControlFromPosition(1, r + 1);
        }
        /// <summary>
        /// Closing is handled by DialogResult set on okButton in InitializeComponent; this handler
        /// adds nothing.
        /// </summary>
        private void OkButtonClick(object m, EventArgs n)
        {
        }
        private void CancelButtonClick(object m, EventArgs n)
        {
        }
        /// <summary>
        /// W1 to W5 put a preset weight in grams from ICCForm into the box; UpdateWeightButtons
        /// shows the same presets in kg.
        /// </summary>
        private void W1ButtonClick(object m, EventArgs n)
        {
            bottomPanel.Focus();

            weightTextBox.Text = ICCForm.ProcW1.ToString("0.###", CultureInfo.InvariantCulture);
            Recalculate();
        }
        private void W2ButtonClick(object m, EventArgs n)
        {
            bottomPanel.Focus();

            weightTextBox.Text = ICCForm.ProcW2.ToString("0.###", CultureInfo.InvariantCulture);
            Recalculate();
        }
        private void W3ButtonClick(object m, EventArgs n)
        {
            bottomPanel.Focus();

            weightTextBox.Text = ICCForm.ProcW3.ToString("0.###", CultureInfo.InvariantCulture);
            Recalculate();
        }
        private void W4ButtonClick(object m, EventArgs n)
        {
            bottomPanel.Focus();

            weightTextBox.Text = ICCForm.ProcW4.ToString("0.###", CultureInfo.InvariantCulture);
            Recalculate();
        }
        private void W5ButtonClick(object m, EventArgs n)
        {
            bottomPanel.Focus();

            weightTextBox.Text = ICCForm.ProcW5.ToString("0.###", CultureInfo.InvariantCulture);
            Recalculate();
        }
        /// <summary>
        /// Clamps the value to at least 1 before recalculating.
        /// </summary>
        private void PortionsValueChanged(object m, EventArgs n)
        {
            if (portionsNumericUpDown.Value < 1)
                portionsNumericUpDown.Value = 1;
            Recalculate();
        }
        private void WeightTextBoxValidated(object m, EventArgs n)
        {
            Recalculate();
        }
        /// <summary>
        /// ICEAPI.ValidateNumeric receives the CancelEventArgs, so it can cancel and keep focus in
        /// the box; Validated and Recalculate then run only after the text is accepted.
        /// </summary>
        private void WeightTextBoxValidating(object m, CancelEventArgs n)
        {
            ICEAPI.ValidateNumeric(m, n);
        }
        /// <summary>
        /// Builds one sheet keyed by recipe name: a header row, one row per base ingredient, then a
        /// target weight row. With 3 portions the header is Ingredients, Ready mix, Portion 1,
        /// Portion 2, Portion 3. Add-ins are not exported.
        /// </summary>
        private void ExportButtonClick(object m, EventArgs n)
        {
            bottomPanel.Focus();

            var rows = new Dictionary<string, List<List<string>>>();

            var listOfOutputData = new List<List<string>>();
            listOfOutputData.Add(new List<string> { Lang._("Ингредиенты", "Ingredients"), Lang._("Готовая смесь", "Ready mix") });

            var count = (int)portionsNumericUpDown.Value;
            if (count > 1)
            {
                for (var c = 0; c < count; c++)
                    listOfOutputData[0].Add(Lang._("Порция ", "Portion ") + (c + 1).ToString());
            }

            foreach (var ingr in recipe.Ingredients)
            {
                var data = new List<string>();
                var weight = ingr.Weight / (double)portionsNumericUpDown.Value;

                data.Add(ingr.Name);
                data.Add(ingr.WeightStr);

                if (count > 1)
                {
                    for (var c = 0; c < count; c++)
                        data.Add(weight.ToString("0.###", CultureInfo.InvariantCulture));
                }

                listOfOutputData.Add(data);
            }

            listOfOutputData.Add(new List<string> { Lang._("Уравновесить смесь до", "Balance the mix to"), weightTextBox.Text });

            // Per-portion share of the balanced recipe weight, repeated in each portion column of
            // the last row.
            var w = recipe.Weight() / count;
            if (count > 1)
            {
                for (var c = 0; c < count; c++)
                    listOfOutputData[listOfOutputData.Count - 1].Add(w.ToString("0.###", CultureInfo.InvariantCulture));
            }

            rows[recipe.Name] = listOfOutputData;

            // The file is written under a name from ICEAPI and then opened through
            // ICEAPI.ProcessStart.
            var xlsx = ICEAPI.ExcelFileName() + ".xlsx";
            ExportToExcel.CreateExcelFile.CreateExcelDocument(rows, xlsx);

            ICEAPI.ProcessStart(xlsx, "");
        }
        private void CustomWeightsButtonClick(object m, EventArgs n)
        {
            bottomPanel.Focus();

            // Once the presets dialog closes, the button captions are rebuilt from ICCForm's
            // values.
            CustomWeightsForm.Apply();
            UpdateWeightButtons();
        }
        /// <summary>
        /// Captions divide gram presets by 1000, so 2500 shows as "2.5 kg"; the X captions round
        /// ProcX to two decimals.
        /// </summary>
        private void UpdateWeightButtons()
        {
            w1Button.Text = (ICCForm.ProcW1 / 1000.0).ToString(CultureInfo.InvariantCulture) + Lang._(" кг", " kg");
            w2Button.Text = (ICCForm.ProcW2 / 1000.0).ToString(CultureInfo.InvariantCulture) + Lang._(" кг", " kg");
            w3Button.Text = (ICCForm.ProcW3 / 1000.0).ToString(CultureInfo.InvariantCulture) + Lang._(" кг", " kg");
            w4Button.Text = (ICCForm.ProcW4 / 1000.0).ToString(CultureInfo.InvariantCulture) + Lang._(" кг", " kg");
            w5Button.Text = (ICCForm.ProcW5 / 1000.0).ToString(CultureInfo.InvariantCulture) + Lang._(" кг", " kg");

            x1Button.Text = Lang._("кг ", "kg ") + string.Format(CultureInfo.InvariantCulture, Lang._("{0:0.##}% сухих веществ", "{0:0.##}% TS"), Math.Round(ICCForm.ProcX1, 2));
            x2Button.Text = Lang._("кг ", "kg ") + string.Format(CultureInfo.InvariantCulture, Lang._("{0:0.##}% сухих веществ", "{0:0.##}% TS"), Math.Round(ICCForm.ProcX2, 2));
            x3Button.Text = Lang._("кг ", "kg ") + string.Format(CultureInfo.InvariantCulture, Lang._("{0:0.##}% сухих веществ", "{0:0.##}% TS"), Math.Round(ICCForm.ProcX3, 2));
            x4Button.Text = Lang._("кг ", "kg ") + string.Format(CultureInfo.InvariantCulture, Lang._("{0:0.##}% сухих веществ", "{0:0.##}% TS"), Math.Round(ICCForm.ProcX4, 2));
            x5Button.Text = Lang._("кг ", "kg ") + string.Format(CultureInfo.InvariantCulture, Lang._("{0:0.##}% сухих веществ", "{0:0.##}% TS"), Math.Round(ICCForm.ProcX5, 2));
        }
        private void FormShown(object m, EventArgs n)
        {
            bottomPanel.Focus();
        }
        private void RatioButtonClick(object m, EventArgs n)
        {
            bottomPanel.Focus();
        }
        /// <summary>
        /// Setting Cancel stops the default help behavior; the help page is opened through
        /// ICEAPI.ProcessStart instead.
        /// </summary>
        private void FormHelpButtonClicked(object m, CancelEventArgs n)
        {
            n.Cancel = true;
            ICEAPI.ProcessStart("https://help.example/docs/calc/calcheat.html#proc", "");
        }
        /// <summary>
        /// Target is the load-time weight times the factor, for example 1200 g x 2 = 2400 g.
        /// </summary>
        private void X1ButtonClick(object m, EventArgs n)
        {
            bottomPanel.Focus();

            weightTextBox.Text = (recipeWeight * ICCForm.ProcX1).ToString("0.###", CultureInfo.InvariantCulture);
            Recalculate();
        }
        private void X2ButtonClick(object m, EventArgs n)
        {
            bottomPanel.Focus();

            weightTextBox.Text = (recipeWeight * ICCForm.ProcX2).ToString("0.###", CultureInfo.InvariantCulture);
            Recalculate();
        }
        private void X3ButtonClick(object m, EventArgs n)
        {
            bottomPanel.Focus();

            weightTextBox.Text = (recipeWeight * ICCForm.ProcX3).ToString("0.###", CultureInfo.InvariantCulture);
            Recalculate();
        }
        private void X4ButtonClick(object m, EventArgs n)
        {
            bottomPanel.Focus();

            weightTextBox.Text = (recipeWeight * ICCForm.ProcX4).ToString("0.###", CultureInfo.InvariantCulture);
            Recalculate();
        }
        private void X5ButtonClick(object m, EventArgs n)
        {
            bottomPanel.Focus();

            weightTextBox.Text = (recipeWeight * ICCForm.ProcX5).ToString("0.###", CultureInfo.InvariantCulture);
            Recalculate();
        }
        /// <summary>
        /// Rows and ice cream volume depend on the check box, so the table is rebuilt.
        /// </summary>
        private void AddInsCheckBoxCheckedChanged(object m, EventArgs n)
        {
            Recalculate();
        }
        private void VolumeTextBoxValidating(object m, CancelEventArgs n)
        {
            ICEAPI.ValidateNumeric(m, n);
        }

        /// <summary>
        /// Divides out the unit factor, converts volume to weight and adds back evaporation loss:
        /// with Evaporation 0.05, 950 becomes 950 / 0.95 = 1000.
        /// </summary>
        private void MixVolumeTextBoxValidated(object m, EventArgs n)
        {
            var weight = ICEAPI.GetWeight(mixVolumeTextBox.Text) / ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value;
            var weightWoEvaporation = recipe.WeightFromVolume(weight) * 1000 / (1 - recipe.Evaporation);
            weightTextBox.Text = (weightWoEvaporation).ToString("0.###", CultureInfo.InvariantCulture);
            Recalculate();
        }
        /// <summary>
        /// Works backward from ice cream volume to the mix weight before evaporation.
        /// </summary>
        private void IceCreamVolumeTextBoxValidated(object m, EventArgs n)
        {
            var weight = ICEAPI.GetWeight(iceCreamVolumeTextBox.Text) / ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value;
            var weight1 = 0.0;

            if (addInsCheckBox.Checked && recipe.AddIns.Count > 0)
            {
                double aiweight = recipe.AddInsWeight(false) / recipe.IMix.FinalWeight;

                double airildensity = recipe.AddInsDensity(false);

                double mixdensity = recipe.Density;

                // Volume per unit of mix weight: the aerated mix (1 + overrun/100 over mix
                // density) plus the add-ins' share over their density; weight is then 1000 x
                // volume / v.
                var v = (1 + recipe.Overrun * 0.01) / mixdensity + aiweight / airildensity;

                weight1 = 1000 * weight / v;
            }
            else
            {
                // Without add-ins, overrun is removed first; with overrun 50, a volume of 1.5
                // becomes 1.0 of mix.
                weight = weight / (1 + recipe.Overrun * 0.01);
                weight1 = (recipe.WeightFromVolume(weight) * 1000);
            }

            var weightWoEvaporation = weight1 / (1 - recipe.Evaporation);
            weightTextBox.Text = (weightWoEvaporation).ToString("0.###", CultureInfo.InvariantCulture);

            Recalculate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies localized resources and wires every event handler. It also
        /// starts the add-ins box checked and portions at 1, makes the table fixed-size, and binds
        /// OK/Cancel to the dialog's accept and cancel keys.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new ComponentResourceManager(typeof(ProductionProcessForm));
            weightTextBox = new TextBox();
            weightLabel = new Label();
            gramsLabel = new Label();
            w1Button = new Button();
            w2Button = new Button();
            w3Button = new Button();
            w4Button = new Button();
            w5Button = new Button();
            ingredientsTable = new TableLayoutPanel();
            bottomPanel = new Panel();
            exportButton = new Button();
            cancelButton = new Button();
            okButton = new Button();
            portionsNumericUpDown = new NumericUpDown();
            portionsLabel = new Label();
            mixWeightLabel = new Label();
            customWeightsButton = new Button();
            dryWeightLabel = new Label();
            waterWeightLabel = new Label();
            waterCaptionLabel = new Label();
            dryCaptionLabel = new Label();
            mixCaptionLabel = new Label();
            waterPortionLabel = new Label();
            dryPortionLabel = new Label();
            mixPortionLabel = new Label();
            toolTip = new ToolTip(components);
            ratioButton = new Button();
            x5Button = new Button();
            x4Button = new Button();
            x3Button = new Button();
            x2Button = new Button();
            x1Button = new Button();
            recipeWeightLabel = new Label();
            addInsCheckBox = new CheckBox();
            mixVolumeUnitLabel = new Label();
            mixVolumeLabel = new Label();
            mixVolumeTextBox = new TextBox();
            iceCreamVolumeUnitLabel = new Label();
            iceCreamVolumeLabel = new Label();
            iceCreamVolumeTextBox = new TextBox();
            bottomPanel.SuspendLayout();
            ((ISupportInitialize)portionsNumericUpDown).BeginInit();
            SuspendLayout();

            resources.ApplyResources(weightTextBox, "weightTextBox");
            weightTextBox.Name = "weightTextBox";
            toolTip.SetToolTip(weightTextBox, resources.GetString("weightTextBox.ToolTip"));
            weightTextBox.Validating += WeightTextBoxValidating;
            weightTextBox.Validated += WeightTextBoxValidated;

            resources.ApplyResources(weightLabel, "weightLabel");
            weightLabel.Name = "weightLabel";
            toolTip.SetToolTip(weightLabel, resources.GetString("weightLabel.ToolTip"));

            resources.ApplyResources(gramsLabel, "gramsLabel");
            gramsLabel.Name = "gramsLabel";

            resources.ApplyResources(w1Button, "w1Button");
            w1Button.Name = "w1Button";
            w1Button.UseVisualStyleBackColor = true;
            w1Button.Click += W1ButtonClick;

            resources.ApplyResources(w2Button, "w2Button");
            w2Button.Name = "w2Button";
            w2Button.UseVisualStyleBackColor = true;
            w2Button.Click += W2ButtonClick;

            resources.ApplyResources(w3Button, "w3Button");
            w3Button.Name = "w3Button";
            w3Button.UseVisualStyleBackColor = true;
            w3Button.Click += W3ButtonClick;

            resources.ApplyResources(w4Button, "w4Button");
            w4Button.Name = "w4Button";
            w4Button.UseVisualStyleBackColor = true;
            w4Button.Click += W4ButtonClick;

            resources.ApplyResources(w5Button, "w5Button");
            w5Button.Name = "w5Button";
            w5Button.UseVisualStyleBackColor = true;
            w5Button.Click += W5ButtonClick;

            resources.ApplyResources(ingredientsTable, "ingredientsTable");
            ingredientsTable.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            ingredientsTable.Name = "ingredientsTable";

            bottomPanel.Controls.Add(exportButton);
            bottomPanel.Controls.Add(cancelButton);
            bottomPanel.Controls.Add(okButton);
            resources.ApplyResources(bottomPanel, "bottomPanel");
            bottomPanel.Name = "bottomPanel";

            exportButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(exportButton, "exportButton");
            exportButton.Name = "exportButton";
            exportButton.UseVisualStyleBackColor = true;
            exportButton.Click += ExportButtonClick;

            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += CancelButtonClick;

            resources.ApplyResources(okButton, "okButton");
            okButton.DialogResult = DialogResult.OK;
            okButton.Name = "okButton";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += OkButtonClick;

            resources.ApplyResources(portionsNumericUpDown, "portionsNumericUpDown");
            portionsNumericUpDown.Name = "portionsNumericUpDown";
            portionsNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            portionsNumericUpDown.ValueChanged += PortionsValueChanged;

            resources.ApplyResources(portionsLabel, "portionsLabel");
            portionsLabel.Name = "portionsLabel";

            resources.ApplyResources(mixWeightLabel, "mixWeightLabel");
            mixWeightLabel.Name = "mixWeightLabel";

            customWeightsButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(customWeightsButton, "customWeightsButton");
            customWeightsButton.Name = "customWeightsButton";
            customWeightsButton.UseVisualStyleBackColor = true;
            customWeightsButton.Click += CustomWeightsButtonClick;

            resources.ApplyResources(dryWeightLabel, "dryWeightLabel");
            dryWeightLabel.Name = "dryWeightLabel";

            resources.ApplyResources(waterWeightLabel, "waterWeightLabel");
            waterWeightLabel.ForeColor = Color.Blue;
            waterWeightLabel.Name = "waterWeightLabel";

            resources.ApplyResources(waterCaptionLabel, "waterCaptionLabel");
            waterCaptionLabel.ForeColor = Color.Blue;
            waterCaptionLabel.Name = "waterCaptionLabel";

            resources.ApplyResources(dryCaptionLabel, "dryCaptionLabel");
            dryCaptionLabel.Name = "dryCaptionLabel";

            resources.ApplyResources(mixCaptionLabel, "mixCaptionLabel");
            mixCaptionLabel.Name = "mixCaptionLabel";

            resources.ApplyResources(waterPortionLabel, "waterPortionLabel");
            waterPortionLabel.ForeColor = Color.Blue;
            waterPortionLabel.Name = "waterPortionLabel";

            resources.ApplyResources(dryPortionLabel, "dryPortionLabel");
            dryPortionLabel.Name = "dryPortionLabel";

            resources.ApplyResources(mixPortionLabel, "mixPortionLabel");
            mixPortionLabel.Name = "mixPortionLabel";

            resources.ApplyResources(ratioButton, "ratioButton");
            ratioButton.Name = "ratioButton";
            ratioButton.UseVisualStyleBackColor = true;
            ratioButton.Click += RatioButtonClick;

            resources.ApplyResources(x5Button, "x5Button");
            x5Button.Name = "x5Button";
            x5Button.UseVisualStyleBackColor = true;
            x5Button.Click += X5ButtonClick;

            resources.ApplyResources(x4Button, "x4Button");
            x4Button.Name = "x4Button";
            x4Button.UseVisualStyleBackColor = true;
            x4Button.Click += X4ButtonClick;

            resources.ApplyResources(x3Button, "x3Button");
            x3Button.Name = "x3Button";
            x3Button.UseVisualStyleBackColor = true;
            x3Button.Click += X3ButtonClick;

            resources.ApplyResources(x2Button, "x2Button");
            x2Button.Name = "x2Button";
            x2Button.UseVisualStyleBackColor = true;
            x2Button.Click += X2ButtonClick;

            resources.ApplyResources(x1Button, "x1Button");
            x1Button.Name = "x1Button";
            x1Button.UseVisualStyleBackColor = true;
            x1Button.Click += X1ButtonClick;

            resources.ApplyResources(recipeWeightLabel, "recipeWeightLabel");
            recipeWeightLabel.Name = "recipeWeightLabel";

            resources.ApplyResources(addInsCheckBox, "addInsCheckBox");
            addInsCheckBox.Checked = true;
            addInsCheckBox.CheckState = CheckState.Checked;
            addInsCheckBox.Name = "addInsCheckBox";
            addInsCheckBox.UseVisualStyleBackColor = true;
            addInsCheckBox.CheckedChanged += AddInsCheckBoxCheckedChanged;

            resources.ApplyResources(mixVolumeUnitLabel, "mixVolumeUnitLabel");
            mixVolumeUnitLabel.Name = "mixVolumeUnitLabel";

            resources.ApplyResources(mixVolumeLabel, "mixVolumeLabel");
            mixVolumeLabel.Name = "mixVolumeLabel";

            resources.ApplyResources(mixVolumeTextBox, "mixVolumeTextBox");
            mixVolumeTextBox.Name = "mixVolumeTextBox";
            mixVolumeTextBox.Validating += VolumeTextBoxValidating;
            mixVolumeTextBox.Validated += MixVolumeTextBoxValidated;

            resources.ApplyResources(iceCreamVolumeUnitLabel, "iceCreamVolumeUnitLabel");
            iceCreamVolumeUnitLabel.Name = "iceCreamVolumeUnitLabel";

            resources.ApplyResources(iceCreamVolumeLabel, "iceCreamVolumeLabel");
            iceCreamVolumeLabel.Name = "iceCreamVolumeLabel";

            resources.ApplyResources(iceCreamVolumeTextBox, "iceCreamVolumeTextBox");
            iceCreamVolumeTextBox.Name = "iceCreamVolumeTextBox";
            iceCreamVolumeTextBox.Validating += VolumeTextBoxValidating;
            iceCreamVolumeTextBox.Validated += IceCreamVolumeTextBoxValidated;

            AcceptButton = okButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            Controls.Add(iceCreamVolumeUnitLabel);
            Controls.Add(iceCreamVolumeLabel);
            Controls.Add(iceCreamVolumeTextBox);
            Controls.Add(mixVolumeUnitLabel);
            Controls.Add(mixVolumeLabel);
            Controls.Add(mixVolumeTextBox);
            Controls.Add(addInsCheckBox);
            Controls.Add(recipeWeightLabel);
            Controls.Add(x5Button);
            Controls.Add(x4Button);
            Controls.Add(x3Button);
            Controls.Add(x2Button);
            Controls.Add(x1Button);
            Controls.Add(ratioButton);
            Controls.Add(waterPortionLabel);
            Controls.Add(dryPortionLabel);
            Controls.Add(mixPortionLabel);
            Controls.Add(waterCaptionLabel);
            Controls.Add(dryCaptionLabel);
            Controls.Add(mixCaptionLabel);
            Controls.Add(waterWeightLabel);
            Controls.Add(dryWeightLabel);
            Controls.Add(customWeightsButton);
            Controls.Add(mixWeightLabel);
            Controls.Add(portionsLabel);
            Controls.Add(portionsNumericUpDown);
            Controls.Add(ingredientsTable);
            Controls.Add(bottomPanel);
            Controls.Add(w5Button);
            Controls.Add(w4Button);
            Controls.Add(w3Button);
            Controls.Add(w2Button);
            Controls.Add(w1Button);
            Controls.Add(gramsLabel);
            Controls.Add(weightLabel);
            Controls.Add(weightTextBox);
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ProductionProcessForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            HelpButtonClicked += FormHelpButtonClicked;
            Load += FormLoad;
            Shown += FormShown;
            bottomPanel.ResumeLayout(false);
            ((ISupportInitialize)portionsNumericUpDown).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

/*
 * Shows a dialog that balances the stabilizer ingredients of a recipe, or its emulsifier
 * ingredients when the flag is false, on a private copy of that recipe. Only ingredients with a
 * positive contribution get a grid row, and each row's Tag holds that ingredient object. Editing a
 * weight, a contribution, a ratio, the total or the water percentage rescales those ingredients'
 * weights. CalcSummary then refreshes the grid, the ratio label and the totals. The static Apply
 * copies the rounded weights back to the caller's recipe only when the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

namespace IceCreamCalculator
{
    public class StabilizerRatioForm : Form
    {
        /// <summary>
        /// Working copy made in the constructor; the grid rows point at its ingredients, so edits
        /// never touch the caller's recipe before Apply copies them back.
        /// </summary>
        public Recipe r;
        /// <summary>
        /// True for stabilizer mode, false for emulsifier mode; every handler branches on it to
        /// pick Stabilizers or Emulsifiers.
        /// </summary>
        bool stabilizer;

        private System.ComponentModel.IContainer components = null;
        private Button btOk;
        private Button btCancel;
        private Panel panel1;
        private TextBox textFull;
        private Label label1;
        private TextBox textWater;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label lblRatios;
        private DataGridView dgvStabilizers;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colWeight;
        private DataGridViewTextBoxColumn colStabilizer;
        private DataGridViewTextBoxColumn colRatio;

        public StabilizerRatioForm(Recipe r, bool stabilizer)
        {
            InitializeComponent();
            Translator.TranslateControl(this);
            // Copying here means closing with Cancel leaves the caller's recipe unchanged.
            this.r = new Recipe(r);
            this.stabilizer = stabilizer;
            // In emulsifier mode only the title and the third column header change; the layout is
            // shared.
            if (!this.stabilizer)
            {
                Text = LTF.Emulsifiers;
                dgvStabilizers.Columns[2].HeaderText = STR.Emulsifier;
            }
        }

        [Obsolete]
        public static bool Apply(Recipe2 r)
        {
            return false;
        }

        /// <summary>
        /// Returns true after OK, false after Cancel.
        /// </summary>
        public static bool Apply(Recipe r, bool stabilizer = true)
        {
            using (StabilizerRatioForm sr =
                new StabilizerRatioForm(r, stabilizer))
            {
                if (sr.ShowDialog() == DialogResult.OK)
                {
                    // Matches ingredients by index, so it relies on the copy listing ingredients
                    // in the same order as the original.
                    for (int i = 0; i < r.Ingredients.Count; i++)
                    {
                        double w = sr.r.Ingredients[i].Weight;
                        // Rounds to two decimals, e.g. 12.3456 becomes Round(1234.56) = 1235, then
                        // 12.35.
                        w = System.Math.Round(w * 100) / 100;
                        r.Ingredients[i].Weight = w;
                    }
                    return true;
                }
            }
            return false;
        }

        private void StabilizerRatioForm_Load(object sender, EventArgs e)
        {
            // Ingredients with zero contribution of the chosen kind get no row and are never
            // rescaled by this dialog.
            foreach(Ingredient ing in r.Ingredients)
            {
                if (stabilizer)
                {
                    if (ing.Stabilizers.WVal > 0)
                    {
                        int row = dgvStabilizers.Rows.Add(ing.Name, ing.WeightStr,
                            ing.Stabilizers.Str);
                        dgvStabilizers.Rows[row].Tag = ing;
                    }
                }
                else
                {
                    if (ing.Emulsifiers.WVal > 0)
                    {
                        int row = dgvStabilizers.Rows.Add(ing.Name, ing.WeightStr,
                            ing.Emulsifiers.Str);
                        dgvStabilizers.Rows[row].Tag = ing;
                    }
                }
            }
            // Passing true fills the ratio column and label from the starting weights.
            CalcSummary(true);
        }

        /// <summary>
        /// Rewrites the weight and contribution cells of every row and sums the contributions into
        /// the total box. With updated true it also recomputes the ratio column and label; callers
        /// pass false after the user has typed ratios or totals they want kept.
        /// </summary>
        void CalcSummary(bool updated = false)
        {
            List<Ingredient> l = new List<Ingredient>();
            List<int> res = new List<int>();
            double full = 0;
            int count = 0;
            // Rows are read through their Tag, so the loop follows grid order and count stays
            // equal to the row index while every contribution is non-negative.
            foreach (Ingredient ing in dgvStabilizers.Rows.Cast<DataGridViewRow>().Select(row => row.Tag as Ingredient))
            {
                if (stabilizer)
                {
                    if (ing.Stabilizers.WVal >= 0)
                    {
                        double rnf = System.Math.Round( ing.Stabilizers.WVal * 100) * 10;
                        res.Add((int)rnf);
                        l.Add(ing);
                        full += ing.Stabilizers.WVal;
                        dgvStabilizers.Rows[count].Cells[1].Value = ing.Weight.ToString(STR.formatter2,
                            System.Globalization.CultureInfo.InvariantCulture);
                        dgvStabilizers.Rows[count].Cells[2].Value = ing.Stabilizers.WVal.ToString(STR.formatter2,
                            System.Globalization.CultureInfo.InvariantCulture);

                        count++;
                    }
                }
                else
                {
                    if (ing.Emulsifiers.WVal >= 0)
                    {
                        double rnf = System.Math.Round(ing.Emulsifiers.WVal * 100) * 10;
                        res.Add((int)rnf);
                        l.Add(ing);
                        full += ing.Emulsifiers.WVal;
                        dgvStabilizers.Rows[count].Cells[1].Value = ing.Weight.ToString(STR.formatter2,
                            System.Globalization.CultureInfo.InvariantCulture);
                        dgvStabilizers.Rows[count].Cells[2].Value = ing.Emulsifiers.WVal.ToString(STR.formatter2,
                            System.Globalization.CultureInfo.InvariantCulture);

                        count++;
                    }
                }
            }

            // Ratios are expressed relative to the smallest positive contribution. With
            // contributions 0.3, 0.6 and 0.15, least is 0.15, giving 2, 4 and 1, and the label
            // reads 2, 4 and 1 joined by STR.colon.
            if (updated)
            {
                List<double> sorted = new List<double>();
                foreach(Ingredient item in l)
                {
                    if (stabilizer)
                    {
                        sorted.Add(item.Stabilizers.WVal);
                    }
                    else
                    {
                        sorted.Add(item.Emulsifiers.WVal);
                    }
                }
                sorted.Sort();
                // Zero values are dropped so the smallest divisor is never zero; if nothing
                // positive remains, the ratios, the recipe recalculation and the totals are left
                // as they were.
                sorted.RemoveAll(v => v <= 0);

                if (sorted.Count <= 0)
                {
                    return;
                }
                double least = sorted[0];
                string str = STR.empty;
                for (int i = 0; i < l.Count; i++)
                {
                    double ss = l[i].Stabilizers.WVal / least;
                    if (!stabilizer)
                    {
                        ss = l[i].Emulsifiers.WVal / least;
                    }
                    // Keeps one decimal place, e.g. 2.345 becomes Round(23.45) / 10, about 2.3.
                    ss = System.Math.Round(ss * 10) / 10;
                    if (i > 0)
                    {
                        str += STR.colon;
                    }
                    str += ss.ToString();
                    dgvStabilizers.Rows[i].Cells[3].Value = ss;
                }
                lblRatios.Text = str;
            }

            // Recalculation is needed before reading the water figure below, because it comes from
            // the recalculated mix.
            r.Calc();

            textFull.Text = full.ToString(STR.pc, System.Globalization.CultureInfo.InvariantCulture);
            if (stabilizer)
            {
                textWater.Text = r.IMix.Stabilizers.PFWaterStr;
            }
            else
            {
                textWater.Text = r.IMix.Emulsifiers.PFWaterStr;
            }
        }

        int gcd(List<int> list)
        {
            if (list == null || list.Count == 0)
            {
                return 0;
            }

            int result = list[0];
            for (int i = 1; i < list.Count; i++)
                result = gcd(result, list[i]);
            return result;
        }

        int gcd(int a, int b)
        {
            if (b == 0)
            {
                return a;
            }
            return gcd(b, a % b);
        }

        private void textBox_Validating(object sender, CancelEventArgs e)
        {
            ICEAPI.SmallCalcCaller(sender, e);
        }

        /// <summary>
        /// Sets a new total contribution by multiplying every listed ingredient's weight by target
        /// / current. With a current total of 0.5 and 0.75 typed, each weight is multiplied by 1.5.
        /// </summary>
        private void textFull_Validated(object sender, EventArgs e)
        {
            double val = ICEAPI.GetWeight(textFull.Text);
            double was = 0;
            for (int i = 0; i < dgvStabilizers.Rows.Count; i++)
            {
                if (stabilizer)
                {
                    was += (dgvStabilizers.Rows[i].Tag as Ingredient).Stabilizers.WVal;
                }
                else
                {
                    was += (dgvStabilizers.Rows[i].Tag as Ingredient).Emulsifiers.WVal;
                }
            }
            double mul = val / was;

            for (int i = 0; i < dgvStabilizers.Rows.Count; i++)
            {
                (dgvStabilizers.Rows[i].Tag as Ingredient).Weight *= mul;
            }
            CalcSummary(false);
        }

        /// <summary>
        /// Treats the typed water value as a percentage of the recipe's final water and turns it
        /// into a target total. For example, 0.5 with FinalWater 400 gives 2. All listed weights
        /// are then scaled by target / current, as in textFull_Validated.
        /// </summary>
        private void textWater_Validated(object sender, EventArgs e)
        {
            double val = ICEAPI.GetWeight(textFull.Text);
            double water = ICEAPI.GetWeight(textWater.Text);

            // Calc runs first so FinalWater reflects the current weights.
            r.Calc();
            val = water * r.IMix.FinalWater / 100;

            double was = 0;
            for (int i = 0; i < dgvStabilizers.Rows.Count; i++)
            {
                if (stabilizer)
                {
                    was += (dgvStabilizers.Rows[i].Tag as Ingredient).Stabilizers.WVal;
                }
                else
                {
                    was += (dgvStabilizers.Rows[i].Tag as Ingredient).Emulsifiers.WVal;
                }
            }
            double mul = val / was;

            for (int i = 0; i < dgvStabilizers.Rows.Count; i++)
            {
                (dgvStabilizers.Rows[i].Tag as Ingredient).Weight *= mul;
            }
            CalcSummary(false);
        }

        /// <summary>
        /// Column 0 holds the read-only name. Any other cell must parse through ICEAPI.GetWeight,
        /// otherwise the edit is cancelled and the cell keeps focus.
        /// </summary>
        private void dgvStabilizers_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                return;
            }
            double d;
            if (!ICEAPI.GetWeight(e.FormattedValue.ToString(), out d))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Called from CellEndEdit, so the typed value is already in the cell. Column 1 sets the
        /// weight directly. Column 2 scales the weight so the ingredient's contribution becomes the
        /// typed value, e.g. 0.2 to 0.3 multiplies the weight by 1.5. Column 3 redistributes the
        /// total by the typed ratios.
        /// </summary>
        private void dgvStabilizers_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                (dgvStabilizers.Rows[e.RowIndex].Tag as Ingredient).Weight =
                    ICEAPI.GetWeight(dgvStabilizers.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString());
                CalcSummary(true);
            }
            else if (e.ColumnIndex == 2)
            {
                Ingredient ing = (dgvStabilizers.Rows[e.RowIndex].Tag as Ingredient);
                double val = ICEAPI.GetWeight(dgvStabilizers.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString());
                double was = ing.Stabilizers.WVal;
                if (!stabilizer)
                {
                    was = ing.Emulsifiers.WVal;
                }
                double mul = val / was;
                ing.Weight *= mul;
                CalcSummary(true);
            }
            else if (e.ColumnIndex == 3)
            {
                CalcRatios();
            }
        }

        /// <summary>
        /// Splits the current total across the rows in proportion to the ratio column. Each share
        /// is then divided by the ingredient's per-weight content to get its weight. With ratios 1
        /// and 3 and a total of 0.8, the shares are 0.2 and 0.6.
        /// </summary>
        private void CalcRatios()
        {
            double full = ICEAPI.GetWeight(textFull.Text);
            double totalRatio = GetTotalRatio();

            string str = STR.empty;
            for (int i = 0; i < dgvStabilizers.Rows.Count; i++)
            {
                if (i > 0)
                {
                    str += STR.colon;
                }

                Ingredient ing = (dgvStabilizers.Rows[i].Tag as Ingredient);

                double newRatio = ICEAPI.GetWeight(dgvStabilizers.Rows[i].Cells[3].Value.ToString());
                str += newRatio.ToString();
                if (stabilizer)
                {
                    ing.Weight = newRatio / totalRatio * full / ing.Stabilizers.Val;
                }
                else
                {
                    ing.Weight = newRatio / totalRatio * full / ing.Emulsifiers.Val;
                }
                dgvStabilizers.Rows[i].Cells[1].Value = ing.Weight.ToString(STR.formatter2,
                    System.Globalization.CultureInfo.InvariantCulture);
                if (stabilizer)
                {
                    dgvStabilizers.Rows[i].Cells[2].Value = ing.Stabilizers.WVal.ToString(STR.formatter2,
                        System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    dgvStabilizers.Rows[i].Cells[2].Value = ing.Emulsifiers.WVal.ToString(STR.formatter2,
                        System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            lblRatios.Text = str;
            // False keeps the ratios the user typed instead of recomputing them from the smallest
            // contribution.
            CalcSummary(false);
        }

        /// <summary>
        /// Sums the ratio column; every row's ratio cell must hold a parsable value.
        /// </summary>
        private double GetTotalRatio()
        {
            double res = 0;
            for (int i = 0; i < dgvStabilizers.Rows.Count; i++)
            {
                res += ICEAPI.GetWeight(dgvStabilizers.Rows[i].Cells[3].Value.ToString());
            }

            return res;
        }

        private void StabilizerRatioForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling suppresses the default context-help mode; the stabilizer help topic is
            // opened instead.
            e.Cancel = true;
            ICEAPI.ProcessStart(STR.stabilizers, STR.empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Grid columns are added in the order name, weight, contribution and ratio, and the
        /// handlers address them as indexes 0 to 3. OK and Cancel close the dialog through their
        /// DialogResult values.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StabilizerRatioForm));
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle stabilizerStyle = new DataGridViewCellStyle();
            btOk = new Button();
            btCancel = new Button();
            panel1 = new Panel();
            lblRatios = new Label();
            label4 = new Label();
            label3 = new Label();
            label1 = new Label();
            textWater = new TextBox();
            textFull = new TextBox();
            label2 = new Label();
            dgvStabilizers = new DataGridView();
            colName = new DataGridViewTextBoxColumn();
            colWeight = new DataGridViewTextBoxColumn();
            colStabilizer = new DataGridViewTextBoxColumn();
            colRatio = new DataGridViewTextBoxColumn();
            panel1.SuspendLayout();
            ((ISupportInitialize)dgvStabilizers).BeginInit();
            SuspendLayout();
            // 
            // btOk
            // 
            btOk.DialogResult = DialogResult.OK;
            resources.ApplyResources(btOk, STR.btOk);
            btOk.Name = STR.btOk;
            btOk.UseVisualStyleBackColor = true;
            // 
            // btCancel
            // 
            btCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(btCancel, STR.btCancel);
            btCancel.Name = STR.btCancel;
            btCancel.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            panel1.Controls.Add(lblRatios);
            panel1.Controls.Add(btOk);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(btCancel);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(textWater);
            panel1.Controls.Add(textFull);
            panel1.Controls.Add(label2);
            resources.ApplyResources(panel1, STR.panel1);
            panel1.Name = STR.panel1;
            // 
            // lblRatios
            // 
            resources.ApplyResources(lblRatios, STR.lblRatios);
            lblRatios.Name = STR.lblRatios;
            // 
            // label4
            // 
            resources.ApplyResources(label4, STR.label4);
            label4.Name = STR.label4;
            // 
            // label3
            // 
            resources.ApplyResources(label3, STR.label3);
            label3.Name = STR.label3;
            // 
            // label1
            // 
            resources.ApplyResources(label1, STR.label1);
            label1.Name = STR.label1;
            // 
            // textWater
            // 
            resources.ApplyResources(textWater, STR.textWater);
            textWater.Name = STR.textWater;
            textWater.Validating += new CancelEventHandler(textBox_Validating);
            textWater.Validated += new EventHandler(textWater_Validated);
            // 
            // textFull
            // 
            resources.ApplyResources(textFull, STR.textFull);
            textFull.Name = STR.textFull;
            textFull.Validating += new CancelEventHandler(textBox_Validating);
            textFull.Validated += new EventHandler(textFull_Validated);
            // 
            // label2
            // 
            resources.ApplyResources(label2, STR.label2);
            label2.Name = STR.label2;
            // 
            // dgvStabilizers
            // 
            dgvStabilizers.AllowUserToAddRows = false;
            dgvStabilizers.AllowUserToDeleteRows = false;
            dgvStabilizers.AllowUserToResizeColumns = false;
            dgvStabilizers.AllowUserToResizeRows = false;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = Color.Azure;
            headerStyle.Font = new Font(STR.fontName, 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            dgvStabilizers.ColumnHeadersDefaultCellStyle = headerStyle;
            resources.ApplyResources(dgvStabilizers, STR.dgvStabilizers);
            dgvStabilizers.Columns.AddRange(new DataGridViewColumn[] { colName, colWeight, colStabilizer, colRatio });
            dgvStabilizers.EditMode = DataGridViewEditMode.EditOnEnter;
            dgvStabilizers.EnableHeadersVisualStyles = false;
            dgvStabilizers.MultiSelect = false;
            dgvStabilizers.Name = STR.dgvStabilizers;
            dgvStabilizers.RowHeadersVisible = false;
            dgvStabilizers.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            dgvStabilizers.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgvStabilizers.ShowEditingIcon = false;
            dgvStabilizers.CellEndEdit += new DataGridViewCellEventHandler(dgvStabilizers_CellValidated); // Mono raises CellValidated before the edit is in the cell
            dgvStabilizers.CellValidating += new DataGridViewCellValidatingEventHandler(dgvStabilizers_CellValidating);
            // 
            // colName
            // 
            colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(colName, STR.colName);
            colName.Name = STR.colName;
            colName.ReadOnly = true;
            colName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colWeight
            // 
            resources.ApplyResources(colWeight, STR.colWeight);
            colWeight.Name = STR.colWeight;
            colWeight.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colStabilizer
            // 
            stabilizerStyle.BackColor = Color.FromArgb(192, 255, 192);
            colStabilizer.DefaultCellStyle = stabilizerStyle;
            resources.ApplyResources(colStabilizer, STR.colStabilizer);
            colStabilizer.Name = STR.colStabilizer;
            colStabilizer.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colRatio
            // 
            resources.ApplyResources(colRatio, STR.colRatio);
            colRatio.Name = STR.colRatio;
            colRatio.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // StabilizerRatioForm
            // 
            AcceptButton = btOk;
            resources.ApplyResources(this, STR.dollarThis);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btCancel;
            Controls.Add(dgvStabilizers);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = STR.StabilizerRatioForm;
            ShowIcon = false;
            ShowInTaskbar = false;
            HelpButtonClicked += new CancelEventHandler(StabilizerRatioForm_HelpButtonClicked);
            Load += new EventHandler(StabilizerRatioForm_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)dgvStabilizers).EndInit();
            ResumeLayout(false);
        }
    }
}

/*
 * A user control that holds one product's nutrient values per 100 g and draws a nutrition table
 * for them. The table is drawn straight onto a Graphics, either the control's own in the Paint
 * handler or one passed to Draw by a caller, and Draw returns the y where the table ends. All
 * positions are taken from LabelRegion, the control's size shrunk on each side by Label_Border.
 * Label_Country picks EU rows or US rows, and US rows add percentages against the ICCForm.DV*
 * values. A resize repaints the control so the drawing follows the new size, and the constructor
 * builds a designer-made tab layout of fixed labels and panels.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace IceCreamCalculator
{
    /// <summary>
    /// Represents the label class.
    /// </summary>
    public class NutrientLabel : UserControl
    {
        #region Properties

        /// <summary>
        /// Gets or sets the label border.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public int Label_Border { get; set; } = 10;

        /// <summary>
        /// Gets or sets the label name.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public string? Label_Name { get; set; }

        /// <summary>
        /// Gets or sets nutrient table type for label.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public NutrientLabelCountry Label_Country { get; set; }

        /// <summary>
        /// Gets or sets energy value in kJ/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_EnergykJ { get; set; }

        /// <summary>
        /// Gets or sets energy value in kcal/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_Energykcal { get; set; }

        /// <summary>
        /// Gets or sets amount of fat in g/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_Fat { get; set; }

        /// <summary>
        /// Gets or sets amount of saturated fatty acids in g/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_FatSaturated { get; set; }

        /// <summary>
        /// Gets or sets amount of trans fatty acids in g/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_FatTrans { get; set; }

        /// <summary>
        /// Gets or sets amount of cholesterol in g/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_Cholesterol { get; set; }

        /// <summary>
        /// Gets or sets carbohydrates in g/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_Carbohydrates { get; set; }

        /// <summary>
        /// Gets or sets sugars in g/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_Sugars { get; set; }

        /// <summary>
        /// Gets or sets added sugars in g/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_SugarsAdded { get; set; }

        /// <summary>
        /// Gets or sets fiber in g/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_Fiber { get; set; }

        /// <summary>
        /// Gets or sets protein in g/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_Protein { get; set; }

        /// <summary>
        /// Gets or sets salt in g/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_Salt { get; set; }

        /// <summary>
        /// Gets or sets sodium in g/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_Sodium { get; set; }

        /// <summary>
        /// Gets or sets Vitamin D in g/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_VitaminD { get; set; }

        /// <summary>
        /// Gets or sets calcium in g/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_Calcium { get; set; }

        /// <summary>
        /// Gets or sets iron in g/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_Iron { get; set; }

        /// <summary>
        /// Gets or sets potassium in g/100g.
        /// </summary>
        [System.ComponentModel.Category("Label")]
        public double Label_Potassium { get; set; }

        /// <summary>
        /// Label region.
        /// </summary>
        private Rectangle LabelRegion => new Rectangle(Label_Border, Label_Border,
            Width - (Label_Border * 2) - 1,
            Height - (Label_Border * 2) - 1);

        /// <summary>
        /// Hooked to Paint in InitializeComponent; the end position that Draw returns is not needed
        /// here, so it is dropped.
        /// </summary>
        private void Label_Paint(object sender, PaintEventArgs e)
        {
            Draw(e.Graphics);
        }

        // title and nutrient table; returns where the table ends (LabelForm draws the rest of the label below it)
        internal float Draw(Graphics graphics)
        {
            // The title comes first; the table starts at a fixed offset of 46 from the top of
            // LabelRegion, just under the title rule drawn at 40.
            PaintLabel(graphics);
            return PaintNutrientBasis(graphics);
        }

        // Fonts for labels
        private Font font_title = new Font("Arial", 22, FontStyle.Bold);
        /// <summary>
        /// These fonts are created once per control and shared by every draw call, so repaints do
        /// not build new Font objects.
        /// </summary>
        private Font font_row = new Font("Arial", 10), font_bold = new Font("Arial", 10, FontStyle.Bold);

        /// <summary>
        /// With Label_Border 10 and Width 371, LabelRegion is (10, 10, 350, …): the name is drawn
        /// at (20, 15) and a 3 px rule runs across y 50 from x 20 to x 350.
        /// </summary>
        private void PaintLabel(Graphics graphics)
        {
            // Labels for title
            graphics.DrawString(Label_Name, font_title, Brushes.Black, LabelRegion.Left + 10, LabelRegion.Top + 5);
            graphics.DrawLine(new Pen(Color.Black, 3), LabelRegion.Left + 10, LabelRegion.Top + 40, 
                LabelRegion.Right - 10, LabelRegion.Top + 40);
        }
        // the values per 100 g: EU (energy, fat, carbohydrate, sugars, fibre, protein, salt) or US with % of the daily values (ICCForm.DV*)
        private float PaintNutrientBasis(Graphics graphics)
        {
            // Invariant culture keeps a period as the decimal separator whatever the system locale
            // is.
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            // The percent column is right-aligned so its text ends at xr.
            var right = new StringFormat { Alignment = StringAlignment.Far };
            bool us = Label_Country == NutrientLabelCountry.US;
            // x is the name column, xv the value column at 55 % of the width and xr the right edge
            // of the percent column; with the region above, these give x 20, xv 202.5, xr 350 and
            // a first y of 56.
            float x = LabelRegion.Left + 10, xv = LabelRegion.Left + LabelRegion.Width * 0.55f, xr = LabelRegion.Right - 10, y = LabelRegion.Top + 46;
            // Row writes into the captured y: it draws the name, bold or plain and indented 14 px
            // per level, then the value and, only when dv is 0 or more, the percent. It then moves
            // y down 20 and draws a 1 px rule 2 px above the new y.
            void Row(string name, string value, double dv, bool bold = true, int indent = 0)
            {
                graphics.DrawString(name, bold ? font_bold : font_row, Brushes.Black, x + indent * 14, y);
                graphics.DrawString(value, font_row, Brushes.Black, xv, y);
                if (dv >= 0)
                    graphics.DrawString(dv.ToString("0", inv) + " %", font_bold, Brushes.Black, xr, y, right);
                y += 20;
                graphics.DrawLine(Pens.Black, x, y - 2, xr, y - 2);
            }
            // Grams with one decimal, e.g. 12.34 gives "12.3 g".
            string G(double v) => v.ToString("0.0", inv) + " g";
            // The input is in grams and is shown in milligrams, e.g. 0.0456 gives "46 mg".
            string Mg(double v) => (v * 1000).ToString("0", inv) + " mg";
            // Returns -1 when the daily value is not positive, so Row leaves the percent blank;
            // e.g. v 10 with dv 78 gives 12.8, printed as "13 %".
            double P(double v, double dv) => dv > 0 ? 100 * v / dv : -1;
            graphics.DrawString(LTF.Per + " 100 g", font_bold, Brushes.Black, x, y);
            if (us) graphics.DrawString("% " + LTF.DailyValue, font_bold, Brushes.Black, xr, y, right);
            // An empty row leaves the header text in place and only moves y down and draws the
            // rule under it.
            Row("", "", -1);
            // The EU table has no percent column, so every row passes -1.
            if (!us)
            {
                Row(LTF.Energy, Label_EnergykJ.ToString("0", inv) + " kJ / " + Label_Energykcal.ToString("0", inv) + " kcal", -1);
                Row(LTF.Fat, G(Label_Fat), -1);
                Row(LTF.SaturatedFat, G(Label_FatSaturated), -1, false, 1);
                Row(LTF.Carbohydrates, G(Label_Carbohydrates), -1);
                Row(LTF.TotalSugars, G(Label_Sugars), -1, false, 1);
                Row(LTF.Fiber, G(Label_Fiber), -1);
                Row(LTF.Protein, G(Label_Protein), -1);
                Row(LTF.Salt, G(Label_Salt), -1);
                // One header row plus eight rows moves y by 180, so with the first y at 56 this
                // returns 236.
                return y;
            }
            // Calories are shown in kcal only, with no daily percentage.
            Row(LTF.Calories, Label_Energykcal.ToString("0", inv), -1);
            Row(LTF.TotalFat, G(Label_Fat), P(Label_Fat, ICCForm.DVTotalFat));
            Row(LTF.SaturatedFat, G(Label_FatSaturated), P(Label_FatSaturated, ICCForm.DVSaturatedFat), false, 1);
            Row(LTF.TransFat, G(Label_FatTrans), -1, false, 1);
            // The amount is turned into milligrams before P, so DVCholesterol is compared in mg;
            // sodium, calcium, iron and potassium do the same.
            Row(LTF.Cholesterol, Mg(Label_Cholesterol), P(Label_Cholesterol * 1000, ICCForm.DVCholesterol));
            Row(LTF.Sodium, Mg(Label_Sodium), P(Label_Sodium * 1000, ICCForm.DVSodium));
            Row(LTF.Carbohydrates, G(Label_Carbohydrates), P(Label_Carbohydrates, ICCForm.DVCarbs));
            Row(LTF.Fiber, G(Label_Fiber), P(Label_Fiber, ICCForm.DVFiber), false, 1);
            Row(LTF.TotalSugars, G(Label_Sugars), P(Label_Sugars, ICCForm.DVTotalSugars), false, 1);
            Row(LTF.AddedSugars, G(Label_SugarsAdded), P(Label_SugarsAdded, ICCForm.DVAddedSugars), false, 2);
            Row(LTF.Protein, G(Label_Protein), P(Label_Protein, ICCForm.DVProtein));
            // Grams times 1,000,000 gives micrograms, e.g. 0.000002 g shows "2.0 µg", and
            // DVVitaminD is compared in µg.
            Row(LTF.VitaminD, (Label_VitaminD * 1000000).ToString("0.0", inv) + " \u00b5g", P(Label_VitaminD * 1000000, ICCForm.DVVitaminD), false);
            Row(LTF.Calcium, Mg(Label_Calcium), P(Label_Calcium * 1000, ICCForm.DVCalcium), false);
            Row(LTF.Iron, Mg(Label_Iron), P(Label_Iron * 1000, ICCForm.DVIron), false);
            Row(LTF.Potassium, Mg(Label_Potassium), P(Label_Potassium * 1000, ICCForm.DVPotassium), false);
            // One header row plus fifteen rows moves y by 320, e.g. 56 becomes 376; a caller can
            // draw more content below this point.
            return y;
        }

        private void Label_SizeChanged(object sender, EventArgs e)
        {
            // Refresh repaints at once, because LabelRegion and every column position depend on
            // Width and Height.
            Refresh();
        }

        #endregion Properties

        #region Initialize

        /// <summary>
        /// Initialize a new instance of nutrient label class.
        /// </summary>
        public NutrientLabel()
        {
            // Builds the child controls and attaches the Paint and SizeChanged handlers; without
            // this call, nothing is drawn and resizing does not repaint.
            InitializeComponent();
        }

        #endregion Initialize

        #region IContainer implementation

        /// <summary>
        /// Nothing in this class assigns components, so Dispose only disposes it when something
        /// else has set it.
        /// </summary>
        private System.ComponentModel.IContainer? components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposal runs only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
                components.Dispose();

            // The base call disposes the child controls added in InitializeComponent.
            base.Dispose(disposing);
        }

        #endregion IContainer implementation

        /// <summary>
        /// The preview tab holds a fixed table of name labels and value labels. The black panels
        /// serve as rules: 1 px high for rows, 3 px for header bands, and a 1 px wide one as the
        /// column divider. The settings tab has no child controls.
        /// </summary>
        private TabControl tabControl_LabelCreator;
        private TabPage tabPage_LabelPreview;
        private Panel panel_label;
        private Label label19;
        private Label label20;
        private Label label21;
        private Label label22;
        private Label label23;
        private Label label24;
        private Label label25;
        private Label label26;
        private Label label27;
        private Label label28;
        private Label label29;
        private Label label30;
        private Panel panel8;
        private Label label31;
        private Panel panel5;
        private Label label3;
        private Label label2_unit;
        private Panel panel4;
        private Label label1_header;
        private TabPage tabPage_LableSettings;
        private Panel panel10;
        private Panel panel11;
        private Panel panel12;
        private Panel panel13;
        private Panel panel14;
        private Panel panel15;
        private Panel panel9;

        /// <summary>
        /// Initialize control components.
        /// </summary>
        private void InitializeComponent()
        {
            tabControl_LabelCreator = new TabControl();
            tabPage_LabelPreview = new TabPage();
            panel_label = new Panel();
            panel10 = new Panel();
            panel11 = new Panel();
            panel12 = new Panel();
            panel13 = new Panel();
            panel14 = new Panel();
            panel15 = new Panel();
            panel9 = new Panel();
            label19 = new Label();
            label20 = new Label();
            label21 = new Label();
            label22 = new Label();
            label23 = new Label();
            label24 = new Label();
            label25 = new Label();
            label26 = new Label();
            label27 = new Label();
            label28 = new Label();
            label29 = new Label();
            label30 = new Label();
            panel8 = new Panel();
            label31 = new Label();
            panel5 = new Panel();
            label3 = new Label();
            label2_unit = new Label();
            panel4 = new Panel();
            label1_header = new Label();
            tabPage_LableSettings = new TabPage();
            tabControl_LabelCreator.SuspendLayout();
            tabPage_LabelPreview.SuspendLayout();
            panel_label.SuspendLayout();
            SuspendLayout();
            // 
            // tabControl_LabelCreator
            // 
            tabControl_LabelCreator.Controls.Add(tabPage_LabelPreview);
            tabControl_LabelCreator.Controls.Add(tabPage_LableSettings);
            tabControl_LabelCreator.Dock = DockStyle.Fill;
            tabControl_LabelCreator.Location = new Point(0, 0);
            tabControl_LabelCreator.Name = "tabControl_LabelCreator";
            tabControl_LabelCreator.SelectedIndex = 0;
            tabControl_LabelCreator.Size = new Size(371, 532);
            tabControl_LabelCreator.TabIndex = 0;
            // 
            // tabPage_LabelPreview
            // 
            tabPage_LabelPreview.BackColor = Color.White;
            tabPage_LabelPreview.Controls.Add(panel_label);
            tabPage_LabelPreview.Location = new Point(4, 23);
            tabPage_LabelPreview.Name = "tabPage_LabelPreview";
            tabPage_LabelPreview.Padding = new Padding(3);
            tabPage_LabelPreview.Size = new Size(363, 505);
            tabPage_LabelPreview.TabIndex = 0;
            tabPage_LabelPreview.Text = "Label preview";
            // 
            // panel_label
            // 
            panel_label.BorderStyle = BorderStyle.FixedSingle;
            panel_label.Controls.Add(panel10);
            panel_label.Controls.Add(panel11);
            panel_label.Controls.Add(panel12);
            panel_label.Controls.Add(panel13);
            panel_label.Controls.Add(panel14);
            panel_label.Controls.Add(panel15);
            panel_label.Controls.Add(panel9);
            panel_label.Controls.Add(label19);
            panel_label.Controls.Add(label20);
            panel_label.Controls.Add(label21);
            panel_label.Controls.Add(label22);
            panel_label.Controls.Add(label23);
            panel_label.Controls.Add(label24);
            panel_label.Controls.Add(label25);
            panel_label.Controls.Add(label26);
            panel_label.Controls.Add(label27);
            panel_label.Controls.Add(label28);
            panel_label.Controls.Add(label29);
            panel_label.Controls.Add(label30);
            panel_label.Controls.Add(panel8);
            panel_label.Controls.Add(label31);
            panel_label.Controls.Add(panel5);
            panel_label.Controls.Add(label3);
            panel_label.Controls.Add(label2_unit);
            panel_label.Controls.Add(panel4);
            panel_label.Controls.Add(label1_header);
            panel_label.Location = new Point(6, 6);
            panel_label.Name = "panel_label";
            panel_label.Size = new Size(351, 225);
            panel_label.TabIndex = 0;
            // 
            // panel10
            // 
            panel10.BackColor = Color.Black;
            panel10.BorderStyle = BorderStyle.FixedSingle;
            panel10.Location = new Point(3, 187);
            panel10.Name = "panel10";
            panel10.Size = new Size(341, 1);
            panel10.TabIndex = 24;
            // 
            // panel11
            // 
            panel11.BackColor = Color.Black;
            panel11.BorderStyle = BorderStyle.FixedSingle;
            panel11.Location = new Point(3, 165);
            panel11.Name = "panel11";
            panel11.Size = new Size(341, 1);
            panel11.TabIndex = 23;
            // 
            // panel12
            // 
            panel12.BackColor = Color.Black;
            panel12.BorderStyle = BorderStyle.FixedSingle;
            panel12.Location = new Point(25, 143);
            panel12.Name = "panel12";
            panel12.Size = new Size(319, 1);
            panel12.TabIndex = 22;
            // 
            // panel13
            // 
            panel13.BackColor = Color.Black;
            panel13.BorderStyle = BorderStyle.FixedSingle;
            panel13.Location = new Point(3, 121);
            panel13.Name = "panel13";
            panel13.Size = new Size(341, 1);
            panel13.TabIndex = 21;
            // 
            // panel14
            // 
            panel14.BackColor = Color.Black;
            panel14.BorderStyle = BorderStyle.FixedSingle;
            panel14.Location = new Point(25, 99);
            panel14.Name = "panel14";
            panel14.Size = new Size(319, 1);
            panel14.TabIndex = 20;
            // 
            // panel15
            // 
            panel15.BackColor = Color.Black;
            panel15.BorderStyle = BorderStyle.FixedSingle;
            panel15.Location = new Point(3, 77);
            panel15.Name = "panel15";
            panel15.Size = new Size(341, 1);
            panel15.TabIndex = 8;
            // 
            // panel9
            // 
            panel9.BackColor = Color.Black;
            panel9.BorderStyle = BorderStyle.FixedSingle;
            panel9.Location = new Point(3, 209);
            panel9.Name = "panel9";
            panel9.Size = new Size(341, 3);
            panel9.TabIndex = 7;
            // 
            // label19
            // 
            label19.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label19.Location = new Point(3, 190);
            label19.Name = "label19";
            label19.Size = new Size(177, 22);
            label19.TabIndex = 19;
            label19.Text = "Vitamin D";
            // 
            // label20
            // 
            label20.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label20.Location = new Point(197, 190);
            label20.Name = "label20";
            label20.Size = new Size(147, 22);
            label20.TabIndex = 18;
            label20.Text = "label20";
            label20.TextAlign = ContentAlignment.TopCenter;
            // 
            // label21
            // 
            label21.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label21.Location = new Point(3, 168);
            label21.Name = "label21";
            label21.Size = new Size(177, 22);
            label21.TabIndex = 17;
            label21.Text = "Sodium";
            // 
            // label22
            // 
            label22.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label22.Location = new Point(197, 168);
            label22.Name = "label22";
            label22.Size = new Size(147, 22);
            label22.TabIndex = 16;
            label22.Text = "label22";
            label22.TextAlign = ContentAlignment.TopCenter;
            // 
            // label23
            // 
            label23.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label23.Location = new Point(3, 146);
            label23.Name = "label23";
            label23.Size = new Size(177, 22);
            label23.TabIndex = 15;
            label23.Text = "Protein";
            // 
            // label24
            // 
            label24.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label24.Location = new Point(197, 146);
            label24.Name = "label24";
            label24.Size = new Size(147, 22);
            label24.TabIndex = 14;
            label24.Text = "label24";
            label24.TextAlign = ContentAlignment.TopCenter;
            // 
            // label25
            // 
            label25.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label25.Location = new Point(3, 124);
            label25.Name = "label25";
            label25.Size = new Size(177, 22);
            label25.TabIndex = 13;
            label25.Text = "Fiber";
            // 
            // label26
            // 
            label26.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label26.Location = new Point(197, 124);
            label26.Name = "label26";
            label26.Size = new Size(147, 22);
            label26.TabIndex = 12;
            label26.Text = "label26";
            label26.TextAlign = ContentAlignment.TopCenter;
            // 
            // label27
            // 
            label27.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label27.Location = new Point(3, 102);
            label27.Name = "label27";
            label27.Size = new Size(177, 22);
            label27.TabIndex = 11;
            label27.Text = "Sugars";
            // 
            // label28
            // 
            label28.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label28.Location = new Point(197, 102);
            label28.Name = "label28";
            label28.Size = new Size(147, 22);
            label28.TabIndex = 10;
            label28.Text = "label28";
            label28.TextAlign = ContentAlignment.TopCenter;
            // 
            // label29
            // 
            label29.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label29.Location = new Point(3, 80);
            label29.Name = "label29";
            label29.Size = new Size(177, 22);
            label29.TabIndex = 9;
            label29.Text = "Carbohydrates";
            // 
            // label30
            // 
            label30.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label30.Location = new Point(197, 80);
            label30.Name = "label30";
            label30.Size = new Size(147, 22);
            label30.TabIndex = 8;
            label30.Text = "label30";
            label30.TextAlign = ContentAlignment.TopCenter;
            // 
            // panel8
            // 
            panel8.BackColor = Color.Black;
            panel8.BorderStyle = BorderStyle.FixedSingle;
            panel8.Location = new Point(185, 31);
            panel8.Name = "panel8";
            panel8.Size = new Size(1, 181);
            panel8.TabIndex = 6;
            // 
            // label31
            // 
            label31.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label31.Location = new Point(3, 58);
            label31.Name = "label31";
            label31.Size = new Size(177, 22);
            label31.TabIndex = 5;
            label31.Text = "Energy";
            // 
            // panel5
            // 
            panel5.BackColor = Color.Black;
            panel5.BorderStyle = BorderStyle.FixedSingle;
            panel5.Location = new Point(3, 52);
            panel5.Name = "panel5";
            panel5.Size = new Size(341, 3);
            panel5.TabIndex = 4;
            // 
            // label3
            // 
            label3.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label3.Location = new Point(197, 58);
            label3.Name = "label3";
            label3.Size = new Size(147, 22);
            label3.TabIndex = 3;
            label3.Text = "label3";
            label3.TextAlign = ContentAlignment.TopCenter;
            // 
            // label2_unit
            // 
            label2_unit.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2_unit.Location = new Point(197, 33);
            label2_unit.Name = "label2_unit";
            label2_unit.Size = new Size(147, 22);
            label2_unit.TabIndex = 2;
            label2_unit.Text = "Unit";
            label2_unit.TextAlign = ContentAlignment.TopCenter;
            // 
            // panel4
            // 
            panel4.BackColor = Color.Black;
            panel4.BorderStyle = BorderStyle.FixedSingle;
            panel4.Location = new Point(3, 29);
            panel4.Name = "panel4";
            panel4.Size = new Size(341, 3);
            panel4.TabIndex = 1;
            // 
            // label1_header
            // 
            label1_header.AutoSize = true;
            label1_header.Font = new Font("Arial", 16F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1_header.Location = new Point(3, 0);
            label1_header.Name = "label1_header";
            label1_header.Size = new Size(220, 26);
            label1_header.TabIndex = 0;
            label1_header.Text = "NUTRIENT VALUES";
            // 
            // tabPage_LableSettings
            // 
            tabPage_LableSettings.BackColor = Color.White;
            tabPage_LableSettings.Location = new Point(4, 23);
            tabPage_LableSettings.Name = "tabPage_LableSettings";
            tabPage_LableSettings.Padding = new Padding(3);
            tabPage_LableSettings.Size = new Size(363, 505);
            tabPage_LableSettings.TabIndex = 1;
            tabPage_LableSettings.Text = "Settings";
            // 
            // NutrientLabel
            // 
            AutoScaleDimensions = new SizeF(6F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(tabControl_LabelCreator);
            DoubleBuffered = true;
            Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "NutrientLabel";
            Size = new Size(371, 532);
            SizeChanged += Label_SizeChanged;
            Paint += Label_Paint;
            tabControl_LabelCreator.ResumeLayout(false);
            tabPage_LabelPreview.ResumeLayout(false);
            panel_label.ResumeLayout(false);
            panel_label.PerformLayout();
            ResumeLayout(false);
        }
    }
}

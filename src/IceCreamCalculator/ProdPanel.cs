/*
 * Draws a single Production as a small tile and keeps its tooltip current. Paint picks a
 * background from the production's day relative to today, or deferCol when there is no recipe, and
 * darkens it while the pointer is over the control. It then draws a produced/not-produced dot and
 * centered text. MouseEnter and MouseLeave toggle the shared mouseOver flag, set or clear the
 * tooltip and force an immediate repaint, so the hover shade follows the pointer.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public partial class ProdPanel : UserControl
    {
        private Boolean mouseOver = false;

        /// <summary>
        /// A control built with the parameterless constructor shows this empty Production, which
        /// has no recipe and so paints in deferCol.
        /// </summary>
        private Production prod = new Production();

        private Color normCol = Color.FromArgb(240, 240, 245); 
        private Color pastCol = Color.FromArgb(255, 220, 220);
        private Color actualCol = Color.FromArgb(220, 255, 220); 
        private Color futureCol = Color.FromArgb(220, 220, 255); 
        private Color deferCol = Color.FromArgb(255, 255, 200); 

        public ProdPanel()
        {
            InitializeComponent();
            // tätä ei voi laittaa designeriin:
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
        public Production Prod
        {
            get { return prod; }
            set { prod = value; }
        }
        Boolean compact = false;
        /// <summary>
        /// Only changes what Paint writes: when true, just the name and weight. The setter does not
        /// invalidate, so the new mode shows at the next repaint.
        /// </summary>
        public Boolean Compact
        {
            get { return compact; }
            set  {  compact = value; } 
        }
        public ProdPanel(Production prod)
        {
            InitializeComponent();
            // tätä ei voi laittaa designeriin:
            this.prod = prod;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Gives the tooltip an initial untranslated text; MouseEnter later replaces it with
            // the Translator version.
            toolTip1.SetToolTip(this, prod.Info(true)); 
        }
 
        private void ProdPanel_Paint(object sender, PaintEventArgs e)
        {
            // Both dates are cut to midnight, so the comparison goes by calendar day: a production
            // at 18:00 today still counts as today.
            DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            DateTime pD = new DateTime(Prod.date.Year, Prod.date.Month, Prod.date.Day);
            Color col;
            if (pD < today) 
                col = pastCol;
            else if (pD == today) 
                col = actualCol;
            else
                col = futureCol;

            // A production without a recipe takes deferCol whatever its date.
            if (prod.r == null)
                col = deferCol; 
                 
            // Subtracts 8 per channel for the hover shade, e.g. actualCol 220,255,220 becomes
            // 212,247,212.
            if (this.mouseOver)
                col = Color.FromArgb(col.R - 8, col.G - 8, col.B - 8);

            e.Graphics.FillRectangle(new SolidBrush(col), this.ClientRectangle);

            if (prod.r != null)
            {
                // Green when produced is positive, red for zero or less; the 12-pixel outline sits
                // inside the 13-pixel fill.
                if (prod.produced > 0) 
                    e.Graphics.FillEllipse(Brushes.Green, 2, 2, 13, 13);
                else
                    e.Graphics.FillEllipse(Brushes.Red, 2, 2, 13, 13);

                e.Graphics.DrawEllipse(Pens.Black, 2, 2, 12, 12);
            }
            
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            String weig = prod.weight.ToString("F3", System.Globalization.CultureInfo.InvariantCulture) + " g";
            // Qty is rounded to two places, e.g. 1500 g over a 500 g recipe gives x3 stk.
            String q = "x" + String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} stk.", Math.Round(prod.Qty, 2));
            if (prod.r == null)
            {
                e.Graphics.DrawString(prod.info, this.Font, Brushes.Black, this.ClientRectangle, format);
            }
            else
            {
                // Scales the recipe's mix volume by the factor (Value) of the unit selected
                // through ICCForm.VolumeIdx and appends that unit's label (Key).
                String mix = (prod.r.VolumeMix * (double)ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value).ToString("F3", System.Globalization.CultureInfo.InvariantCulture) + " " + ICCForm.VolumeUnits[ICCForm.VolumeIdx].Key;
                String inf = prod.r.IMix.FinalWeightStr + " @ " + mix;
                if (Compact)
                    e.Graphics.DrawString(prod.Name + " " + weig, this.Font, Brushes.Black, this.ClientRectangle, format);
                else
                    e.Graphics.DrawString(prod.Name + " " + weig + " " + q  + " " + inf, this.Font, Brushes.Black, this.ClientRectangle, format);
            }
            // Width and height minus one keep the right and bottom border lines inside the client
            // area.
            e.Graphics.DrawRectangle(Pens.LightGray, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }

        private void ProdPanel_Popup(object sender, PopupEventArgs e)
        {
            // The handler detaches itself around SetToolTip, so a Popup raised during the update
            // does not come back into this handler.
            toolTip1.Popup -= new PopupEventHandler(this.ProdPanel_Popup);
            toolTip1.SetToolTip(e.AssociatedControl, Translator.GetString(prod.Info(true)));
            toolTip1.Popup += new PopupEventHandler(this.ProdPanel_Popup);
        }

        private void ProdPanel_MouseEnter(object? sender, EventArgs? e)
        {
            mouseOver = true;
            toolTip1.SetToolTip(this, Translator.GetString(prod.Info(true)));
            Refresh();
        }

        private void ProdPanel_MouseLeave(object sender, EventArgs e)
        {
            mouseOver = false;
            toolTip1.RemoveAll();
            Refresh();
        }
    }
}

/*
 * Shows a modal dialog for rating a recipe on five scales (overall, texture, body, taste, color),
 * each drawn as a row of five star buttons. The constructor copies the recipe's ratings into
 * public fields. Each row's paint handler fills stars up to that field's value, and its mouse-down
 * handler sets the value and repaints the row. Apply copies the fields back into the recipe only
 * when the dialog closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;


namespace IceCreamCalculator
{
    public partial class RatingForm : Form
    {
        /// <summary>
        /// One brush is shared by every paint handler to fill the stars that count toward a rating.
        /// </summary>
        private SolidBrush yellow = new SolidBrush(Color.Gold);
        /// <summary>
        /// Apply reads these fields after the dialog closes. Clicks keep each one in 0 to 5, but
        /// values loaded from the recipe are used as they are.
        /// </summary>
        public int overall, texture, body, taste, color;
        public RatingForm(Recipe rec)
        {
            // The controls must exist before TranslateControl can walk them and replace their
            // text.
            InitializeComponent();
            Translator.TranslateControl(this);
            // Only these fields change while the dialog is open, so cancelling leaves the recipe
            // as it was.
            overall = rec.RateOverall;
            texture = rec.RateTexture;
            body = rec.RateBody;
            taste = rec.RateTaste;
            color = rec.RateColor;
        }

        [Obsolete]
        public static bool Apply(Recipe2 rec)
        {
            // This overload returns false without showing the dialog.
            return false;
        }

        public static bool Apply(Recipe rec)
        {
            // The using block disposes the form even when ShowDialog throws.
            using (RatingForm form = new RatingForm(rec))
            {
                // btnOK is both the AcceptButton and a DialogResult.OK button, so a click or Enter
                // takes this branch. Cancel, Esc or closing the window skips the copy-back.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    rec.RateOverall = form.overall;
                    rec.RateTexture = form.texture;
                    rec.RateBody = form.body;
                    rec.RateTaste = form.taste;
                    rec.RateColor = form.color;
                    // Marks the recipe so its changed ratings get saved.
                    rec.NeedSave = true;
                    return true;
                }
            }
            return false;
        }

        private void OAllStarPaint(object sender, PaintEventArgs e)
        {
            // Tag holds the star's 0-based position in its row as a string, set in the designer.
            int index = int.Parse((sender as Button).Tag as string);
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            PointF[] rs = ICCForm.Calculate5StarPoints(new PointF(11.5f, 11.5f), 9.0f, 4.0f);
            // A star is filled when its position is below the rating. With overall = 3, tags 0, 1
            // and 2 are filled and 3 and 4 are outlined. A rating of 0 fills none. The outline is
            // drawn after the fill, so it stays visible on filled stars.
            if (index < overall) g.FillPolygon(yellow, rs);
            g.DrawPolygon(new Pen(Color.Black, 1), rs);
        }
        private void OAllStarMouseDown(object sender, MouseEventArgs e)
        {
            int index = int.Parse((sender as Button).Tag as string);
            // Adding 1 turns the clicked position into a count: the star tagged "0" gives 1, the
            // star tagged "4" gives 5.
            overall = index + 1;
            // Every star in the row depends on the new value, so all five are repainted at once,
            // not just the one clicked.
            oallStar1.Refresh();
            oallStar2.Refresh();
            oallStar3.Refresh();
            oallStar4.Refresh();
            oallStar5.Refresh();
        }
        private void TAllStarPaint(object sender, PaintEventArgs e)
        {
            // Same scheme as the overall row, driven by texture. The texture stars are tagged 0 to
            // 4 in the designer, in a different order from their field names.
            int index = int.Parse((sender as Button).Tag as string);
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            PointF[] rs = ICCForm.Calculate5StarPoints(new PointF(11.5f, 11.5f), 9.0f, 4.0f);
            if (index < texture) g.FillPolygon(yellow, rs);
            g.DrawPolygon(new Pen(Color.Black, 1), rs);
        }
        private void TAllStarMouseDown(object sender, MouseEventArgs e)
        {
            int index = int.Parse((sender as Button).Tag as string);
            // Refresh order does not matter; all five texture stars are repainted.
            texture = index + 1;
            tallStar3.Refresh();
            tallStar4.Refresh();
            tallStar2.Refresh();
            tallStar5.Refresh();
            textTheme.Refresh();
        }
        private void BAllStarPaint(object sender, PaintEventArgs e)
        {
            int index = int.Parse((sender as Button).Tag as string);
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            PointF[] rs = ICCForm.Calculate5StarPoints(new PointF(11.5f, 11.5f), 9.0f, 4.0f);
            // Same fill rule, applied to body.
            if (index < body) g.FillPolygon(yellow, rs);
            g.DrawPolygon(new Pen(Color.Black, 1), rs);
        }
        private void BAllStarMouseDown(object sender, MouseEventArgs e)
        {
            int index = int.Parse((sender as Button).Tag as string);
            body = index + 1;
            ballStar5.Refresh();
            ballStar3.Refresh();
            ballStar4.Refresh();
            ballStar2.Refresh();
            ballStar1.Refresh();
        }
        private void BtAllStarPaint(object sender, PaintEventArgs e)
        {
            int index = int.Parse((sender as Button).Tag as string);
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            PointF[] rs = ICCForm.Calculate5StarPoints(new PointF(11.5f, 11.5f), 9.0f, 4.0f);
            // Same fill rule, applied to taste.
            if (index < taste) g.FillPolygon(yellow, rs);
            g.DrawPolygon(new Pen(Color.Black, 1), rs);
        }
        private void BtAllStarMouseDown(object sender, MouseEventArgs e)
        {
            int index = int.Parse((sender as Button).Tag as string);
            taste = index + 1;
            btallStar5.Refresh();
            btallStar3.Refresh();
            btallStar4.Refresh();
            btallStar2.Refresh();
            btallStar1.Refresh();
        }
        private void VAllStarPaint(object sender, PaintEventArgs e)
        {
            int index = int.Parse((sender as Button).Tag as string);
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            PointF[] rs = ICCForm.Calculate5StarPoints(new PointF(11.5f, 11.5f), 9.0f, 4.0f);
            // Same fill rule, applied to color.
            if (index < color) g.FillPolygon(yellow, rs);
            g.DrawPolygon(new Pen(Color.Black, 1), rs);
        }
        private void VAllStarMouseDown(object sender, MouseEventArgs e)
        {
            int index = int.Parse((sender as Button).Tag as string);
            color = index + 1;
            vallStar5.Refresh();
            vallStar3.Refresh();
            vallStar4.Refresh();
            vallStar2.Refresh();
            vallStar1.Refresh();
        }

        private void RatingForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Setting Cancel stops the form from entering its built-in help mode, so only the help
            // page opens.
            e.Cancel = true;
            ICEAPI.ProcessStart(Strings.AboutMenu_Rating2, Strings.Help);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Clicks never set a rating to 0; only this reset does. The recipe changes only if the
            // dialog is then closed with OK.
            overall = 0;
            texture = 0;
            body = 0;
            taste = 0;
            color = 0;
            // Refreshing the form repaints its child controls, so all 25 stars redraw unfilled.
            Refresh();
        }
    }
}

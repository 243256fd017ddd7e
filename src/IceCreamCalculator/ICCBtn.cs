/*
 * A button control that paints its own image, caption and hover highlight. Setting Image or Text
 * invalidates the control. Mouse enter and leave flip the over flag and repaint. btn_Paint draws
 * the background, the image, a caption band along the bottom and, when enabled and hovered, a
 * translucent overlay with a border. ReSize fits the width to the caption or image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    [DefaultEvent("Click")]
    public class ICCBtn : UserControl
    {
        private Image image;
        private bool over;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Starts empty, so DrawImage centres the image vertically until a caption is set.
        /// </summary>
        private string text = string.Empty;

        public ICCBtn()
        {
            InitializeComponent();
        }

        [Description("Image")]
        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                this.Invalidate();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text
        {
            get { return text; }
            set
            {
                text = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Sets the width to the widest of the space-padded caption, the image and min, rounded up,
        /// and keeps the height. Example: caption 73.2 px, image 64 and min 50 give a width of 74.
        /// </summary>
        public void ReSize(int min)
        {
            // Calculate max width
            float w = this.CreateGraphics().MeasureString(" " + this.Text + " ", this.Font).Width;

            // max with image, if any
            if (this.Image != null)
            {
                w = Math.Max(w, this.Image.Width);
            }

            w = Math.Max(w, min);

            w = (float)Math.Ceiling(w);
            this.Size = new Size((int)w, this.Height);
        }

        private void btn_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // The caption band is one and a half times a line of the font, measured with ascender
            // and descender glyphs. A 16 px line gives a 24 px band along the bottom edge.
            var h = e.Graphics.MeasureString("Yy", this.Font).Height * 1.5f;
            StringFormat sf = new StringFormat();

            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            e.Graphics.FillRectangle(new SolidBrush(this.BackColor), this.ClientRectangle);
            RectangleF rectangleF =
                new RectangleF(0, this.Height - h, this.Width, h);

            if (this.Image != null)
            {
                this.DrawImage(e.Graphics);
            }

            e.Graphics.DrawString(
                this.Text,
                this.Font,
                new SolidBrush(this.ForeColor),
                rectangleF,
                sf);

            if (this.Enabled && over)
            {
                e.Graphics.FillRectangle(
                    new SolidBrush(Color.FromArgb(20, SystemColors.Highlight)), this.ClientRectangle);
                // Subtracting one from the width and height keeps the right and bottom border
                // lines inside the client area.
                e.Graphics.DrawRectangle(Pens.Blue, 0, 0, this.Width - 1, this.Height - 1);
            }
        }

        private void DrawImage(Graphics graphics)
        {
            int w = Image.Width;
            int h = Image.Height;
            // Integer division happens before the float conversion: Width 95 and an image width of
            // 32 give 47 - 16 = 31.
            float x = this.Width / 2 - w / 2;
            float y;

            // With a caption, the image sits 5 px from the top, above the bottom text band.
            // Without one, it is centred vertically.
            if (this.Text != string.Empty)
            {
                y = 5;
            }
            else
            {
                y = this.Height / 2 - h / 2;
            }

            if (this.Enabled)
            {
                graphics.DrawImage(Image, x, y, w, h);
            }
            else
            {
                ControlPaint.DrawImageDisabled(graphics, Image, (int)x, (int)y, Color.Transparent);
            }
        }

        private void btn_MouseEnter(object sender, EventArgs e)
        {
            over = true;
            // Refresh repaints at once, so the hover overlay shows without waiting for a later
            // paint.
            this.Refresh();
        }

        private void btn_MouseLeave(object sender, EventArgs e)
        {
            over = false;
            this.Refresh();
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
            this.SuspendLayout();

            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.DoubleBuffered = true;
            this.Name = "ICCBtn";
            this.Size = new Size(95, 79);
            this.Paint += new PaintEventHandler(this.btn_Paint);
            this.MouseEnter += new EventHandler(this.btn_MouseEnter);
            this.MouseLeave += new EventHandler(this.btn_MouseLeave);

            this.ResumeLayout(false);
        }
    }
}

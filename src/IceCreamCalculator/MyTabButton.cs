/*
 * Draws a custom horizontal tab strip of MyTabButton objects with a trailing new-tab button, two
 * scroll buttons and drag-to-reorder, and reports selection changes, right-clicks, double-clicks
 * and new-tab clicks through events. Every paint lays out the tabs again, and each
 * MyTabButton.Paint stores the rectangle it drew into, which PosToIndex and the mouse handlers
 * then use for hit-testing, so clicks are matched against the most recent paint. A left mouse down
 * on a tab selects it and starts a drag; each mouse move repaints, and the paint reorders
 * TabButtons by sorting on MidPos; mouse up selects the dragged button at its new index. The
 * scroll buttons move firstTabIndex, and the paint briefly removes the tabs before that index so
 * that layout and sorting only see the visible ones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class MyTabControl : UserControl
    {
        /// <summary>
        /// Ordered tab list; the list index is the tab index used by SelectedIndex,
        /// RightClickIndex, DoubleClickIndex and PosToIndex, and a drag re-sorts it in place.
        /// </summary>
        public List<MyTabButton> TabButtons = new List<MyTabButton>();
        /// <summary>
        /// Last mouse location, used by Paint for hover highlighting and for the drag offset.
        /// </summary>
        public Point mousepos = new Point(0, 0);

        /// <summary>
        /// Backing fields for SelectedIndex, RightClickIndex and DoubleClickIndex.
        /// </summary>
        int idx = 0;
        int ridx = 0;
        int didx = 0;
        MyTabButton newbutton = null;
        ToolTip toolTip1;
        System.Windows.Forms.Button btn_ContRight;
        System.Windows.Forms.Button btn_ContLeft;
        /// <summary>
        /// Drag state: oldx is the dragged tab's left edge and oldmove the mouse X when the drag
        /// began, so the tab's current left edge is oldx plus the mouse travel since then.
        /// </summary>
        bool movingtab = false;
        int oldmove = 0;
        int oldx = 0;
        MyTabButton movingbutton = null;
        System.ComponentModel.IContainer components;
        EventHandler selIndexChanged;
        EventHandler buttonClicked;
        EventHandler buttonDoubleClicked;
        EventHandler newTabClicked;


        public MyTabControl()
        {

            this.InitializeComponent();

            // The new-tab button is kept out of TabButtons, so it is never selected, dragged or
            // returned by PosToIndex.
            this.newbutton = new MyTabButton(Res.Str("New"));
            this.newbutton.Font = this.Font;
            this.TabButtons.Add(new MyTabButton("Table"));
            // idx already starts at 0, so this assignment raises no SelectedIndexChanged.
            this.SelectedIndex = 0;
        }

        /// <summary>
        /// Index of the first tab that is shown; tabs before it are scrolled out of view and are
        /// skipped by PosToIndex.
        /// </summary>
        int firstTabIndex = 0;
        [System.ComponentModel.Category("MyTabControl")]
        public int SelectedIndex
        {
            get { return this.idx; }
            set
            {
                // The event fires only when the value actually changes.
                if (this.idx != value)
                {
                    this.idx = value;
                    if (this.selIndexChanged != null)
                        this.selIndexChanged(this, EventArgs.Empty);
                }
            }
        }

        [System.ComponentModel.Category("MyTabControl")]
        public int RightClickIndex
        {
            get { return this.ridx; }
            set { this.ridx = value; }
        }

        [System.ComponentModel.Category("MyTabControl")]
        public int DoubleClickIndex
        {
            get { return this.didx; }
            set { this.didx = value; }
        }

        [System.ComponentModel.Category("MyTabControl")]
        public event EventHandler SelectedIndexChanged
        {
            add { this.selIndexChanged += value; }
            remove { this.selIndexChanged -= value; }
        }

        [System.ComponentModel.Category("MyTabControl")]
        public event EventHandler ButtonRightClicked
        {
            add { this.buttonClicked += value; }
            remove { this.buttonClicked -= value; }
        }

        [System.ComponentModel.Category("MyTabControl")]
        public event EventHandler ButtonDoubleClicked
        {
            add { this.buttonDoubleClicked += value; }
            remove { this.buttonDoubleClicked -= value; }
        }

        [System.ComponentModel.Category("MyTabControl")]
        public event EventHandler NewTabClicked
        {
            add { this.newTabClicked += value; }
            remove { this.newTabClicked -= value; }
        }

        [System.ComponentModel.Category("MyTabControl")]
        public MyTabButton SelectedButton
        {
            get
            {
                // Only negative indexes give null; RemoveButtonAt can leave -1 when the selected
                // tab 0 is removed.
                if (this.SelectedIndex >= 0)
                    return this.TabButtons[this.SelectedIndex];
                else
                    return null;
            }
            set
            {
                // A button not in the list is ignored, and the selection stays as it was.
                if (this.TabButtons.Contains(value))
                    this.SelectedIndex = this.TabButtons.IndexOf(value);
            }
        }


        public void SetNewTabImage(System.Drawing.Image img)
        {
            this.newbutton.Image = img;
            // Paint draws the name only when it differs from Res.Str(""), so giving the button
            // this name leaves only the image showing.
            this.newbutton.Name = Res.Str("");
            this.Refresh();
        }

        public void SetNewTabTooltip(string text)
        {
            this.newbutton.ToolTipText = text;
        }

        public MyTabButton GetButton(int idx)
        {
            return this.TabButtons[idx];
        }

        public int AddButton(MyTabButton button)
        {
            this.TabButtons.Add(button);
            return this.TabButtons.Count - 1;
        }

        public void InsertButton(int idx, MyTabButton button)
        {
            this.TabButtons.Insert(idx, button);
        }

        public int IndexOf(MyTabButton button)
        {
            return this.TabButtons.IndexOf(button);
        }

        public void RemoveButtonAt(int idx)
        {
            this.TabButtons.RemoveAt(idx);
            // Shifts the selection down when the removed tab is at or before it, so the same tab
            // stays selected where possible; the field is set directly, so no SelectedIndexChanged
            // is raised.
            if (idx <= this.idx)
                this.idx--;
        }

        public int Count
        {
            get { return this.TabButtons.Count; }
        }



        //-------- private Methods

        private int OptimizeButtonSizes()
        {
            // Gives each tab its optimal width and the X of its centre (MidPos), placed side by
            // side from 0, and returns their total width plus the new-tab button's Width field.
            // Example: widths 40 and 60 give MidPos 20 and 70 and a running total of 100.
            int r = 0;

            foreach (MyTabButton tb in this.TabButtons)
            {
                tb.Font = this.Font;
                tb.Width = tb.OptimalSize();
                tb.MidPos = r + tb.Width / 2;
                r += tb.Width;
            }
            r += this.newbutton.Width;
            return r;
        }

        private void MyTabControl_Paint(object? sender, PaintEventArgs e)
        {

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            e.Graphics.Clear(this.BackColor);

            int neededwidth = this.OptimizeButtonSizes();

            // The scroll buttons appear only when the tabs need more than the control width minus
            // 20 pixels; once they are hidden, scrolling is reset to the start.
            this.btn_ContLeft.Visible = (neededwidth > (this.Width - 20));
            this.btn_ContRight.Visible = (neededwidth > (this.Width - 20));
            if (!this.btn_ContRight.Visible)
                this.firstTabIndex = 0;

            // Keeps firstTabIndex inside the list after tabs have been removed.
            if (this.firstTabIndex >= this.TabButtons.Count)
                this.firstTabIndex = Math.Max(0, this.TabButtons.Count - 1);

            // The tabs before firstTabIndex are taken out so that layout, MidPos and the drag sort
            // cover only the visible tabs; they are put back at the front at the end of the paint.
            List<MyTabButton> tempPrevButtons = new List<MyTabButton>();

            for (int i = 0; i < this.firstTabIndex; i++)
                tempPrevButtons.Add(this.TabButtons[i]);

            this.TabButtons.RemoveRange(0, this.firstTabIndex);

            // Layout is computed again for the visible tabs only, so that MidPos starts at 0 with
            // the first shown tab.
            neededwidth = this.OptimizeButtonSizes();

            // The dragged tab's MidPos is moved to its leading edge (the right edge when moving
            // right, the left edge when moving left), so the sort swaps it past a neighbour once
            // that edge crosses the neighbour's centre. Example with two 50-pixel tabs A (MidPos
            // 25) and B (MidPos 75): oldx 0, oldmove 10 and the mouse at 40 give X 30, MidPos 80 >
            // 75, and A sorts after B.
            if (this.movingtab == true)
            {
                int CurrentxPos = this.oldx + (this.mousepos.X - this.oldmove);
                if (CurrentxPos < 0)
                    CurrentxPos = 0;
                if (CurrentxPos + this.movingbutton.Width > neededwidth)
                    CurrentxPos = neededwidth - this.movingbutton.Width;
                int oldmidpos = this.movingbutton.MidPos;
                this.movingbutton.MidPos = CurrentxPos + this.movingbutton.Width / 2;
                if (this.movingbutton.MidPos > oldmidpos)
                    this.movingbutton.MidPos = CurrentxPos + this.movingbutton.Width;
                else
                    this.movingbutton.MidPos = CurrentxPos;
                this.TabButtons.Sort((MyTabButton mtb1, MyTabButton mtb2) => mtb1.MidPos.CompareTo(mtb2.MidPos));
                // MidPos goes back to the centre once the sort is done, so the next drag step
                // compares from the centre again.
                this.movingbutton.MidPos = CurrentxPos + this.movingbutton.Width / 2;
            }



            int curx = 0;
            for (int i = 0; i < this.TabButtons.Count; i++)
            {
                MyTabButton but = this.TabButtons[i];
                // Adds back the hidden tabs so that the loop position can be compared with
                // SelectedIndex, which counts over the full list.
                var truecursel = this.firstTabIndex + i;
                // The dragged tab is skipped here and drawn last, on top of the others, and while
                // dragging no tab in this loop is drawn as selected.
                if (!this.movingtab || but != this.movingbutton)
                    but.Paint(e.Graphics, curx, 2, but.Width, this.Height - 1 - 2, !this.movingtab && truecursel == this.SelectedIndex, this.mousepos, this.movingtab);
                curx += but.Width + 1;
            }
            this.newbutton.Paint(e.Graphics, curx, 2, this.newbutton.OptimalSize(), this.Height - 1 - 2, false, this.mousepos, this.movingtab);
            e.Graphics.DrawLine(System.Drawing.Pens.Gray, curx, this.Height - 1, this.Width, this.Height - 1);
            e.Graphics.DrawLine(System.Drawing.Pens.Gray, 0, this.Height - 1, this.Padding.Left, this.Height - 1);

            // The dragged tab follows the mouse, held between 0 and the left edge of the new-tab
            // button.
            if (this.movingtab)
            {
                int CurrentxPos = this.oldx + (this.mousepos.X - this.oldmove);
                if (CurrentxPos < 0)
                    CurrentxPos = 0;
                if (CurrentxPos + this.movingbutton.Width > curx)
                    CurrentxPos = curx - this.movingbutton.Width;
                this.movingbutton.Paint(e.Graphics, CurrentxPos, 2, this.movingbutton.Width, this.Height - 1 - 2, true, this.mousepos, this.movingtab);
            }

            // Puts the scrolled-out tabs back in front, so the list is whole again outside of
            // painting.
            this.TabButtons.InsertRange(0, tempPrevButtons);
        }

        private void MyTabControl_MouseDown(object? sender, MouseEventArgs e)
        {
            this.mousepos = e.Location;
            if (e.Button == MouseButtons.Left)
            {
                // The new-tab button is hit-tested first, so a click on it never starts a drag.
                if (this.newbutton.Rectangle.Contains(this.mousepos))
                {
                    if (this.newTabClicked != null)
                        this.newTabClicked(sender, EventArgs.Empty);
                }
                else
                {
                    int clickeidx = this.PosToIndex(this.mousepos);
                    // A drag starts only when there are at least two tabs, because a single tab
                    // has nothing to swap with.
                    if (clickeidx >= 0 && this.Count > 1)
                    {
                        this.movingtab = true;
                        this.movingbutton = this.TabButtons[clickeidx];
                        this.oldx = this.movingbutton.Rectangle.Left;
                        this.oldmove = this.mousepos.X;
                    }
                    if (clickeidx >= 0 && clickeidx != this.SelectedIndex)
                        this.SelectedIndex = clickeidx;
                }
            }

        }

        private void MyTabControl_MouseMove(object? sender, MouseEventArgs e)
        {
            this.mousepos = e.Location;
            if (this.movingtab)
                this.Refresh();
            else
            {
                this.ShowTooltip();
                this.Refresh();
            }
        }

        private void MyTabControl_MouseUp(object? sender, MouseEventArgs e)
        {
            if (this.movingtab)
            {
                // The paint may have re-sorted the list during the drag, so the dragged button's
                // current index becomes the selection.
                var newsel = this.IndexOf(this.movingbutton);
                if (newsel >= 0 && newsel != this.SelectedIndex)
                {
                    this.SelectedIndex = newsel;
                }

            }
            this.movingtab = false;
        }

        private void ShowTooltip()
        {
            // The tooltip is set only when the tab under the mouse changes, not on every mouse
            // move.
            string oldtooltip = this.toolTip1.GetToolTip(this);
            int idx = PosToIndex(this.mousepos);
            string newtooltip = Res.Str("");
            if (idx >= 0)
                newtooltip = this.TabButtons[idx].ToolTipText;
            else if (this.newbutton.Rectangle.Contains(this.mousepos))
                newtooltip = this.newbutton.ToolTipText;
            if (newtooltip != oldtooltip)
                this.toolTip1.SetToolTip(this, newtooltip);
        }

        /// <summary>
        /// Scans from firstTabIndex because tabs scrolled out of view keep the rectangles of their
        /// last paint; returns -1 when no visible tab holds the point.
        /// </summary>
        private int PosToIndex(Point pos)
        {
            for (int i = this.firstTabIndex; i < this.TabButtons.Count; i++)
                if (this.TabButtons[i].Rectangle.Contains(pos))
                    return i;
            return -1;
        }


        private void MyTabControl_MouseLeave(object? sender, EventArgs e)
        {
            this.movingtab = false;
            // Moving the stored point to X = -1 puts it outside every tab rectangle, since they
            // all start at X 0 or later, so the next repaint shows no hover.
            this.mousepos = new Point(-1, 0);
            this.Refresh();
        }


        private void MyTabControl_MouseClick(object sender, MouseEventArgs e)
        {
            // RightClickIndex is updated only when a handler is subscribed; it is -1 when the
            // click is not on a tab.
            if (e.Button == MouseButtons.Right && this.buttonClicked != null)
            {
                this.RightClickIndex = PosToIndex(e.Location);
                this.buttonClicked(this, e);
            }
        }

        /// <summary>
        /// Moves the first shown tab one step later in the list, no further than the last tab.
        /// </summary>
        private void btn_ContLeft_Click(object sender, EventArgs e)
        {
            this.firstTabIndex++;
            if (this.firstTabIndex >= this.TabButtons.Count)
                this.firstTabIndex = this.TabButtons.Count - 1;
            this.Refresh();
        }


        /// <summary>
        /// Moves the first shown tab one step earlier, no lower than 0.
        /// </summary>
        private void btn_ContRight_Click(object sender, EventArgs e)
        {
            this.firstTabIndex--;
            if (this.firstTabIndex < 0)
                this.firstTabIndex = 0;
            this.Refresh();
        }


        private void MyTabControl_MouseDoubleClick(object? sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && this.buttonDoubleClicked != null)
            {
                this.DoubleClickIndex = this.PosToIndex(e.Location);
                this.buttonDoubleClicked(this, e);
                // Ends the drag that the MouseDown of this double click started.
                this.movingtab = false;
            }
        }


        //--- Autogenerated code -----------

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the tooltip and the two 16-pixel scroll buttons docked at the right, and
        /// attaches the paint and mouse handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyTabControl));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btn_ContRight = new System.Windows.Forms.Button();
            this.btn_ContLeft = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 300;
            // 
            // btn_ContRight
            // 
            this.btn_ContRight.BackColor = System.Drawing.Color.Gainsboro;
            this.btn_ContRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_ContRight.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btn_ContRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_ContRight.Image = ((System.Drawing.Image)(resources.GetObject("btn_ContRight.Image")));
            this.btn_ContRight.Location = new System.Drawing.Point(906, 0);
            this.btn_ContRight.Margin = new System.Windows.Forms.Padding(0);
            this.btn_ContRight.Name = "btn_ContRight";
            this.btn_ContRight.Size = new System.Drawing.Size(16, 40);
            this.btn_ContRight.TabIndex = 0;
            this.btn_ContRight.UseVisualStyleBackColor = false;
            this.btn_ContRight.Click += new System.EventHandler(this.btn_ContRight_Click);
            // 
            // btn_ContLeft
            // 
            this.btn_ContLeft.BackColor = System.Drawing.Color.Gainsboro;
            this.btn_ContLeft.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_ContLeft.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btn_ContLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_ContLeft.Image = ((System.Drawing.Image)(resources.GetObject("btn_ContLeft.Image")));
            this.btn_ContLeft.Location = new System.Drawing.Point(890, 0);
            this.btn_ContLeft.Margin = new System.Windows.Forms.Padding(0);
            this.btn_ContLeft.Name = "btn_ContLeft";
            this.btn_ContLeft.Size = new System.Drawing.Size(16, 40);
            this.btn_ContLeft.TabIndex = 1;
            this.btn_ContLeft.UseVisualStyleBackColor = false;
            this.btn_ContLeft.Click += new System.EventHandler(this.btn_ContLeft_Click);
            // 
            // MyTabControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_ContLeft);
            this.Controls.Add(this.btn_ContRight);
            this.DoubleBuffered = true;
            this.Name = "MyTabControl";
            this.Size = new System.Drawing.Size(922, 40);
            this.toolTip1.SetToolTip(this, "MyTabControl");
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MyTabControl_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MyTabControl_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MyTabControl_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MyTabControl_MouseDown);
            this.MouseLeave += new System.EventHandler(this.MyTabControl_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MyTabControl_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MyTabControl_MouseUp);
            this.ResumeLayout(false);

        }
    }
    /// <summary>
    /// One tab's data and drawing: the owning control sets Font, Width and MidPos during layout,
    /// and Paint records the rectangle it was drawn into.
    /// </summary>
    public class MyTabButton
    {
        public string Name { get; set; }
        public object Tag { get; set; }
        public Rectangle Rectangle { get; set; }
        private string tooltipText = Res.Str("");

        public string ToolTipText
        {
            get { return this.tooltipText; }
            set { this.tooltipText = value; }
        }

        public Font Font;
        public Image Image { get; set; }
        public int MidPos;
        public int Width;

        public MyTabButton(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Builds a closed path clockwise from the top-left, top-right, bottom-right and
        /// bottom-left corners. Each corner is a 90-degree arc inside a square with sides twice the
        /// radius, placed in that corner of bounds; a radius of 0 adds a zero-length line at the
        /// corner point, which leaves a sharp corner.
        /// </summary>
        private GraphicsPath RoundedRect(Rectangle bounds, int topLeftRadius, int topRightRadius, int bottomRightRadius, int bottomLeftRadius)
        {
            int diameterTopLeft
                            = topLeftRadius * 2;
            int diameterTopRight = topRightRadius * 2;
            int diameterBottomRight = bottomRightRadius * 2;
            int diameterBottomLeft = bottomLeftRadius * 2;
            Rectangle arcTopLeft = new Rectangle(bounds.Location, new Size(diameterTopLeft, diameterTopLeft));
            Rectangle arcTopRight = new Rectangle(bounds.Location, new Size(diameterTopRight, diameterTopRight));
            Rectangle arcBottomRight = new Rectangle(bounds.Location, new Size(diameterBottomRight, diameterBottomRight));
            Rectangle arcBottomLeft = new Rectangle(bounds.Location, new Size(diameterBottomLeft, diameterBottomLeft));

            GraphicsPath path = new GraphicsPath();

            if (topLeftRadius == 0)
                path.AddLine(arcTopLeft.Location, arcTopLeft.Location);
            else
                path.AddArc(arcTopLeft, 180, 90);

            arcTopRight.X = bounds.Right - diameterTopRight;
            if (topRightRadius == 0)
                path.AddLine(arcTopRight.Location, arcTopRight.Location);
            else
                path.AddArc(arcTopRight, 270, 90);

            arcBottomRight.X = bounds.Right - diameterBottomRight;
            arcBottomRight.Y = bounds.Bottom - diameterBottomRight;
            if (bottomRightRadius == 0)
                path.AddLine(arcBottomRight.Location, arcBottomRight.Location);
            else
                path.AddArc(arcBottomRight, 0, 90);

            arcBottomLeft.X = bounds.Right - diameterBottomLeft;
            arcBottomLeft.Y = bounds.Bottom - diameterBottomLeft;
            arcBottomLeft.X = bounds.Left;
            if (bottomLeftRadius == 0)
                path.AddLine(arcBottomLeft.Location, arcBottomLeft.Location);
            else
                path.AddArc(arcBottomLeft, 90, 90);

            path.CloseFigure();

            return path;
        }


        internal int OptimalSize()
        {
            // Uses the width of the name plus one space, at least 30; when there is an image, its
            // width (at least 30) is used instead of the text.
            int neededwidth = Math.Max(TextRenderer.MeasureText(this.Name + " ", this.Font).Width, 30);
            if (this.Image != null)
                neededwidth = Math.Max(this.Image.Width, 30);
            return neededwidth;
        }

        internal void Paint(Graphics gr, int x, int y, int w, int h, bool isSelected, Point mouse, bool moving)
        {
            Rectangle rect = new Rectangle(x, y, w, h + 1);
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            // Stored for hit-testing by the owning control until the next paint.
            this.Rectangle = rect;

            // Unselected tabs are drawn 3 pixels lower with smaller corners, so the selected tab
            // looks raised and joined to the baseline.
            Rectangle textRectangle = new Rectangle(x, y + 3, w, h - 3);
            if (isSelected)
            {
                GraphicsPath p = RoundedRect(rect, 4, 4, 0, 0);
                // The hover colour applies only when not dragging.
                if (!moving && rect.Contains(mouse))
                {
                    using (LinearGradientBrush lgb = new LinearGradientBrush(rect,
                                   Color.FromArgb(200, 200, 255), Color.FromArgb(255, 255, 255), 90.0f))
                        gr.FillPath(lgb, p);
                }
                else
                {
                    using (LinearGradientBrush lgb = new LinearGradientBrush(rect,
                                   Color.FromArgb(240, 240, 240), Color.FromArgb(255, 255, 255), 90.0f))
                        gr.FillPath(lgb, p);
                }
                gr.DrawPath(Pens.Gray, p);
            }
            else
            {
                GraphicsPath p = RoundedRect(textRectangle, 3, 3, 0, 0);
                using (LinearGradientBrush lgb = new LinearGradientBrush(textRectangle,
                               Color.FromArgb(220, 220, 220), Color.FromArgb(245, 245, 245), 90.0f))
                    gr.FillPath(lgb, p);
                if (!moving && rect.Contains(mouse))
                    gr.FillPath(new SolidBrush(Color.FromArgb(30, Color.Blue)), p);
                gr.DrawPath(Pens.Gray, p);
            }
            // The name is drawn in red when Tag is a Recipe whose RCPX is true or which has
            // sub-recipes.
            if (this.Name != Res.Str(""))
            {
                var recipe = Tag as Recipe;
                var brush = Brushes.Black;
                if (recipe != null)
                {
                    if ((recipe.RCPX == true) || recipe.HasSubRecipes())
                    {
                        brush = Brushes.Red;
                    }
                }
                gr.DrawString(this.Name, this.Font, brush, rect, format);
            }

            // The image is stretched to the whole tab rectangle and drawn over any text.
            if (this.Image != null)
                gr.DrawImage(this.Image, rect);
        }

    }
}

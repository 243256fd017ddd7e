/*
 * Provides a modal diagram editor for a Recipe: boxes (GContainer) sit on panel1 and are joined by
 * arrows (GConnector), and template boxes are offered as buttons in the panel2 side bar. Mouse
 * events on panel1 form a small state machine. MouseDown picks one mode from the hit box and its
 * handle index: resize (0–3), connect (4–7), move, or connector selection. MouseMove updates that
 * mode and MouseUp commits it, all sharing elementNr, dragStart and the flags. Every Paint
 * recomputes each connector's route through AStar and stores it on the connector for later hit
 * tests. Templates come from GraphDefaults, which reads its XML file on first use and rewrites it
 * when the form closes.
 */
using System.ComponentModel;

namespace IceCreamCalculator
{
    public class GraphForm : Form
    {
        /// <summary>
        /// Source of the ingredient and add-in lists that an input box's context menu offers.
        /// </summary>
        private Recipe recipe;
        /// <summary>
        /// Shared by several modes: the left-press point, the start handle of a connection arrow,
        /// the right-click point where menus open and new boxes are centred, and the latest cursor
        /// position while moving or resizing.
        /// </summary>
        private Point dragStart;
        /// <summary>
        /// Point of the last left press (panel coordinates); MouseUp compares the release point
        /// with it to tell a plain click from a drag.
        /// </summary>
        private Point clickPoint;
        /// <summary>
        /// Offset from the grab point to the box's Location (move) or to the grabbed handle
        /// (resize), so the box does not jump to the cursor.
        /// </summary>
        private Point connectStart;
        /// <summary>
        /// MouseDown sets at most one of these three modes; MouseMove and MouseUp test them in the
        /// order move, resize, connect, then rubber band.
        /// </summary>
        private bool isDraggingElement;
        private bool isDraggingConnector;
        private bool isDragging;
        /// <summary>
        /// When set, Paint draws a translucent rectangle between dragStart and clickPoint and
        /// MouseUp marks the boxes inside it.
        /// </summary>
        private bool multiSelecting;
        /// <summary>
        /// The resize handle being dragged, snapped to a 10 px grid; it is passed with connectorP1
        /// to ResizeRect.
        /// </summary>
        private Point connectorP;
        /// <summary>
        /// The handle opposite the dragged one, index (i + 2) % 4, which stays fixed during a
        /// resize.
        /// </summary>
        private Point connectorP1;
        /// <summary>
        /// Cursor end of the red arrow drawn while a connection is being dragged.
        /// </summary>
        private Point dragEnd;
        /// <summary>
        /// Connector drawn red and thicker; the Delete key or its context menu removes it.
        /// </summary>
        private GConnector? selectedConnector;
        private IContainer? components = null;
        private Panel panel2;
        private Panel panel1;
        private List<GContainer> containers = new List<GContainer>();
        private List<GConnector> connectors = new List<GConnector>();
        /// <summary>
        /// Handle index (4–7) on the source box where the current connection drag began; MouseMove
        /// keeps that handle highlighted.
        /// </summary>
        private int conIdx = -1;
        /// <summary>
        /// Index into containers of the box last hit, or -1. MouseDown checks this box's handles
        /// before looking for a new box. Any removal shifts later indices, which is why
        /// Deletecontainer resets it.
        /// </summary>
        private int elementNr = -1;
        // an ingredient line of an input: its weight, then its name (LTF.Weight is the column caption)
        private const string WeightFormat = "{0:0.##} g";

        public GraphForm(Recipe r)
        {
            InitializeComponent();
            recipe = r;
            // Sets the non-public property named by LTF.DoubleBuffered on panel1 to true via
            // reflection, because Panel does not expose it publicly; panel1 repaints on nearly
            // every mouse move.
            typeof(Panel).InvokeMember(LTF.DoubleBuffered, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.SetProperty, null,
            panel1, new object[] { true });
        }

        /// <summary>
        /// Shows the editor modally and disposes it after it closes; closing also saves the
        /// templates through FormClosing.
        /// </summary>
        public static void Apply(Recipe r)
        {
            using (GraphForm form = new GraphForm(r))
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Boxes are drawn first, connectors over them, then the live connection arrow and the
        /// selection rectangle on top. Each connector's route is recomputed here and stored in its
        /// Path, which HitTestConnector reads afterwards.
        /// </summary>
        private void Panel1_Paint(object? sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(panel1.BackColor);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            foreach (GContainer c in containers)
            {
                // Plot receives whether a connection is being dragged.
                c.Plot(g, isDragging);
            }
            foreach (GConnector e2 in connectors)
            {
                Color color = Color.FromArgb(20, 20, 25);
                float thickness = 2.0f;
                if (e2 == selectedConnector)
                {
                    color = Color.Red;
                    thickness = 3.0f;
                }
                using (Pen pen = new Pen(color, thickness))
                {
                    pen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(4, 5);
                    pen.StartCap = System.Drawing.Drawing2D.LineCap.RoundAnchor;
                    // CalculatePath takes the two boxes and the handle index at each end of the
                    // connector.
                    var p = CalculatePath(e2.p1, e2.p2, e2.ConIdx1, e2.ConIdx2);
                    e2.Path = p;
                    g.DrawPath(pen, p);
                }
            }

            if (isDragging)
            {
                using (Pen pen = new Pen(Color.Red, 3.0f))
                {
                    pen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(3, 4);
                    pen.StartCap = System.Drawing.Drawing2D.LineCap.RoundAnchor;
                    g.DrawLine(pen, dragStart, dragEnd);
                }
            }

            if (multiSelecting)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(20, Color.Blue)))
                {
                    Rectangle r = GetRect(dragStart, clickPoint);
                    g.FillRectangle(brush, r);
                    g.DrawRectangle(Pens.LightBlue, r);
                }
            }
        }

        /// <summary>
        /// Orders two corner points into a rectangle with non-negative size; (50,40) and (10,70)
        /// give x 10, y 40, width 40, height 30.
        /// </summary>
        private Rectangle GetRect(Point p1, Point p2)
        {
            int x1 = Math.Min(p1.X, p2.X);
            int x2 = Math.Max(p1.X, p2.X);
            int y1 = Math.Min(p1.Y, p2.Y);
            int y2 = Math.Max(p1.Y, p2.Y);
            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }

        /// <summary>
        /// Routes a connector from handle i1 on c1 to handle i2 on c2. Each end is first pushed 20
        /// px out from its handle. Candidate waypoints are collected, AStar.Calculate searches a
        /// route between the two pushed-out points, and the real handle points are added at both
        /// ends. If AStar returns fewer than two points, a straight line joins the handles instead.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath CalculatePath(GContainer c1, GContainer c2, int i1, int i2)
        {
            // The outer copies are grown by 20 px on every side and used for the detour corners;
            // the inner copies keep the exact box bounds and are handed to AStar.
            var cOuter1 = new Rectangle(c1.Location, new Size(c1.Width, c1.Height));
            var cOuter2 = new Rectangle(c2.Location, new Size(c2.Width, c2.Height));

            var cInner1 = new Rectangle(c1.Location, new Size(c1.Width, c1.Height));
            var cInner2 = new Rectangle(c2.Location, new Size(c2.Width, c2.Height));
            cOuter1.Inflate(20, 20);
            cOuter2.Inflate(20, 20);

            var p1 = c1.GetArrowLocationByIdx(i1);
            var p2 = c2.GetArrowLocationByIdx(i2);
            var p1a = new Point(p1.X, p1.Y);
            var p2a = new Point(p2.X, p2.Y);
            // True for handles 5 and 7, which the offsets below move sideways; handles 4 and 6
            // move up and down.
            bool s1 = (i1 == 5) || (i1 == 7);
            bool s2 = (i2 == 5) || (i2 == 7);

            // Moves the route start 20 px out from its handle: 4 up, 5 right, 6 down, 7 left. Any
            // other index leaves p1a on the handle.
            if (i1 == 4) p1a = new Point(p1.X, p1.Y - 20);
            else if (i1 == 5) p1a = new Point(p1.X + 20, p1.Y);
            else if (i1 == 6) p1a = new Point(p1.X, p1.Y + 20);
            else if (i1 == 7) p1a = new Point(p1.X - 20, p1.Y);

            if (i2 == 4) p2a = new Point(p2.X, p2.Y - 20);
            else if (i2 == 5) p2a = new Point(p2.X + 20, p2.Y);
            else if (i2 == 6) p2a = new Point(p2.X, p2.Y + 20);
            else if (i2 == 7) p2a = new Point(p2.X - 20, p2.Y);

            // Third AStarNode argument for the mid-gap nodes: the mid-column pair gets 0.99 when
            // both ends are side handles, and the mid-row pair gets 0.99 when neither end is a
            // side handle.
            double xbf = 1;
            double ybf = 1;

            if (s1 && s2)
            {
                xbf = 0.99;
            }
            else if ((!s1) && (!s2))
            {
                ybf = 0.99;
            }

            List<AStarNode> nodes = new List<AStarNode>();
            {
                // Smallest rectangle covering c1's grown bounds and the other end's pushed-out
                // point; its corners become detour nodes.
                Rectangle r1 = RoundRect(cOuter1, p2a);

                // Column halfway through the horizontal gap between the boxes, at each end's
                // height. If c1 is not left of c2, the else branch uses c2.Right and c1.Left: c1
                // at x 300–500 and c2 at x 0–200 give x 250.
                if (cInner1.Right < cInner2.Left)
                {
                    nodes.Add(new AStarNode((cInner1.Right + cInner2.Left) / 2, p1a.Y, xbf));
                    nodes.Add(new AStarNode((cInner1.Right + cInner2.Left) / 2, p2a.Y, xbf));
                }
                else
                {
                    nodes.Add(new AStarNode((cInner2.Right + cInner1.Left) / 2, p1a.Y, xbf));
                    nodes.Add(new AStarNode((cInner2.Right + cInner1.Left) / 2, p2a.Y, xbf));
                }

                // Row halfway through the vertical gap between the boxes, at each end's x, chosen
                // the same way as the column.
                if (cInner1.Bottom < cInner2.Top)
                {
                    nodes.Add(new AStarNode(p1a.X, (cInner1.Bottom + cInner2.Top) / 2, ybf));
                    nodes.Add(new AStarNode(p2a.X, (cInner1.Bottom + cInner2.Top) / 2, ybf));
                }
                else
                {
                    nodes.Add(new AStarNode(p1a.X, (cInner2.Bottom + cInner1.Top) / 2, ybf));
                    nodes.Add(new AStarNode(p2a.X, (cInner2.Bottom + cInner1.Top) / 2, ybf));
                }

                // With one side end and one top/bottom end, only one elbow is added, with value
                // 0.98. For a side start, the elbow (p2a.X, p1a.Y) keeps the start's height, so
                // the route leaves the side horizontally. Otherwise both elbows of the two
                // possible L shapes are added.
                if (s1 != s2)
                {
                    if (s1)
                        nodes.Add(new AStarNode(p2a.X, p1a.Y, 0.98));
                    else
                        nodes.Add(new AStarNode(p1a.X, p2a.Y, 0.98));
                }
                else
                {
                    nodes.Add(new AStarNode(p1a.X, p2a.Y, 1));
                    nodes.Add(new AStarNode(p2a.X, p1a.Y, 1));
                }

                nodes.Add(new AStarNode(r1.Left, r1.Top, 1));
                nodes.Add(new AStarNode(r1.Right, r1.Top, 1));
                nodes.Add(new AStarNode(r1.Right, r1.Bottom, 1));
                nodes.Add(new AStarNode(r1.Left, r1.Bottom, 1));
            }

            {
                // Same detour corners around c2, grown to include the start's pushed-out point.
                Rectangle r2 = RoundRect(cOuter2, p1a);

                nodes.Add(new AStarNode(r2.Left, r2.Top, 1));
                nodes.Add(new AStarNode(r2.Right, r2.Top, 1));
                nodes.Add(new AStarNode(r2.Right, r2.Bottom, 1));
                nodes.Add(new AStarNode(r2.Left, r2.Bottom, 1));
            }

            var path = new System.Drawing.Drawing2D.GraphicsPath();

            var points = AStar.Calculate(new AStarNode(p1a, 1), new AStarNode(p2a, 1), nodes, cInner1, cInner2);

            if (points.Count < 2)
            {
                path.AddLine(p1, p2);
                return path;
            }
            // AStar's route runs between the pushed-out points, so the real handle points are
            // added at both ends to make the line meet the boxes.
            points.Insert(0, p1);
            points.Add(p2);
            var points2 = Cleanup(points);

            path.AddLines(points2.ToArray());
            return path;
        }

        /// <summary>
        /// Drops each point equal to the last kept point, so only consecutive repeats go:
        /// (0,0),(0,0),(20,0),(0,0) becomes (0,0),(20,0),(0,0). It converts to PointF for AddLines.
        /// Expects at least one point; CalculatePath always passes four or more.
        /// </summary>
        private List<PointF> Cleanup(List<Point> points)
        {
            var l = new List<PointF>();
            Point p = points[0];
            l.Add(p);

            for (int i = 1; i < points.Count; i++)
            {
                if (points[i].X == p.X)
                {
                    if (points[i].Y == p.Y)
                    {
                        continue;
                    }
                }

                l.Add(points[i]);
                p = points[i];
            }
            return l;
        }

        /// <summary>
        /// Smallest rectangle containing r and p. For r from (80,80) to (320,220) and p (400,100),
        /// it gives x 80–400, y 80–220.
        /// </summary>
        private Rectangle RoundRect(Rectangle r, Point p)
        {
            int x1 = Math.Min(r.Left, p.X);
            int x2 = Math.Max(r.Right, p.X);
            int y1 = Math.Min(r.Top, p.Y);
            int y2 = Math.Max(r.Bottom, p.Y);
            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }

        /// <summary>
        /// Opens the text dialog for the box under the cursor. el.Text is passed by ref, so the
        /// dialog writes into the box itself. It also sets elementNr, which the next MouseDown
        /// checks first.
        /// </summary>
        private void Panel1_MouseDoubleClick(object? sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                elementNr = FindElementUnderPoint(e.Location);
                if (elementNr >= 0)
                {
                    GContainer el = containers[elementNr];
                    InputTextForm.Apply("", ref el.Text);
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Every box loses Selected on any press, left or right.
        /// </summary>
        private void Panel1_MouseDown(object? sender, MouseEventArgs e)
        {
            foreach (GContainer c in containers)
            {
                c.Selected = false;
            }
            if (e.Button == MouseButtons.Left)
            {
                selectedConnector = null;
                dragStart = e.Location;
                clickPoint = e.Location;

                // Handles belong only to the box chosen earlier, so a handle can be grabbed only
                // after its box was hit by a previous press.
                if (elementNr >= 0)
                {
                    int i = containers[elementNr].GetArrowIdxAt(e.Location);
                    // Handles 0–3 resize. For example, grabbing handle 1 fixes handle 3, and
                    // grabbing 2 fixes 0.
                    if (i >= 0 && i <= 3)
                    {
                        connectorP = containers[elementNr].GetArrowLocationByIdx(i);
                        connectorP1 = containers[elementNr].GetArrowLocationByIdx((i + 2) % 4);
                        connectStart = new Point(clickPoint.X - connectorP.X, clickPoint.Y - connectorP.Y);
                        isDraggingConnector = true;
                        containers[elementNr].Selected = true;
                        Refresh();
                        return;
                    }
                    else if (i >= 4 && i <= 7)
                    {
                        isDragging = true;
                        conIdx = i;
                        containers[elementNr].Selected = true;
                        dragStart = containers[elementNr].GetArrowLocationByIdx(i);
                        dragEnd = dragStart;
                        Refresh();
                        return;
                    }
                }

                // A press on a box starts a move. A press on empty space leaves elementNr at -1
                // and tries to pick a connector at the press point instead.
                elementNr = FindElementUnderPoint(e.Location);
                if (elementNr >= 0)
                {
                    connectStart = new Point(clickPoint.X - containers[elementNr].Location.X, clickPoint.Y - containers[elementNr].Location.Y);
                    isDraggingElement = true;
                }
                else
                {
                    selectedConnector = HitTestConnector(dragStart);
                    Refresh();
                    return;
                }
                Refresh();
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Context menus open at dragStart. On empty space, a connector still selected from
                // an earlier left press gets the Delete menu, even when the cursor is not over it.
                dragStart = e.Location;
                elementNr = FindElementUnderPoint(e.Location);
                if (elementNr < 0)
                {
                    if (selectedConnector != null)
                    {
                        ShowContextMenu(selectedConnector);
                    }
                    else
                    {
                        ShowContextMenu();
                    }
                    return;
                }
                selectedConnector = null;
                var el = containers[elementNr];
                // Action boxes get the caption menu; any other box gets the ingredient menu.
                if (el is GContainerAction)
                {
                    ShowContextMenu(el);
                    return;
                }
                ShowInputContextMenu(el);
            }
        }

        /// <summary>
        /// Menu for empty space: new input, new action, then one entry per stored template, with a
        /// separator only when templates exist.
        /// </summary>
        private void ShowContextMenu()
        {
            {
                List<GContainer> l = GraphDefaults.Containers;
                ContextMenuStrip menu = new ContextMenuStrip();
                menu.ShowCheckMargin = false;
                menu.ShowImageMargin = false;

                menu.Items.Add(new ToolStripMenuItem(LTF.NewInput, null, NewInput));
                menu.Items.Add(new ToolStripMenuItem(LTF.NewAction, null, NewAction));

                if (l.Count > 0)
                {
                    menu.Items.Add(new ToolStripSeparator());
                }
                foreach (var o in l)
                {
                    // Each entry's handler captures its own template.
                    var c = o;
                    menu.Items.Add(new ToolStripMenuItem(c.Text, null, NewClick));
                    void NewClick(object? sender, EventArgs e)
                    {
                        // The clone is centred on the right-click point and snapped to 10 px. With
                        // dragStart (347,212) and a 200×100 template, x 247 gives 250 and y 162
                        // gives 160. Math.Round rounds halves to even, so x 245 gives 240.
                        var e2 = c.Clone();

                        int x = dragStart.X - c.Width / 2;
                        int y = dragStart.Y - c.Height / 2;

                        e2.Location.X = (int)(Math.Round(x / 10.0) * 10);
                        e2.Location.Y = (int)(Math.Round(y / 10.0) * 10);
                        containers.Add(e2);
                        Refresh();
                    }
                }

                menu.Show(panel1, dragStart, ToolStripDropDownDirection.BelowRight);
            }
        }

        /// <summary>
        /// Connector menu: its only item removes this connector and clears the selection.
        /// </summary>
        private void ShowContextMenu(GConnector el)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.ShowCheckMargin = false;
            menu.ShowImageMargin = false;

            menu.Items.Add(new ToolStripMenuItem(LTF.Delete, null, Delete));

            menu.Show(panel1, dragStart, ToolStripDropDownDirection.BelowRight);

            void Delete(object? sender, EventArgs e)
            {
                connectors.Remove(el);
                selectedConnector = null;
                Refresh();
            }
        }

        /// <summary>
        /// Action-box menu: the shared items, then five items that each replace the box's Text with
        /// their own caption.
        /// </summary>
        private void ShowContextMenu(GContainer el)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.ShowCheckMargin = false;
            menu.ShowImageMargin = false;
            AddParamMenuItems(menu, el);
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(new ToolStripMenuItem(LTF.Edit, null, SetEditText));
            menu.Items.Add(new ToolStripMenuItem(LTF.Clear, null, SetClearText));
            menu.Items.Add(new ToolStripMenuItem(LTF.Name, null, SetNameText));
            menu.Items.Add(new ToolStripMenuItem(LTF.Save, null, SetSaveText));
            menu.Items.Add(new ToolStripMenuItem(LTF.Delete, null, SetDeleteText));

            menu.Show(panel1, dragStart, ToolStripDropDownDirection.BelowRight);

            void SetEditText(object? sender, EventArgs e)
            {
                el.Text = LTF.Edit;
                Refresh();
            }

            void SetClearText(object? sender, EventArgs e)
            {
                el.Text = LTF.Clear;
                Refresh();
            }

            void SetNameText(object? sender, EventArgs e)
            {
                el.Text = LTF.Name;
                Refresh();
            }

            void SetSaveText(object? sender, EventArgs e)
            {
                el.Text = LTF.Save;
                Refresh();
            }

            void SetDeleteText(object? sender, EventArgs e)
            {
                el.Text = LTF.Delete;
                Refresh();
            }
        }

        /// <summary>
        /// Input-box menu: shared items, then Liquids/Dry (only when the recipe has ingredients),
        /// one item per ingredient, and one per add-in.
        /// </summary>
        private void ShowInputContextMenu(GContainer c)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.ShowCheckMargin = false;
            menu.ShowImageMargin = false;
            AddParamMenuItems(menu, c);

            if (recipe.Ingredients.Count > 0)
            {
                menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add(new ToolStripMenuItem(LTF.Liquids, null, AddLiquids));
                menu.Items.Add(new ToolStripMenuItem(LTF.DryIngredients, null, AddDry));
                menu.Items.Add(new ToolStripSeparator());
            }

            {
                foreach (var i in recipe.Ingredients)
                {
                    // The line is built once while the menu is built. Weights show up to two
                    // decimals in the current culture: 12.5 gives "12.5 g", 100 gives "100 g",
                    // 3.14159 gives "3.14 g".
                    string name = i.Name;
                    string s = string.Format(WeightFormat, i.Weight);
                    s = s + LTF.WeightIngrSeparator + name;
                    menu.Items.Add(new ToolStripMenuItem(name, null, Add));

                    void Add(object? sender, EventArgs e)
                    {
                        // Appends the line, with LTF.LineSeparator before it unless Text is empty.
                        // SetFitSize then refits the box to its new text.
                        if (c.Text == "")
                        {
                            c.Text += s;
                        }
                        else
                        {
                            c.Text += LTF.LineSeparator + s;
                        }
                        c.SetFitSize(panel1.CreateGraphics(), true);
                        Refresh();
                    }
                }
            }

            {
                if (recipe.AddIns.Count > 0)
                {
                    menu.Items.Add(new ToolStripSeparator());
                }
                foreach (var i in recipe.AddIns)
                {
                    string name = i.Name;
                    string s = string.Format(WeightFormat, i.Weight);
                    s = s + LTF.WeightIngrSeparator + name;
                    menu.Items.Add(new ToolStripMenuItem(name, null, Add));

                    void Add(object? sender, EventArgs e)
                    {
                        if (c.Text == "")
                        {
                            c.Text += s;
                        }
                        else
                        {
                            c.Text += LTF.LineSeparator + s;
                        }
                        c.SetFitSize(panel1.CreateGraphics(), true);
                        Refresh();
                    }
                }
            }

            menu.Show(panel1, dragStart, ToolStripDropDownDirection.BelowRight);

            // Rebuilds Text from scratch with only the ingredients not marked IsDry; add-ins are
            // not included. AddDry below does the same for dry ones.
            void AddLiquids(object? sender, EventArgs e)
            {
                c.Text = "";
                foreach (var i in recipe.Ingredients)
                {
                    if (i.IsDry)
                    {
                        continue;
                    }
                    if (c.Text == "")
                    {
                        c.Text = string.Format(WeightFormat, i.Weight);
                    }
                    else
                    {
                        c.Text += LTF.LineSeparator + string.Format(WeightFormat, i.Weight);
                    }

                    c.Text += LTF.WeightIngrSeparator + i.Name;
                }

                c.SetFitSize(panel1.CreateGraphics(), true);
                Refresh();
            }

            void AddDry(object? sender, EventArgs e)
            {
                c.Text = "";
                foreach (var i in recipe.Ingredients)
                {
                    if (!i.IsDry)
                    {
                        continue;
                    }
                    if (c.Text == "")
                    {
                        c.Text = string.Format(WeightFormat, i.Weight);
                    }
                    else
                    {
                        c.Text += LTF.LineSeparator + string.Format(WeightFormat, i.Weight);
                    }

                    c.Text += LTF.WeightIngrSeparator + i.Name;
                }

                c.SetFitSize(panel1.CreateGraphics(), true);
                Refresh();
            }
        }

        /// <summary>
        /// Items shared by both box menus; every handler acts on el and repaints.
        /// </summary>
        private void AddParamMenuItems(ContextMenuStrip menu, GContainer el)
        {
            menu.Items.Add(new ToolStripMenuItem(LTF.Edit, null, EditClick));
            menu.Items.Add(new ToolStripMenuItem(LTF.Clear, null, ClearClick));
            menu.Items.Add(new ToolStripMenuItem(LTF.Name, null, EditNameClick));
            menu.Items.Add(new ToolStripMenuItem(LTF.Save, null, DefaultClick));
            menu.Items.Add(new ToolStripMenuItem(LTF.Delete, null, DeleteClick));
            // Calls SetFitSize with false, unlike the text-changing paths, which pass true.
            menu.Items.Add(new ToolStripMenuItem("Persistent", null, PersistentClick));

            void EditClick(object? sender, EventArgs e)
            {
                InputTextForm.Apply("", ref el.Text);
                Refresh();
            }

            void ClearClick(object? sender, EventArgs e)
            {
                el.Text = "";
                Refresh();
            }

            void EditNameClick(object? sender, EventArgs e)
            {
                InputStringForm.Apply(LTF.Name, ref el.Name, false);
                Refresh();
            }

            // Stores a copy of the box as a template. If it has no name, it asks for one, and a
            // false return from the dialog adds nothing. The new template gets a side-bar button
            // at once and reaches disk when the form closes.
            void DefaultClick(object? sender, EventArgs e)
            {
                var el2 = el.Clone();
                if (el2.Name == "")
                {
                    if (!InputStringForm.Apply(LTF.Name, ref el2.Name, false))
                        return;
                }
                // This local hides the containers field: it is the template list, not the diagram.
                var containers = GraphDefaults.Containers;
                containers.Add(el2);
                NewStep1(el2);
            }

            void DeleteClick(object? sender, EventArgs e)
            {
                Deletecontainer(el);
            }

            void PersistentClick(object? sender, EventArgs e)
            {
                el.SetFitSize(panel1.CreateGraphics(), false);
                Refresh();
            }
        }

        /// <summary>
        /// Removes the box and every connector touching it. elementNr is reset because later
        /// indices shift down.
        /// </summary>
        private void Deletecontainer(GContainer el)
        {
            containers.Remove(el);
            RemoveConnections(el);
            elementNr = -1;
            Refresh();
        }

        private void RemoveConnections(GContainer el)
        {
            // Builds a new list keeping only connectors with neither end at el.
            connectors = connectors.Where(e2 => (e2.p1 != el) && (e2.p2 != el)).ToList();
        }

        /// <summary>
        /// Container paths are relative to each box's Location, so the point is made box-local
        /// first. When boxes overlap, the earliest in the list wins, although later boxes paint on
        /// top.
        /// </summary>
        private int FindElementUnderPoint(Point point)
        {
            for (int i = 0; i < containers.Count; i++)
            {
                var p2 = new Point(point.X - containers[i].Location.X, point.Y - containers[i].Location.Y);

                if (containers[i].path.IsVisible(p2))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Hooked to the form's KeyDown with KeyPreview on, so Delete works whichever control has
        /// focus. A selected connector takes priority over the current box.
        /// </summary>
        private void Panel1_KeyDown(object? sender, KeyEventArgs e)
        {
            if (selectedConnector != null)
            {
                if (e.KeyCode == Keys.Delete)
                {
                    connectors.Remove(selectedConnector);
                    selectedConnector = null;
                    Refresh();
                }
            }
            else if (elementNr >= 0)
            {
                if (e.KeyCode == Keys.Delete)
                {
                    Deletecontainer(containers[elementNr]);
                }
            }
        }

        private void Panel1_MouseMove(object? sender, MouseEventArgs e)
        {
            if (isDraggingElement)
            {
                var el = containers[elementNr];
                int x = e.X - connectStart.X;
                int y = e.Y - connectStart.Y;

                // While moving, the box snaps to a 5 px grid, finer than the 10 px used on
                // creation. For example, x 123 gives 125.
                el.Location.X = (int)(Math.Round(x / 5.0) * 5);
                el.Location.Y = (int)(Math.Round(y / 5.0) * 5);

                Refresh();
                dragStart = e.Location;
                return;
            }
            if (isDraggingConnector)
            {
                var el = containers[elementNr];
                int x = e.X - connectStart.X;
                int y = e.Y - connectStart.Y;

                connectorP.X = (int)(Math.Round(x / 10.0) * 10);
                connectorP.Y = (int)(Math.Round(y / 10.0) * 10);

                // ResizeRect receives the snapped dragged handle and the fixed opposite handle.
                el.ResizeRect(connectorP, connectorP1);

                Refresh();
                dragStart = e.Location;
                return;
            }

            if (isDragging)
            {
                // Other boxes highlight whichever handle is under the cursor; MouseUp reads these
                // highlights to find the target. The source box is cleared in the loop and then
                // set back to conIdx.
                for (int i = 0; i < containers.Count; i++)
                {
                    var el = containers[i];
                    if (i == elementNr)
                    {
                        el.HighlightIdx = -1;
                    }
                    else
                    {
                        int highlightIdx = el.GetArrowIdxAt(e.Location);
                        el.HighlightIdx = highlightIdx;
                    }
                }
                containers[elementNr].HighlightIdx = conIdx;

                dragEnd = e.Location;
                Refresh();
                return;
            }

            if (multiSelecting)
            {
                dragStart = e.Location;
                Refresh();
                return;
            }

            // With no mode active, each move refreshes every box's hover highlight and repaints.
            for (int i = 0; i < containers.Count; i++)
            {
                var el = containers[i];
                int highlightIdx = el.GetArrowIdxAt(e.Location);
                el.HighlightIdx = highlightIdx;
            }
            Refresh();
        }

        private void Panel1_MouseUp(object? sender, MouseEventArgs e)
        {
            if (isDraggingElement)
            {
                // Only the top-left edges are clamped, so a box cannot be dropped at negative
                // coordinates.
                if (containers[elementNr].Location.X < 0)
                {
                    containers[elementNr].Location.X = 0;
                }
                if (containers[elementNr].Location.Y < 0)
                {
                    containers[elementNr].Location.Y = 0;
                }

                isDraggingElement = false;
                // Selected only when released exactly where pressed, so a box that was actually
                // moved ends unselected.
                if (clickPoint.X == e.X && clickPoint.Y == e.Y)
                {
                    containers[elementNr].Selected = true;
                }
                else
                {
                    containers[elementNr].Selected = false;
                }
                Refresh();
                return;
            }

            if (isDraggingConnector)
            {
                isDraggingConnector = false;
                Refresh();
                return;
            }

            if (isDragging)
            {
                // The first other box whose highlighted handle is a connection handle (4–7)
                // becomes the target; break keeps it to one new connector per drag. The source end
                // uses the source box's HighlightIdx, which MouseMove held at conIdx.
                for (int i = 0; i < containers.Count; i++)
                {
                    if ((i != elementNr) && (containers[i].HighlightIdx > 3))
                    {
                        GConnector value = new GConnector(containers[elementNr], containers[i], containers[elementNr].HighlightIdx, containers[i].HighlightIdx);
                        connectors.Add(value);
                        break;
                    }
                }
                containers[elementNr].HighlightIdx = -1;
                isDragging = false;
                containers[elementNr].Selected = false;
                Refresh();
                return;
            }

            if (multiSelecting)
            {
                var r = GetRect(e.Location, clickPoint);
                // A zero-size drag marks nothing.
                if (clickPoint.X != e.X || clickPoint.Y != e.Y)
                {
                    foreach (GContainer c in containers)
                    {
                        if (c.IsInside(r))
                        {
                            c.MultiSelected = true;
                        }
                    }
                }
                multiSelecting = false;
                Refresh();
            }
        }

        /// <summary>
        /// Tests an 8 px wide stroke around each stored route, so presses within about 4 px of a
        /// line count. Routes exist only after a Paint; the first match in list order wins.
        /// </summary>
        private GConnector? HitTestConnector(Point point)
        {
            foreach (GConnector c in connectors)
            {
                if (c.Path.IsOutlineVisible(point, new Pen(Color.Black, 8.0f)))
                {
                    return c;
                }
            }
            return null;

        }

        private void GraphForm_FormClosing(object? sender, FormClosingEventArgs e)
        {
            // The template list is written back on every close, changed or not.
            GraphDefaults.Save();
        }

        private void NewInput(object? a, EventArgs e)
        {
            // A new 200×100 box centred on the right-click point and snapped to 10 px, as
            // NewAction does for action boxes.
            var c = new GContainerInput(LTF.NewInput, 200, 100, 0, 0, "");

            int x = dragStart.X - c.Width / 2;
            int y = dragStart.Y - c.Height / 2;

            c.Location.X = (int)(Math.Round(x / 10.0) * 10);
            c.Location.Y = (int)(Math.Round(y / 10.0) * 10);

            containers.Add(c);
            Refresh();
        }

        private void NewAction(object? a, EventArgs e)
        {
            var c = new GContainerAction(LTF.NewAction, 200, 100, 0, 0, "");

            int x = dragStart.X - c.Width / 2;
            int y = dragStart.Y - c.Height / 2;

            c.Location.X = (int)(Math.Round(x / 10.0) * 10);
            c.Location.Y = (int)(Math.Round(y / 10.0) * 10);

            containers.Add(c);
            Refresh();
        }

        /// <summary>
        /// Handles presses on side-bar buttons, whose Tag holds the template.
        /// </summary>
        private void Panel2_MouseDown(object? sender, MouseEventArgs e)
        {
            var b = sender as Button;
            if ((b == null) || (b.Tag == null))
                return;

            var el = b.Tag as GContainer;
            if (el == null)
                return;

            if (e.Button == MouseButtons.Right)
            {
                // Only buttons backed by a stored template can be deleted, which excludes the two
                // sample buttons from InitAddMenu. Delete removes both the button and the
                // template.
                if (!GraphDefaults.Containers.Contains(el))
                {
                    return;
                }
                ContextMenuStrip menu = new ContextMenuStrip();
                menu.ShowCheckMargin = false;
                menu.ShowImageMargin = false;
                menu.Items.Add(new ToolStripMenuItem(LTF.Delete, null, ClickRemove));
                menu.Show(b, e.Location, ToolStripDropDownDirection.BelowRight);

                void ClickRemove(object? sender, EventArgs e)
                {
                    panel2.Controls.Remove(b);
                    GraphDefaults.Containers.Remove(el);
                    Refresh();
                }

                return;
            }

            // Any other button drops a clone centred on the cursor, converted from button to
            // panel1 coordinates, and starts moving it at once.
            Point p = b.PointToScreen(e.Location);
            Point p2 = panel1.PointToClient(p);

            var c = el.Clone();
            int x = p2.X - c.Width / 2;
            int y = p2.Y - c.Height / 2;
            x = (int)(Math.Round(x / 10.0) * 10);
            y = (int)(Math.Round(y / 10.0) * 10);

            c.Location = new Point(x, y);
            clickPoint = p2;
            containers.Add(c);

            // Right after Add this is always at least 0.
            elementNr = containers.Count - 1;
            if (elementNr >= 0)
            {
                connectStart = new Point(clickPoint.X - containers[elementNr].Location.X, clickPoint.Y - containers[elementNr].Location.Y);
                isDraggingElement = true;
            }

            // Capturing panel1 sends the following moves and the release to panel1's handlers, so
            // the new box follows the cursor until the button is released.
            panel1.Capture = true;
            panel1.Focus();
            Refresh();
        }

        /// <summary>
        /// Runs on Load and fills the side bar with two sample buttons, then one per stored
        /// template. Reading Containers here loads the file on first use.
        /// </summary>
        private void InitAddMenu(object? sender, EventArgs e)
        {
            NewStep1(new GContainerInput("Test1", 200, 100, 10, 10, ""));
            NewStep1(new GContainerAction("Test2", 200, 100, 300, 10, ""));

            foreach (var g in GraphDefaults.Containers)
            {
                NewStep1(g);
            }
        }

        /// <summary>
        /// Adds a side-bar button for el, picking the icon by box type. Docking is laid out from
        /// the back of the z-order, so bringing each new Top-docked button to the front stacks it
        /// below the earlier ones.
        /// </summary>
        private void NewStep1(GContainer el)
        {
            Button b = new Button();
            b.Text = el.Name;
            b.Dock = DockStyle.Top;
            b.MinimumSize = new Size(100, 50);
            b.AutoSize = true;
            b.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            b.Tag = el;
            if (el is GContainerInput)
            {
                b.Image = GraphIcons.Input();
            }
            else
            {
                b.Image = GraphIcons.Action();
            }

            b.MouseDown += new System.Windows.Forms.MouseEventHandler(Panel2_MouseDown);
            panel2.Controls.Add(b);
            b.BringToFront();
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
        /// panel1 (Fill) is added before panel2 (Left) so the side bar is docked first and the
        /// canvas takes the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            panel2 = new Panel();
            panel1 = new Panel();
            SuspendLayout();
            panel2.BackColor = SystemColors.Control;
            panel2.Dock = DockStyle.Left;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(134, 837);
            panel2.TabIndex = 1;
            panel1.AllowDrop = true;
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(134, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(1044, 837);
            panel1.TabIndex = 2;
            panel1.Paint += new PaintEventHandler(Panel1_Paint);
            panel1.MouseDoubleClick += new MouseEventHandler(Panel1_MouseDoubleClick);
            panel1.MouseDown += new MouseEventHandler(Panel1_MouseDown);
            panel1.MouseMove += new MouseEventHandler(Panel1_MouseMove);
            panel1.MouseUp += new MouseEventHandler(Panel1_MouseUp);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(1178, 837);
            Controls.Add(panel1);
            Controls.Add(panel2);
            KeyPreview = true;
            Name = "GraphForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "GraphForm";
            FormClosing += new FormClosingEventHandler(GraphForm_FormClosing);
            Load += new EventHandler(InitAddMenu);
            KeyDown += new KeyEventHandler(Panel1_KeyDown);
            ResumeLayout(false);
        }
    }

    // the containers kept as templates (the side bar's buttons), in the data folder
    public static class GraphDefaults
    {
        /// <summary>
        /// Null until the first read of Containers; later reads return the same list.
        /// </summary>
        static List<GContainer>? containers;

        static string FileName => Path.Combine(ICEAPI.DataFolder, "GraphDefaults.xml");

        /// <summary>
        /// On first access, each child element becomes an input box if named "Input", otherwise an
        /// action box, at (0,0). A missing Width or Height makes the int conversion throw, while a
        /// missing Name or Text gives null. With no file, the list starts empty.
        /// </summary>
        public static List<GContainer> Containers
        {
            get
            {
                if (containers == null)
                {
                    containers = new List<GContainer>();
                    if (File.Exists(FileName))
                    {
                        foreach (var x in System.Xml.Linq.XElement.Load(FileName).Elements())
                        {
                            string name = (string)x.Attribute("Name"), text = (string)x.Attribute("Text");
                            int w = (int)x.Attribute("Width"), h = (int)x.Attribute("Height");
                            containers.Add(x.Name == "Input" ? new GContainerInput(name, w, h, 0, 0, text) : new GContainerAction(name, w, h, 0, 0, text));
                        }
                    }
                }
                return containers;
            }
        }

        public static void Save()
        {
            // Overwrites the file with a GraphDefaults root holding one element per template;
            // reading Containers loads the file first if it has not been read yet.
            new System.Xml.Linq.XElement("GraphDefaults", Containers.Select(c => new System.Xml.Linq.XElement(c is GContainerInput ? "Input" : "Action",
                new System.Xml.Linq.XAttribute("Name", c.Name), new System.Xml.Linq.XAttribute("Text", c.Text),
                new System.Xml.Linq.XAttribute("Width", c.Width), new System.Xml.Linq.XAttribute("Height", c.Height)))).Save(FileName);
        }
    }

    // the side bar buttons' pictures (blank placeholders)
    public static class GraphIcons
    {
        /// <summary>
        /// Each call makes a new 16×16 bitmap, one per side-bar button.
        /// </summary>
        public static Image Input() => new Bitmap(16, 16);

        public static Image Action() => new Bitmap(16, 16);
    }
}

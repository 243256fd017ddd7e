/*
 * Models diagram shapes drawn with GDI+, connectors that join two shapes at handle indices, and an
 * A* search for connector routes. GContainer stores location, size and text, and rebuilds its
 * local-coordinate outline whenever Width or Height is set. Plot draws that outline translated to
 * Location, along with its handles and text. Subclasses supply the outline, text layout and
 * fit-to-text sizing. Handle indices 0–3 are the corners, clockwise from top-left; 4–7 are the
 * edge midpoints top, right, bottom and left. Plot, GetArrowIdxAt and GetArrowLocationByIdx all
 * share this index scheme. AStar walks a caller-supplied set of points using only horizontal or
 * vertical hops that miss two rectangles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace IceCreamCalculator;
/// <summary>
/// Joins p1 at handle ConIdx1 to p2 at handle ConIdx2, using the container handle index scheme,
/// where -1 means no handle.
/// </summary>
public class GConnector
{
    public GContainer p1;
    public GContainer p2;
    private GraphicsPath _path;
    public int ConIdx1 = -1;
    public int ConIdx2 = -1;

    public GConnector(GContainer p1, GContainer p2, int ConIdx1, int ConIdx2)
    {
        this.p1 = p1;
        this.p2 = p2;
        this.ConIdx1 = ConIdx1;
        this.ConIdx2 = ConIdx2;
    }

    /// <summary>
    /// Only code in this assembly can assign the geometry; the class itself never builds it.
    /// </summary>
    public GraphicsPath Path
    {
        get
        {
            return _path;
        }
        internal set
        {
            _path = value;
        }
    }
}

/// <summary>
/// Input container
/// </summary>
public class GContainerInput : GContainer 
{
    /// <summary>
    /// Left-aligned and vertically centred; Plot reads it through TextStringFormat.
    /// </summary>
    StringFormat _textStringFormat;

    public GContainerInput(string name, int width,
        int height, int x, int y, string text)
        : base(name, width, height, x, y, text)
    {
        _textStringFormat = new StringFormat();
        _textStringFormat.Alignment = StringAlignment.Near;
        _textStringFormat.LineAlignment = StringAlignment.Center;
    }

    /// <summary>
    /// Builds a new instance through the constructor, so colors, selection flags and HighlightIdx
    /// return to their defaults.
    /// </summary>
    public override GContainer Clone()
    {
        return new GContainerInput(Name, Width,
            Height, Location.X, Location.Y, Text);
    }

    protected override StringFormat TextStringFormat
    {
        get
        {
            return _textStringFormat;
        }
    }

    protected override RectangleF TextRectangle
    {
        get
        {
            // Leaves a 5 px left margin between the border and the text.
            var r = new RectangleF(5, 0, Width - 5, Height);
            return r;
        }
    }

    protected override GraphicsPath GeneratePath()
    {
        var path = new GraphicsPath();
        path.AddRectangle(new RectangleF(0, 0, Width, Height));
        return path;
    }

    internal override void SetFitSize(Graphics g, bool onlyEnlarge = false)
    {
        // Empty text keeps the current size.
        if (Text == string.Empty)
            return;
        var sf = new StringFormat();
        sf.Alignment = StringAlignment.Near;
        sf.LineAlignment = StringAlignment.Center;

        // The 2000×2000 layout box lets the text take its natural size rather than wrapping to the
        // current width.
        var stringSize = g.MeasureString(Text,
            Font, new SizeF(2000, 2000), sf);

        // Pads by 10 px with a 50 px minimum, then snaps to the 10 px grid. Math.Round rounds
        // halves to even. Example: 123.4 × 16.2 measured gives width 133, which snaps to 130, and
        // height 50. A width of 125 would snap down to 120.
        var newHeight = Math.Max(50, (int)stringSize.Height + 10);
        var newWidth = Math.Max(50, (int)stringSize.Width + 10);

        newHeight = (int)(Math.Round(newHeight / 10.0) * 10);
        newWidth = (int)(Math.Round(newWidth / 10.0) * 10);

        // Each dimension grows independently and is never shrunk in this mode.
        if (onlyEnlarge)
        {
            if (newHeight > Height)
                Height = newHeight;
            if (newWidth > Width)
                Width = newWidth;
        }
        else
        {
            Height = newHeight;
            Width = newWidth;
        }
        
    }
}

/// <summary>
/// action container
/// </summary>
public class GContainerAction : GContainer 
{
    StringFormat _textStringFormat;

    public GContainerAction(string name, int width,
        int height, int x, int y, string text)
        : base(name, width, height, x, y, text)
    {
        // Drawn by Plot at alpha 100, so the fill shows as a lighter tint.
        BackColor = Color.FromArgb(193, 228, 247);
        _textStringFormat = new StringFormat();
        _textStringFormat.Alignment = StringAlignment.Center;
        _textStringFormat.LineAlignment = StringAlignment.Center;
    }

    public override GContainer Clone()
    {
        return new GContainerAction(Name, Width,
            Height, Location.X, Location.Y, Text);
    }

    protected override StringFormat TextStringFormat
    {
        get
        {
            return _textStringFormat;
        }
    }

    /// <summary>
    /// Width of each pointed end of the hexagon; both TextRectangle and SetFitSize keep text out of
    /// these ends.
    /// </summary>
    int _indent = 30;
    protected override RectangleF TextRectangle
    {
        get
        {
            // Example: Width 300 gives a text box from x 30 that is 240 wide.
            var r = new RectangleF(_indent, 0, Width - _indent * 2, Height);
            return r;
        }
    }   

    protected override GraphicsPath GeneratePath()
    {
        var path = new GraphicsPath();

        // Example at 300×200: the points are (30,0), (270,0), (300,100), (270,200), (30,200),
        // (0,100).
        float W = Width;
        float H = Height;
        float h = H / 2;
        float w = _indent;

        path.AddLines(new PointF[]
        {
            new PointF(w, 0),
            new PointF(W - w, 0),
            new PointF(W, h),
            new PointF(W - w, H),
            new PointF(w, H),
            new PointF(0, h),
        });

        path.CloseFigure();
        return path;
    }   
    
    /// <summary>
    /// Only the height is fitted; the text wraps inside the current width minus both pointed ends.
    /// </summary>
    internal override void SetFitSize(Graphics g, bool onlyEnlarge = false)
    {
        if (Text == string.Empty)
            return;
        var sf = new StringFormat();
        sf.Alignment = StringAlignment.Center;
        sf.LineAlignment = StringAlignment.Center;

        var stringSize = g.MeasureString(Text,
            Font, new SizeF(Width - _indent * 2, 2000), sf);

        var newHeight = Math.Max(50, (int)stringSize.Height + 10);

        newHeight = (int)(Math.Round(newHeight / 10.0) * 10);

        // In enlarge-only mode a taller current height is kept.
        if (onlyEnlarge && newHeight < Height)
            return;

        Height = newHeight;
    }
}


/// <summary>
/// Container class
/// </summary>
public abstract class GContainer
{
    /// <summary>
    /// Local-coordinate outline. It is regenerated by the constructor and by every Width or Height
    /// assignment. GeneratePath runs from this base constructor before a subclass constructor body,
    /// so overrides may rely only on field initializers such as _indent.
    /// </summary>
    public GraphicsPath path;

    /// <summary>
    /// Static, so every container measures and draws with this one font.
    /// </summary>
    public static Font Font = new Font("Arial", 10, FontStyle.Regular);

    public bool Selected;
    public bool Moving;
    private bool _multiSelected;

    int _width = 300;
    int _height = 200;

    public string Text = string.Empty;
    public string Name = string.Empty;
    public Point Location = new Point(0, 0);
    /// <summary>
    /// Handle index drawn emphasized by Plot; -1 emphasizes none.
    /// </summary>
    public int HighlightIdx = -1;

    public Color BackColor = Color.FromArgb(255, 236, 168);
    public Color BorderColor = Color.LightBlue;

    public abstract GContainer Clone();
    protected abstract StringFormat TextStringFormat { get; }
    protected abstract RectangleF TextRectangle { get; }
    protected abstract GraphicsPath GeneratePath();
    internal abstract void SetFitSize(Graphics g, bool onlyEnlarge = false);

    /// <summary>
    /// The Width and Height setters each rebuild the path here, and the last line builds it once
    /// more.
    /// </summary>
    public GContainer(string name, int width,
        int height, int x, int y, string text)
    {
        Name = name;
        Width = width;
        Height = height;
        Location = new Point(x, y);
        Text = text;
        path = GeneratePath();
    }

    /// <summary>
    /// Everything is drawn in local coordinates after translating to Location. The closing
    /// ResetTransform clears any transform the caller set, not only this translation.
    /// </summary>
    public void Plot(Graphics g, bool arrow = false)
    {
        g.TranslateTransform(Location.X, Location.Y);

        g.FillPath(new SolidBrush(Color.FromArgb(100, BackColor)), path);
        g.DrawPath(new Pen(BorderColor, 1.75f), path);

        // The red overlay is drawn over the normal fill so multi-selection stays visible.
        if (MultiSelected)
        {
            g.FillPath(new SolidBrush(Color.FromArgb(40, Color.Red)), path);
            g.DrawPath(new Pen(Color.Red, 2), path);
        }

        if (Selected)
        {
            DrawSelectRect(g, 0, 0, 4, HighlightIdx == 0);
            DrawSelectRect(g, Width, 0, 4, HighlightIdx == 1);
            DrawSelectRect(g, Width, Height, 4, HighlightIdx == 2);
            DrawSelectRect(g, 0, Height, 4, HighlightIdx == 3);
        }

        // Connection handles appear on a selected container, or whenever the caller asks for them
        // with arrow.
        if (Selected | arrow)
        {
            int w1 = Width / 2;
            int h1 = Height / 2;
            DrawSelectCircle(g, w1, 0, 6, HighlightIdx == 4);
            DrawSelectCircle(g, Width, h1, 6, HighlightIdx == 5);
            DrawSelectCircle(g, w1, Height, 6, HighlightIdx == 6);
            DrawSelectCircle(g, 0, h1, 6, HighlightIdx == 7);
        }

        // Text goes last so it sits above fills and handles.
        g.DrawString(Text, Font, Brushes.Black, TextRectangle, TextStringFormat);
        g.ResetTransform();
    }

    void DrawSelectCircle(Graphics g, int x, int y, int s, bool b)
    {
        Brush bg = Brushes.LightGreen;
        Pen bp = Pens.Green;

        if (b)
        {
            bg = Brushes.Green;
            bp = Pens.Black;
        }

        // Covers x-s to x+s-1 in each axis, a 2s-1 pixel box centred on the handle.
        g.FillEllipse(bg, x - s, y - s, s * 2 - 1, s * 2 - 1);
        g.DrawEllipse(bp, x - s, y - s, s * 2 - 1, s * 2 - 1);
    }

    void DrawSelectRect(Graphics g, int x, int y, int s, bool b)
    {
        Brush bg = Brushes.LightBlue;
        Pen bp = Pens.Blue;

        if (b)
        {
            bg = Brushes.Blue;
            bp = Pens.Black;
        }

        g.FillRectangle(bg, x - s, y - s, s * 2 - 1, s * 2 - 1);
        g.DrawRectangle(bp, x - s, y - s, s * 2 - 1, s * 2 - 1);
    }

    /// <summary>
    /// Assigning the width rebuilds path, keeping the outline in sync with the size.
    /// </summary>
    public int Width
    {
        get
        {
            return _width;
        }
        set
        {
            _width = value;
            path = GeneratePath();
        }
    }

    public int Height
    {
        get
        {
            return _height;
        }
        set
        {
            _height = value;
            path = GeneratePath();
        }
    }

    public bool MultiSelected
    {
        get
        {
            return _multiSelected;
        }
        internal set
        {
            _multiSelected = value;
        }
    }

    /// <summary>
    /// Converts to local coordinates, tests the corners with ±4 tolerance, then the midpoints with
    /// ±6, and returns the first hit. Example: a 300×200 container at (100,50) and point (248,47)
    /// give local (148,-3), within 6 of (150,0), so the result is 4.
    /// </summary>
    internal int GetArrowIdxAt(Point pt)
    {
        Point pt1 = new Point(pt.X - Location.X, pt.Y - Location.Y);

        int h1 = Width / 2;
        int h2 = Height / 2;

        // sizing arrows 
        if (IsPointInside(pt1, 0, 0, 4))
            return 0;
        if (IsPointInside(pt1, Width, 0, 4))
            return 1;
        if (IsPointInside(pt1, Width, Height, 4))
            return 2;
        if (IsPointInside(pt1, 0, Height, 4))
            return 3;

        // i/o arrows
        if (IsPointInside(pt1, h1, 0, 6))
            return 4;
        if (IsPointInside(pt1, Width, h2, 6))
            return 5;
        if (IsPointInside(pt1, h1, Height, 6))
            return 6;
        if (IsPointInside(pt1, 0, h2, 6))
            return 7;
        return -1;
    }

    /// <summary>
    /// Bounds are inclusive, so the hit area is 2s+1 pixels wide, one more than the drawn handle.
    /// </summary>
    bool IsPointInside(Point pt, int x, int y, int s)
    {
        if (pt.X < x - s)
            return false;
        if (pt.X > x + s)
            return false;
        if (pt.Y < y - s)
            return false;
        if (pt.Y > y + s)
            return false;
        return true;
    }

    /// <summary>
    /// Returns diagram coordinates by adding Location. An index outside 0–7 yields (0,0).
    /// </summary>
    internal Point GetArrowLocationByIdx(int idx)
    {
        int iw = Width / 2;
        int ih = Height / 2;

        if (idx == 0)
        {
            return new Point(Location.X,
                Location.Y);
        }
        else if (idx == 1)
        {
            return new Point(Location.X + Width,
                Location.Y);
        }
        else if (idx == 2)
        {
            return new Point(Location.X + Width,
                Location.Y + Height);
        }
        else if (idx == 3)
        {
            return new Point(Location.X,
                Location.Y + Height);
        }
        else if (idx == 4)
        {
            return new Point(Location.X + iw, Location.Y);
        }
        else if (idx == 5)
        {
            return new Point(Location.X + Width, Location.Y + ih);
        }
        else if (idx == 6)
        {
            return new Point(Location.X + iw, Location.Y + Height);
        }
        else if (idx == 7)
        {
            return new Point(Location.X, Location.Y + ih);
        }
        return new Point(0, 0);
    }

    /// <summary>
    /// Normalizes the two points so dragging past the opposite corner flips the box instead of
    /// giving a negative size. It then snaps location and size to 10 px separately, so the far edge
    /// can shift. Example: (123,47) to (58,210) gives Location (60,50) and size 60×160, since 65
    /// rounds to even.
    /// </summary>
    internal void ResizeRect(Point p, Point to)
    {
        // rect
        var minx = Math.Min(p.X, to.X);
        var maxx = Math.Max(p.X, to.X);
        var miny = Math.Min(p.Y, to.Y);
        var maxy = Math.Max(p.Y, to.Y);

        Location = new Point(minx, miny);
        Width = maxx - minx;
        Height = maxy - miny;

        // grid size
        Location.X = (int)(Math.Round(Location.X / 10.0) * 10);
        Location.Y = (int)(Math.Round(Location.Y / 10.0) * 10);

        Width = (int)(Math.Round(Width / 10.0) * 10);
        Height = (int)(Math.Round(Height / 10.0) * 10);
    }

    /// <summary>
    /// Returns true when the bounding box overlaps r at all, not only when it lies fully inside.
    /// Edges that only touch do not count.
    /// </summary>
    internal bool IsInside(Rectangle r)
    {
        return r.IntersectsWith(new Rectangle(
            Location.X,
            Location.Y,
            Width,
            Height));
    }
}

// A* pathfinding algorithm
public class AStarNode
{
    /// <summary>
    /// g is the accumulated cost from the start and h the estimate to the goal. parent links lead
    /// back toward the start.
    /// </summary>
    public Point p;
    public double g;
    public double h;
    public AStarNode parent;
    public double f { get { return g + h; } }
    public int x { get { return p.X; } }
    public int y { get { return p.Y; } }
    /// <summary>
    /// Multiplies the cost of each step into this node.
    /// </summary>
    public double Weight = 1;

    public AStarNode(Point p, double w = 1)
    {
        this.p = p;
        Weight = w;
    }

    public AStarNode(int x, int y, double w = 1)
    {
        p = new Point(x, y);
        Weight = w;
    }
}

public class AStar
{
    /// <summary>
    /// Nodes are compared by reference. The call adds eNode to the caller's points list and
    /// overwrites g, h and parent on the nodes it reaches. sNode's own g and parent are used as
    /// given, and the path stops at the first node whose parent is null.
    /// </summary>
    public static List<Point> Calculate(AStarNode sNode, AStarNode eNode,
        List<AStarNode> points, Rectangle r1, Rectangle r2)
    {
        List<AStarNode> open = new List<AStarNode>();
        List<AStarNode> close = new List<AStarNode>();

        // Adding eNode lets GetAdjacent offer the goal as a neighbour.
        points.Add(eNode);

        open.Add(sNode);

        while (open.Count > 0)
        {
            AStarNode current = SelectLowestF(open);
            if (current == eNode)
                return CreatePath(current);

            RemoveFromList(current, open);
            close.Add(current);

            List<AStarNode> adjacent = GetAdjacent(current, points, r1, r2);

            foreach (AStarNode node in adjacent)
            {
                if (FindInList(node, close))
                    continue;

                // A node's g and parent are fixed when it is first discovered; a cheaper route
                // found later does not replace them.
                if (FindInList(node, open))
                    continue;

                // Example: from (0,0) with g 0 to a node at (0,40) of weight 2 gives g 80. With
                // the goal at (30,40), h is 30 and f is 110.
                node.g = current.g + Dist(current, node) * node.Weight;
                node.h = Dist(node, eNode);
                node.parent = current;

                open.Add(node);
            }
        }

        // An empty list means the open set ran out without reaching eNode.
        return new List<Point>();
    }

    /// <summary>
    /// The strict &lt; keeps the earliest node among equal f values.
    /// </summary>
    static AStarNode SelectLowestF(List<AStarNode> l)
    {
        double f = double.MaxValue;
        AStarNode lowest = null;
        foreach (AStarNode node in l)
        {
            if (node.f < f)
            {
                lowest = node;
                f = node.f;
            }
        }
        return lowest;
    }

    /// <summary>
    /// Follows parent links from the goal back to the start, then reverses so the list begins at
    /// the start.
    /// </summary>
    static List<Point> CreatePath(AStarNode parent)
    {
        List<Point> path = new List<Point>();
        path.Add(parent.p);
        while (parent.parent != null)
        {
            parent = parent.parent;
            path.Add(parent.p);
        }
        path.Reverse();
        return path;
    }

    static void RemoveFromList(AStarNode n, List<AStarNode> l)
    {

        for (int i = 0; i < l.Count; i++)
            if (l[i] == n)
            {
                l.RemoveAt(i);
                break;
            }
    }

    /// <summary>
    /// Any other point on the same row or column counts as a neighbour, however far away, if the
    /// straight hop misses both rectangles. Example: from (10,20), (10,90) and (55,20) qualify but
    /// (55,90) does not.
    /// </summary>
    static List<AStarNode> GetAdjacent(AStarNode node,
        List<AStarNode> points, Rectangle r1, Rectangle r2)
    {
        var l = new List<AStarNode>();

        foreach (var p in points)
        {
            if (p == node)
                continue;

            if (p.x != node.x && p.y != node.y)
                continue;

            if (CollisionsWithRect(node.p, p.p, r1))
                continue;

            if (CollisionsWithRect(node.p, p.p, r2))
                continue;

            l.Add(p);
        }

        return l;
    }

    /// <summary>
    /// Reports no collision only when both ends lie strictly on one outside side of r. For the
    /// axis-aligned hops GetAdjacent passes this is exact, and an end on r's edge counts as a hit.
    /// Example: with r spanning x 100–150, hop (90,y)-(99,y) is clear while (90,y)-(160,y) collides
    /// when y is within r.
    /// </summary>
    static bool CollisionsWithRect(Point p1, Point p2, Rectangle r)
    {   
        if (p1.X < r.Left && p2.X < r.Left)
            return false;
        if (p1.X > r.Right && p2.X > r.Right)
            return false;
        if (p1.Y < r.Top && p2.Y < r.Top)
            return false;
        if (p1.Y > r.Bottom && p2.Y > r.Bottom)
            return false;
        return true; 
    }

    static bool FindInList(AStarNode acn, List<AStarNode> l)
    {
        foreach (AStarNode node in l)
            if (acn == node)
                return true;

        return false;
    }

    /// <summary>
    /// Manhattan distance, matching the horizontal and vertical moves the search allows.
    /// </summary>
    static double Dist(AStarNode n1, AStarNode n2)
    {
        return Math.Abs(n1.x - n2.x) + Math.Abs(n1.y - n2.y);
    }
}

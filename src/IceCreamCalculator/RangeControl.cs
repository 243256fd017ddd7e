/*
 * Draws a horizontal slider with a green selected range between two handles, a triangular value
 * marker and a thin gray info line, all mapped from integer values onto the control's width. A
 * mouse press picks the nearest draggable handle. Moving with the left button updates that value
 * and raises RangeChanged, and releasing ends the drag; setting the properties from code only
 * repaints.
 */
namespace IceCreamCalculator;

// a bar from Min to Max with a selected range (SelectedMin..SelectedMax, both handles draggable) and a value marker,
// draggable when EnableTracking; InfoValue is drawn as a thin mark. RangeChanged follows every change made with the mouse.
public class RangeControl : Control
{
    int min, max = 100, selectedMin, selectedMax = 100, value = 50;
    /// <summary>
    /// drag is -1 while nothing is dragged.
    /// </summary>
    int drag = -1; // 0 = SelectedMin, 1 = SelectedMax, 2 = Value
    readonly ToolTip tip = new ToolTip();

    public event EventHandler RangeChanged;
    public bool AutoValue { get; set; }
    public bool EnableTracking { get; set; } = true;
    public int InfoValue { get; set; }
    public int Min { get => min; set { min = value; Invalidate(); } }
    public int Max { get => max; set { max = value; Invalidate(); } }
    public int SelectedMin { get => selectedMin; set { selectedMin = value; Invalidate(); } }
    public int SelectedMax { get => selectedMax; set { selectedMax = value; Invalidate(); } }
    public int Value { get => value; set { this.value = value; Invalidate(); } }
    public string ToolTip { get => tip.GetToolTip(this); set => tip.SetToolTip(this, value); }

    public RangeControl()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
    }

    /// <summary>
    /// The bar spans x = 4 to Width - 5; with Width 109, Min 0 and Max 100, the value 50 maps to 4
    /// + 100 * 50 / 100 = 54, and XToValue(54) gives 50 back. Math.Max(1, ...) keeps Min equal to
    /// Max from dividing by zero.
    /// </summary>
    int ValueToX(int v) => 4 + (int)((Width - 9) * (double)(v - min) / Math.Max(1, max - min));
    /// <summary>
    /// Results are clamped into Min..Max, so dragging past either end stops at that end.
    /// </summary>
    int XToValue(int x) => Math.Max(min, Math.Min(max, min + (int)Math.Round((x - 4) * (double)(max - min) / Math.Max(1, Width - 9))));

    protected override void OnPaint(PaintEventArgs e)
    {
        int h = Height, y = h / 2;
        e.Graphics.FillRectangle(Brushes.LightGray, 4, y - 2, Width - 9, 4);
        e.Graphics.FillRectangle(Brushes.LightGreen, ValueToX(selectedMin), y - 4, Math.Max(1, ValueToX(selectedMax) - ValueToX(selectedMin)), 8);
        e.Graphics.DrawLine(Pens.Gray, ValueToX(InfoValue), 2, ValueToX(InfoValue), h - 3);
        foreach (int v in new[] { selectedMin, selectedMax })
            e.Graphics.FillRectangle(Brushes.DarkGreen, ValueToX(v) - 2, y - 6, 4, 12);
        using (Brush b = new SolidBrush(Enabled && EnableTracking ? Color.SteelBlue : Color.Gray))
            e.Graphics.FillPolygon(b, new[] { new Point(ValueToX(value) - 5, 1), new Point(ValueToX(value) + 5, 1), new Point(ValueToX(value), y + 1) });
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        // Without EnableTracking the value marker gets int.MaxValue and can never be picked; on
        // equal distances the earlier entry wins, SelectedMin before SelectedMax before Value.
        int[] d = { Math.Abs(e.X - ValueToX(selectedMin)), Math.Abs(e.X - ValueToX(selectedMax)), EnableTracking ? Math.Abs(e.X - ValueToX(value)) : int.MaxValue };
        drag = Array.IndexOf(d, d.Min());
        // Calling OnMouseMove right away moves the picked handle to the click position.
        OnMouseMove(e);
        base.OnMouseDown(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        if (drag >= 0 && e.Button == MouseButtons.Left)
        {
            int v = XToValue(e.X);
            // Clamping against the other handle keeps a dragged SelectedMin from passing
            // SelectedMax, and the reverse.
            if (drag == 0) selectedMin = Math.Min(v, selectedMax);
            else if (drag == 1) selectedMax = Math.Max(v, selectedMin);
            else value = v;
            Invalidate();
            RangeChanged?.Invoke(this, EventArgs.Empty);
        }
        base.OnMouseMove(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        drag = -1;
        base.OnMouseUp(e);
    }
}

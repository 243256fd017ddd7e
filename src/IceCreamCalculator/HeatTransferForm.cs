/*
 * Lets the user set temperatures, a duration, a grid density and a box or cylinder container, then
 * runs a voxel heat-transfer simulation for the recipe and shows the result. button1_Click builds
 * the model inputs and calls the solver synchronously on the UI thread. The solver calls
 * OnSimulationStep after each step to redraw the voxel view, labels and thermometer; its return
 * value carries the Stop request back to the solver. Grids gathered during the run feed the
 * min/max chart, and afterwards the slider replays any stored grid. minTemp and maxTemp are shared
 * between the step/slider handlers and the thermometer painter.
 */
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace IceCreamCalculator;

public class HeatTransferForm : Form
{
    /// <summary>
    /// TimeSpan custom format; hh shows only the hours component, so days of a longer span are not
    /// shown.
    /// </summary>
    private const string TimeFormat = @"hh\:mm\:ss";
    private const string TemperatureFormat = "0.0";

    /// <summary>
    /// Recipe passed to Apply; it is wrapped in a new IceCreamRecipe on every run.
    /// </summary>
    private Recipe recipe;
    /// <summary>
    /// Simulated time reported by the solver through its out parameter; the slider scales it to
    /// label intermediate grids.
    /// </summary>
    private double simulatedSeconds;
    /// <summary>
    /// Lowest and highest temperature among voxels with a positive volume fraction in the grid on
    /// screen; both stay 0 until the first step, and pnl_Paint reads them.
    /// </summary>
    private float minTemp;
    private float maxTemp;
    /// <summary>
    /// True only while the solver runs; a second click on button1 clears it, and OnSimulationStep
    /// returns it to the solver.
    /// </summary>
    private bool isRunning;
    /// <summary>
    /// Grids returned by the last run, in the order the chart and slider use; empty before any run.
    /// </summary>
    private List<VoxelGrid> simulatedGrids = new();

    public HeatTransferForm(Recipe r)
    {
        InitializeComponent();
        recipe = r;
        // DoubleBuffered is protected on Control, so it is set by reflection to cut flicker on the
        // two panels that are repainted every step.
        heatTransferViewer.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(heatTransferViewer, true, null);
        thermometerPanel.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(thermometerPanel, true, null);
    }

    /// <summary>
    /// Shows the form modally and disposes it once the dialog closes.
    /// </summary>
    public static void Apply(Recipe r)
    {
        using (HeatTransferForm form = new HeatTransferForm(r))
        {
            form.ShowDialog();
        }
    }

    private void HeatTransferForm_Load(object sender, EventArgs e)
    {
        // Defaults: "Light draft", "Plastic", "Air" and "Medium", which gives the 20-per-axis
        // grid.
        environmentCombo.SelectedIndex = 1;
        materialCombo.SelectedIndex = 0;
        heatTypeCombo.SelectedIndex = 0;
        gridCombo.SelectedIndex = 1;
        TimeSpan time = new TimeSpan(0, 0, 0);
        timeLabel.Text = time.ToString(TimeFormat);
        minTempLabel.Text = "-";
        maxTempLabel.Text = "-";
        // Fills the volume labels for the designer's default sizes, because Validated has not
        // fired yet.
        UpdateVolumes();
    }

    /// <summary>
    /// Step callback for the solver. It copies the grid and container size into the viewer,
    /// recomputes minTemp and maxTemp, and redraws. Refresh and Application.DoEvents are needed
    /// because the solver blocks the UI thread: without them nothing repaints and a Stop click is
    /// never handled. Returning isRunning hands that click back to the solver.
    /// </summary>
    private bool OnSimulationStep(VoxelGrid grid, int seconds, Container container)
    {
        heatTransferViewer.xSteps = grid.xCnt;
        heatTransferViewer.ySteps = grid.yCnt;
        heatTransferViewer.zSteps = grid.zCnt;
        heatTransferViewer.worldX = (float)container.XSize;
        heatTransferViewer.worldY = (float)container.YSize;
        heatTransferViewer.worldZ = (float)container.Height;
        heatTransferViewer.Grid = grid;
        // Only voxels with some volume count; Min and Max throw InvalidOperationException if no
        // voxel has a positive volume fraction.
        minTemp = grid.Voxels.Where(v => v.VolumeFraction > 0d).Min(v => (float)v.Temperature);
        maxTemp = grid.Voxels.Where(v => v.VolumeFraction > 0d).Max(v => (float)v.Temperature);
        double startTemp = ICEAPI.GetWeight(startTempBox.Text);
        double roomTemp = ICEAPI.GetWeight(roomTempBox.Text);
        // The color scale spans start and room temperature, not the current extremes, so one color
        // means the same temperature at every step and slider position.
        heatTransferViewer.TempColor.SetMinMax(Math.Min(startTemp, roomTemp), Math.Max(startTemp, roomTemp));
        minTempLabel.Text = minTemp.ToString(TemperatureFormat);
        maxTempLabel.Text = maxTemp.ToString(TemperatureFormat);
        // seconds becomes hh:mm:ss; for example 5400 shows as 01:30:00.
        TimeSpan time = new TimeSpan(0, 0, seconds);
        timeLabel.Text = time.ToString(TimeFormat);
        timeLabel.Invalidate();
        minTempLabel.Invalidate();
        maxTempLabel.Invalidate();
        heatTransferViewer.Invalidate();
        thermometerPanel.Refresh();
        Refresh();
        Application.DoEvents();
        return isRunning;
    }

    private void button1_Click(object sender, EventArgs e)
    {
        // A click during a run lands here through DoEvents in OnSimulationStep; it only clears the
        // flag and lets the running call finish.
        if (isRunning)
        {
            isRunning = false;
            button1.Text = "Start";
            return;
        }

        double roomTemp = ICEAPI.GetWeight(roomTempBox.Text);
        double targetTemp = ICEAPI.GetWeight(targetTempBox.Text);
        double startTemp = ICEAPI.GetWeight(startTempBox.Text);
        // Cooling (target at or below start) needs a surrounding temperature no higher than the
        // target. Example: start 10, target 5, room -20 passes because -20 > 5 is false. When
        // target equals start, both checks apply and room must equal target.
        if (targetTemp <= startTemp && roomTemp > targetTemp)
        {
            MessageBox.Show("The surrounding temperature must not be above the target temperature.");
            return;
        }
        if (targetTemp >= startTemp && roomTemp < targetTemp)
        {
            MessageBox.Show("The surrounding temperature must not be below the target temperature.");
            return;
        }

        button1.Text = "Stop";
        // Millimetres to metres for the solver, for example 180 becomes 0.18.
        double boxLength = ICEAPI.GetWeight(boxLengthBox.Text) * 0.001;
        double boxWidth = ICEAPI.GetWeight(boxWidthBox.Text) * 0.001;
        double boxHeight = ICEAPI.GetWeight(boxHeightBox.Text) * 0.001;
        double diameter = ICEAPI.GetWeight(cylinderDiameterBox.Text) * 0.001;
        double cylinderHeight = ICEAPI.GetWeight(cylinderHeightBox.Text) * 0.001;
        // A box container is built first and replaced by a cylinder only when the cylinder tab is
        // selected, so the box tab is the fallback.
        Container container = new Container(boxLength, boxWidth, boxHeight, materialCombo.SelectedItem.ToString(), false, "Container");
        if (tabControl1.SelectedTab == cylinderTabPage)
        {
            container = new Container(diameter, cylinderHeight, materialCombo.SelectedItem.ToString(), false, "Container");
        }
        RoomEnvironment room = new RoomEnvironment(roomTemp, environmentCombo.SelectedItem.ToString());
        IceCreamRecipe iceCreamRecipe = new IceCreamRecipe(recipe);

        // Grid index 0 gives 10 cells per axis, 1 gives 20 and 2 gives 30; 20 per axis means 8000
        // voxels.
        int xSteps = 10;
        int ySteps = 10;
        int zSteps = 10;
        if (gridCombo.SelectedIndex == 1)
        {
            xSteps = 20;
            ySteps = 20;
            zSteps = 20;
        }
        else if (gridCombo.SelectedIndex == 2)
        {
            xSteps = 30;
            ySteps = 30;
            zSteps = 30;
        }
        heatTransferViewer.xSteps = xSteps;
        heatTransferViewer.ySteps = ySteps;
        heatTransferViewer.zSteps = zSteps;
        heatTransferViewer.worldX = (float)container.XSize;
        heatTransferViewer.worldY = (float)container.YSize;
        heatTransferViewer.worldZ = (float)container.Height;

        // Hours to seconds; the default 2 becomes 7200.
        double duration = ICEAPI.GetWeight(durationBox.Text) * 60d * 60d;
        double scaleStart = ICEAPI.GetWeight(startTempBox.Text);
        double scaleRoom = ICEAPI.GetWeight(roomTempBox.Text);
        // These labels mark the two ends of the color scale, matching the range set in
        // OnSimulationStep.
        linerTempMaxLabel.Text = Math.Max(scaleStart, scaleRoom).ToString("0") + " °C";
        linerTempMinLabel.Text = Math.Min(scaleStart, scaleRoom).ToString("0") + " °C";

        isRunning = true;
        HeatIterative solver = new HeatIterative();
        // Blocks until the solver returns, with OnSimulationStep called on each step; the returned
        // grids replace those of any earlier run.
        simulatedGrids = solver.SimulateWithALGLIB(iceCreamRecipe, room, container, startTemp, targetTemp, xSteps, ySteps, zSteps, OnSimulationStep, duration, out simulatedSeconds);
        isRunning = false;
        button1.Text = "Start";
        // Moves the slider to its end so the view shows the last stored grid through
        // heatTransferSlider_ValueChanged.
        heatTransferSlider.Value = heatTransferSlider.Maximum;

        // Series 0 (red) plots the warmest voxel and series 1 the coldest against each grid's
        // timeStamp, using the same positive-volume filter as the live view.
        chart1.Series[0].Points.Clear();
        chart1.Series[1].Points.Clear();
        chart1.Series[0].LegendText = LTF.Max;
        chart1.Series[1].LegendText = LTF.Min;
        foreach (VoxelGrid grid in simulatedGrids)
        {
            double time = grid.timeStamp;
            double max = grid.Voxels.Where(v => v.VolumeFraction > 0d).Max(v => (float)v.Temperature);
            double min = grid.Voxels.Where(v => v.VolumeFraction > 0d).Min(v => (float)v.Temperature);
            chart1.Series[0].Points.AddXY(time, max);
            chart1.Series[1].Points.AddXY(time, min);
        }
    }

    private void heatTransferViewer_Paint(object sender, PaintEventArgs e)
    {
    }

    /// <summary>
    /// The viewer has no resize logic of its own here, so it is invalidated to redraw at the new
    /// size.
    /// </summary>
    private void HeatTransferForm_SizeChanged(object sender, EventArgs e)
    {
        heatTransferViewer.Invalidate();
    }

    /// <summary>
    /// Maps the slider's 0..Maximum range onto the stored grids and shows the selected one. With 51
    /// grids and Maximum 1000, scale is 0.05, so value 500 picks index 25 and 1000 picks index 50.
    /// </summary>
    private void heatTransferSlider_ValueChanged(object sender, EventArgs e)
    {
        if (simulatedGrids.Count == 0)
        {
            return;
        }
        float scale = (float)(simulatedGrids.Count - 1) / heatTransferSlider.Maximum;
        int index = (int)(heatTransferSlider.Value * scale);
        heatTransferViewer.Grid = simulatedGrids[index];
        minTemp = heatTransferViewer.Grid.Voxels.Where(v => v.VolumeFraction > 0d).Min(v => (float)v.Temperature);
        maxTemp = heatTransferViewer.Grid.Voxels.Where(v => v.VolumeFraction > 0d).Max(v => (float)v.Temperature);
        double startTemp = ICEAPI.GetWeight(startTempBox.Text);
        double roomTemp = ICEAPI.GetWeight(roomTempBox.Text);
        heatTransferViewer.TempColor.SetMinMax(Math.Min(startTemp, roomTemp), Math.Max(startTemp, roomTemp));
        minTempLabel.Text = minTemp.ToString(TemperatureFormat);
        maxTempLabel.Text = maxTemp.ToString(TemperatureFormat);
        // Time is interpolated from the slider fraction, not read from the grid: 500 of 1000 with
        // 7200 simulated seconds shows 01:00:00.
        float fraction = (float)heatTransferSlider.Value / heatTransferSlider.Maximum;
        TimeSpan time = new TimeSpan(0, 0, (int)(simulatedSeconds * fraction));
        timeLabel.Text = time.ToString(TimeFormat);
        timeLabel.Invalidate();
        minTempLabel.Invalidate();
        maxTempLabel.Invalidate();
        heatTransferViewer.Invalidate();
        thermometerPanel.Invalidate();
        Refresh();
    }

    /// <summary>
    /// Renders to an offscreen Skia surface, then snapshots it into a GDI+ Bitmap drawn at the
    /// panel origin. The triangle has red, green and blue corners at top-left, bottom-left and
    /// bottom-right, inset so the edges fit inside the panel.
    /// </summary>
    private void pnlPalette_Paint(object sender, PaintEventArgs e)
    {
        using (SKSurface surface = SKSurface.Create(new SKImageInfo(pnlPalette.Width, pnlPalette.Height)))
        {
            using (SKCanvas canvas = surface.Canvas)
            {
                canvas.Clear(SKColors.White);
                SKPoint[] points = new SKPoint[]
                {
                    new SKPoint(1f, 1f),
                    new SKPoint(1f, pnlPalette.Height - 5),
                    new SKPoint(pnlPalette.Width - 5, pnlPalette.Height - 5)
                };
                SKColor[] colors = new SKColor[] { SKColors.Red, SKColors.Green, SKColors.Blue };
                SKShader shader = CreateTriangleShader(points, colors);
                using (SKPaint paint = new SKPaint { Shader = shader, IsAntialias = true })
                {
                    using (SKPath path = new SKPath())
                    {
                        path.MoveTo(points[0]);
                        path.LineTo(points[1]);
                        path.LineTo(points[2]);
                        path.Close();
                        canvas.DrawPath(path, paint);
                        canvas.Flush();
                        using (SKImage image = surface.Snapshot())
                        {
                            using (Bitmap bitmap = image.ToBitmap())
                            {
                                e.Graphics.DrawImage(bitmap, 0, 0);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Compiles a runtime shader that blends three colors across a triangle using barycentric
    /// weights. d is the cross product of the two edges; b and c are the weights of p1 and p2, and
    /// a = 1 - b - c is the weight of p0. At coord = p0, b and c are 0, so the pixel is c0. Uniform
    /// names passed below must match those declared in the source.
    /// </summary>
    private SKShader CreateTriangleShader(SKPoint[] points, SKColor[] colors)
    {
        const string source = @"
uniform float2 p0;
uniform float2 p1;
uniform float2 p2;
uniform float4 c0;
uniform float4 c1;
uniform float4 c2;

half4 main(float2 coord) {
    float2 v0 = p1 - p0;
    float2 v1 = p2 - p0;
    float2 v2 = coord - p0;
    float d = v0.x * v1.y - v1.x * v0.y;
    float b = (v2.x * v1.y - v1.x * v2.y) / d;
    float c = (v0.x * v2.y - v2.x * v0.y) / d;
    float a = 1.0 - b - c;
    return half4(c0 * a + c1 * b + c2 * c);
}";
        string errors;
        SKRuntimeEffect effect = SKRuntimeEffect.CreateShader(source, out errors);
        if (effect == null)
        {
            // Compilation errors from Skia are included in the message; the exception reaches the
            // paint handler.
            throw new Exception("Shader compilation failed: " + errors);
        }
        SKRuntimeEffectUniforms uniforms = new SKRuntimeEffectUniforms(effect);
        uniforms.Add("p0", points[0]);
        uniforms.Add("p1", points[1]);
        uniforms.Add("p2", points[2]);
        // Colors are converted to float form to fill the float4 uniforms.
        uniforms.Add("c0", (SKColorF)colors[0]);
        uniforms.Add("c1", (SKColorF)colors[1]);
        uniforms.Add("c2", (SKColorF)colors[2]);
        return effect.ToShader(uniforms);
    }

    private void PnlPalette_DoubleClick(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Draws the thermometer overlay: a green line at the target temperature, plus a blue marker
    /// for minTemp and a red marker for maxTemp. Positions come from ICEAPI.Map with low and high
    /// taken from start and room temperature, sorted first so low is the smaller one.
    /// </summary>
    private void pnl_Paint(object sender, PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        double low = ICEAPI.GetWeight(startTempBox.Text);
        double high = ICEAPI.GetWeight(roomTempBox.Text);
        double target = ICEAPI.GetWeight(targetTempBox.Text);
        if (low > high)
        {
            double swap = low;
            low = high;
            high = swap;
        }
        double minPos = ICEAPI.Map(minTemp, low, high, 0d, 1d);
        double maxPos = ICEAPI.Map(maxTemp, low, high, 0d, 1d);
        double targetPos = ICEAPI.Map(target, low, high, 0d, 1d);
        // A 0..1 position maps to y = Height - 8 - pos * (Height - 18). For a 230-pixel panel, 0
        // gives y 222 and 1 gives y 10, leaving room for the marker's half-height of 5.
        int range = thermometerPanel.Height - 18;
        int minY = (int)(thermometerPanel.Height - 8 - minPos * range);
        int maxY = (int)(thermometerPanel.Height - 8 - maxPos * range);
        int targetY = (int)(thermometerPanel.Height - 8 - targetPos * range);
        using (Pen pen = new Pen(Color.Green, 2f))
        {
            e.Graphics.DrawLine(pen, 0, targetY, thermometerPanel.Width, targetY);
        }
        DrawFilledTriangle(e.Graphics, 3, minY, 15, 5, Color.Blue);
        DrawFilledTriangle(e.Graphics, 3, maxY, 15, 5, Color.Red);
    }

    /// <summary>
    /// The tip is at (x, y) and the base is dx to the right, spanning y - dy to y + dy, so the
    /// marker points left. With 3, y, 15, 5 the base lies at x 18.
    /// </summary>
    public void DrawFilledTriangle(Graphics graphics, int x, int y, int dx, int dy, Color c)
    {
        Point[] points = new Point[]
        {
            new Point(x, y),
            new Point(x + dx, y + dy),
            new Point(x + dx, y - dy)
        };
        using (Brush brush = new SolidBrush(c))
        {
            graphics.FillPolygon(brush, points);
        }
    }

    private void Dimension_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // The check itself is in ICEAPI.ValidateNumber; WinForms raises Validated, and so the
        // volume update, only when this handler does not cancel.
        ICEAPI.ValidateNumber(sender, e, null, null);
    }

    private void BoxDimension_Validated(object sender, EventArgs e)
    {
        UpdateVolumes();
    }

    /// <summary>
    /// Millimetres times 0.01 gives decimetres, so the product is in litres. For example, a 180 ×
    /// 100 × 60 box gives 1.8 × 1.0 × 0.6 = 1.08, shown as "1.1 l"; a 100 × 80 cylinder gives 0.25π
    /// × 0.8 ≈ 0.63, shown as "0.6 l".
    /// </summary>
    private void UpdateVolumes()
    {
        double length = ICEAPI.GetWeight(boxLengthBox.Text) * 0.01;
        double width = ICEAPI.GetWeight(boxWidthBox.Text) * 0.01;
        double height = ICEAPI.GetWeight(boxHeightBox.Text) * 0.01;
        double diameter = ICEAPI.GetWeight(cylinderDiameterBox.Text) * 0.01;
        double cylinderHeight = ICEAPI.GetWeight(cylinderHeightBox.Text) * 0.01;
        double radius = diameter * 0.5;
        boxVolumeLabel.Text = (length * width * height).ToString(TemperatureFormat) + " l";
        cylinderVolumeLabel.Text = (radius * radius * Math.PI * cylinderHeight).ToString(TemperatureFormat) + " l";
    }

    private void CylinderDimension_Validated(object sender, EventArgs e)
    {
        UpdateVolumes();
    }

    /// <summary>
    /// Preset sizes: indices 0 to 5 ("Cup" items) fill the cylinder fields and 6 to 10 ("Tray"
    /// items) fill the box fields, switching to the matching tab. Setting Text from code raises no
    /// Validating, so UpdateVolumes is called explicitly at the end.
    /// </summary>
    private void CbxRecipes_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (cbxRecipes.SelectedIndex < 0)
        {
            return;
        }
        switch (cbxRecipes.SelectedIndex)
        {
            case 0:
                cylinderDiameterBox.Text = "80";
                cylinderHeightBox.Text = "60";
                tabControl1.SelectedTab = cylinderTabPage;
                break;
            case 1:
                cylinderDiameterBox.Text = "100";
                cylinderHeightBox.Text = "80";
                tabControl1.SelectedTab = cylinderTabPage;
                break;
            case 2:
                cylinderDiameterBox.Text = "120";
                cylinderHeightBox.Text = "90";
                tabControl1.SelectedTab = cylinderTabPage;
                break;
            case 3:
                cylinderDiameterBox.Text = "80";
                cylinderHeightBox.Text = "100";
                tabControl1.SelectedTab = cylinderTabPage;
                break;
            case 4:
                cylinderDiameterBox.Text = "150";
                cylinderHeightBox.Text = "120";
                tabControl1.SelectedTab = cylinderTabPage;
                break;
            case 5:
                cylinderDiameterBox.Text = "200";
                cylinderHeightBox.Text = "150";
                tabControl1.SelectedTab = cylinderTabPage;
                break;
            case 6:
                boxLengthBox.Text = "180";
                boxWidthBox.Text = "100";
                boxHeightBox.Text = "60";
                tabControl1.SelectedTab = boxTabPage;
                break;
            case 7:
                boxLengthBox.Text = "200";
                boxWidthBox.Text = "110";
                boxHeightBox.Text = "60";
                tabControl1.SelectedTab = boxTabPage;
                break;
            case 8:
                boxLengthBox.Text = "250";
                boxWidthBox.Text = "150";
                boxHeightBox.Text = "80";
                tabControl1.SelectedTab = boxTabPage;
                break;
            case 9:
                boxLengthBox.Text = "300";
                boxWidthBox.Text = "100";
                boxHeightBox.Text = "70";
                tabControl1.SelectedTab = boxTabPage;
                break;
            case 10:
                boxLengthBox.Text = "350";
                boxWidthBox.Text = "220";
                boxHeightBox.Text = "90";
                tabControl1.SelectedTab = boxTabPage;
                break;
        }
        UpdateVolumes();
    }

    #region Designer

    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Disposes the components container when one exists, then the form and its controls through
    /// the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and lays out the controls and wires the handlers above: button1 Click, slider
    /// ValueChanged, Validating and Validated on the dimension boxes, Paint on thermometerPanel
    /// (pnl_Paint) and pnlPalette, and the form's Load and SizeChanged. Code reaches controls
    /// through these fields; the Name strings set here are not used by this class.
    /// </summary>
    private void InitializeComponent()
    {
        ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
        Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
        System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
        System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeatTransferForm));
        startTempBox = new System.Windows.Forms.TextBox();
        startTempLabel = new System.Windows.Forms.Label();
        startTempUnitLabel = new System.Windows.Forms.Label();
        targetTempUnitLabel = new System.Windows.Forms.Label();
        targetTempLabel = new System.Windows.Forms.Label();
        targetTempBox = new System.Windows.Forms.TextBox();
        roomTempUnitLabel = new System.Windows.Forms.Label();
        roomTempLabel = new System.Windows.Forms.Label();
        roomTempBox = new System.Windows.Forms.TextBox();
        groupBox1 = new System.Windows.Forms.GroupBox();
        tabControl1 = new System.Windows.Forms.TabControl();
        boxTabPage = new System.Windows.Forms.TabPage();
        boxVolumeLabel = new System.Windows.Forms.Label();
        boxVolumeCaption = new System.Windows.Forms.Label();
        boxHeightUnitLabel = new System.Windows.Forms.Label();
        boxHeightLabel = new System.Windows.Forms.Label();
        boxHeightBox = new System.Windows.Forms.TextBox();
        boxWidthUnitLabel = new System.Windows.Forms.Label();
        boxWidthLabel = new System.Windows.Forms.Label();
        boxWidthBox = new System.Windows.Forms.TextBox();
        boxLengthUnitLabel = new System.Windows.Forms.Label();
        boxLengthLabel = new System.Windows.Forms.Label();
        boxLengthBox = new System.Windows.Forms.TextBox();
        cylinderTabPage = new System.Windows.Forms.TabPage();
        cylinderVolumeLabel = new System.Windows.Forms.Label();
        cylinderVolumeCaption = new System.Windows.Forms.Label();
        cylinderHeightUnitLabel = new System.Windows.Forms.Label();
        cylinderHeightLabel = new System.Windows.Forms.Label();
        cylinderHeightBox = new System.Windows.Forms.TextBox();
        cylinderDiameterUnitLabel = new System.Windows.Forms.Label();
        cylinderDiameterLabel = new System.Windows.Forms.Label();
        cylinderDiameterBox = new System.Windows.Forms.TextBox();
        gridLabel = new System.Windows.Forms.Label();
        gridCombo = new System.Windows.Forms.ComboBox();
        durationLabel = new System.Windows.Forms.Label();
        durationBox = new System.Windows.Forms.TextBox();
        durationUnitLabel = new System.Windows.Forms.Label();
        fastMode = new System.Windows.Forms.CheckBox();
        heatTypeLabel = new System.Windows.Forms.Label();
        heatTypeCombo = new System.Windows.Forms.ComboBox();
        materialLabel = new System.Windows.Forms.Label();
        materialCombo = new System.Windows.Forms.ComboBox();
        environmentLabel = new System.Windows.Forms.Label();
        environmentCombo = new System.Windows.Forms.ComboBox();
        timeLabel = new System.Windows.Forms.Label();
        minTempLabel = new System.Windows.Forms.Label();
        maxTempLabel = new System.Windows.Forms.Label();
        button1 = new System.Windows.Forms.Button();
        heatTransferViewer = new VoxelRenderer.VoxelPanel();
        chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
        heatTransferSlider = new System.Windows.Forms.TrackBar();
        pictureBox1 = new System.Windows.Forms.PictureBox();
        linerTempMaxLabel = new System.Windows.Forms.Label();
        linerTempMinLabel = new System.Windows.Forms.Label();
        pnlPalette = new System.Windows.Forms.Panel();
        thermometerPanel = new System.Windows.Forms.Panel();
        resultsTabControl = new System.Windows.Forms.TabControl();
        viewTabPage = new System.Windows.Forms.TabPage();
        chartTabPage = new System.Windows.Forms.TabPage();
        recipeLabel = new System.Windows.Forms.Label();
        cbxRecipes = new System.Windows.Forms.ComboBox();
        groupBox1.SuspendLayout();
        tabControl1.SuspendLayout();
        boxTabPage.SuspendLayout();
        cylinderTabPage.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)chart1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)heatTransferSlider).BeginInit();
        ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
        resultsTabControl.SuspendLayout();
        viewTabPage.SuspendLayout();
        chartTabPage.SuspendLayout();
        SuspendLayout();
        // 
        // startTempBox
        // 
        startTempBox.Location = new System.Drawing.Point(6, 32);
        startTempBox.Name = "InnerD";
        startTempBox.Size = new System.Drawing.Size(66, 20);
        startTempBox.TabIndex = 0;
        startTempBox.Text = "10";
        // 
        // startTempLabel
        // 
        startTempLabel.AutoSize = true;
        startTempLabel.Location = new System.Drawing.Point(6, 16);
        startTempLabel.Name = "label2";
        startTempLabel.Size = new System.Drawing.Size(31, 13);
        startTempLabel.TabIndex = 1;
        startTempLabel.Text = "D, mm";
        // 
        // startTempUnitLabel
        // 
        startTempUnitLabel.AutoSize = true;
        startTempUnitLabel.Location = new System.Drawing.Point(76, 36);
        startTempUnitLabel.Name = "label3";
        startTempUnitLabel.Size = new System.Drawing.Size(18, 13);
        startTempUnitLabel.TabIndex = 2;
        startTempUnitLabel.Text = "mm";
        // 
        // targetTempUnitLabel
        // 
        targetTempUnitLabel.AutoSize = true;
        targetTempUnitLabel.Location = new System.Drawing.Point(76, 78);
        targetTempUnitLabel.Name = "label5";
        targetTempUnitLabel.Size = new System.Drawing.Size(18, 13);
        targetTempUnitLabel.TabIndex = 5;
        targetTempUnitLabel.Text = "mm";
        // 
        // targetTempLabel
        // 
        targetTempLabel.AutoSize = true;
        targetTempLabel.Location = new System.Drawing.Point(6, 58);
        targetTempLabel.Name = "label7";
        targetTempLabel.Size = new System.Drawing.Size(38, 13);
        targetTempLabel.TabIndex = 4;
        targetTempLabel.Text = "Height,";
        // 
        // targetTempBox
        // 
        targetTempBox.Location = new System.Drawing.Point(6, 74);
        targetTempBox.Name = "InnerH";
        targetTempBox.Size = new System.Drawing.Size(66, 20);
        targetTempBox.TabIndex = 1;
        targetTempBox.Text = "5";
        // 
        // roomTempUnitLabel
        // 
        roomTempUnitLabel.AutoSize = true;
        roomTempUnitLabel.Location = new System.Drawing.Point(76, 123);
        roomTempUnitLabel.Name = "label8";
        roomTempUnitLabel.Size = new System.Drawing.Size(18, 13);
        roomTempUnitLabel.TabIndex = 8;
        roomTempUnitLabel.Text = "mm";
        // 
        // roomTempLabel
        // 
        roomTempLabel.AutoSize = true;
        roomTempLabel.Location = new System.Drawing.Point(6, 101);
        roomTempLabel.Name = "label1";
        roomTempLabel.Size = new System.Drawing.Size(45, 13);
        roomTempLabel.TabIndex = 7;
        roomTempLabel.Text = "Height, ";
        // 
        // roomTempBox
        // 
        roomTempBox.Location = new System.Drawing.Point(6, 119);
        roomTempBox.Name = "Temp";
        roomTempBox.Size = new System.Drawing.Size(66, 20);
        roomTempBox.TabIndex = 2;
        roomTempBox.Text = "-20";
        // 
        // groupBox1
        // 
        groupBox1.Controls.Add(recipeLabel);
        groupBox1.Controls.Add(cbxRecipes);
        groupBox1.Controls.Add(tabControl1);
        groupBox1.Controls.Add(gridLabel);
        groupBox1.Controls.Add(gridCombo);
        groupBox1.Controls.Add(durationLabel);
        groupBox1.Controls.Add(durationBox);
        groupBox1.Controls.Add(durationUnitLabel);
        groupBox1.Controls.Add(startTempLabel);
        groupBox1.Controls.Add(roomTempUnitLabel);
        groupBox1.Controls.Add(fastMode);
        groupBox1.Controls.Add(startTempBox);
        groupBox1.Controls.Add(heatTypeLabel);
        groupBox1.Controls.Add(roomTempLabel);
        groupBox1.Controls.Add(heatTypeCombo);
        groupBox1.Controls.Add(startTempUnitLabel);
        groupBox1.Controls.Add(materialLabel);
        groupBox1.Controls.Add(roomTempBox);
        groupBox1.Controls.Add(materialCombo);
        groupBox1.Controls.Add(targetTempBox);
        groupBox1.Controls.Add(targetTempUnitLabel);
        groupBox1.Controls.Add(environmentLabel);
        groupBox1.Controls.Add(targetTempLabel);
        groupBox1.Controls.Add(environmentCombo);
        groupBox1.Location = new System.Drawing.Point(12, 12);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new System.Drawing.Size(217, 543);
        groupBox1.TabIndex = 11;
        groupBox1.TabStop = false;
        groupBox1.Text = "Data";
        // 
        // tabControl1
        // 
        tabControl1.Controls.Add(boxTabPage);
        tabControl1.Controls.Add(cylinderTabPage);
        tabControl1.Location = new System.Drawing.Point(6, 363);
        tabControl1.Name = "tabControl1";
        tabControl1.SelectedIndex = 0;
        tabControl1.Size = new System.Drawing.Size(205, 174);
        tabControl1.TabIndex = 9;
        // 
        // boxTabPage
        // 
        boxTabPage.Controls.Add(boxVolumeLabel);
        boxTabPage.Controls.Add(boxVolumeCaption);
        boxTabPage.Controls.Add(boxHeightUnitLabel);
        boxTabPage.Controls.Add(boxHeightLabel);
        boxTabPage.Controls.Add(boxHeightBox);
        boxTabPage.Controls.Add(boxWidthUnitLabel);
        boxTabPage.Controls.Add(boxWidthLabel);
        boxTabPage.Controls.Add(boxWidthBox);
        boxTabPage.Controls.Add(boxLengthUnitLabel);
        boxTabPage.Controls.Add(boxLengthLabel);
        boxTabPage.Controls.Add(boxLengthBox);
        boxTabPage.Location = new System.Drawing.Point(4, 22);
        boxTabPage.Name = "tabPage1";
        boxTabPage.Padding = new System.Windows.Forms.Padding(3);
        boxTabPage.Size = new System.Drawing.Size(197, 148);
        boxTabPage.TabIndex = 0;
        boxTabPage.Text = "Bowl";
        boxTabPage.UseVisualStyleBackColor = true;
        // 
        // boxVolumeLabel
        // 
        boxVolumeLabel.AutoSize = true;
        boxVolumeLabel.Location = new System.Drawing.Point(124, 23);
        boxVolumeLabel.Name = "label26";
        boxVolumeLabel.Size = new System.Drawing.Size(41, 13);
        boxVolumeLabel.TabIndex = 19;
        boxVolumeLabel.Text = "label31";
        // 
        // boxVolumeCaption
        // 
        boxVolumeCaption.AutoSize = true;
        boxVolumeCaption.Location = new System.Drawing.Point(124, 7);
        boxVolumeCaption.Name = "label27";
        boxVolumeCaption.Size = new System.Drawing.Size(42, 13);
        boxVolumeCaption.TabIndex = 18;
        boxVolumeCaption.Text = "Volume";
        // 
        // boxHeightUnitLabel
        // 
        boxHeightUnitLabel.AutoSize = true;
        boxHeightUnitLabel.Location = new System.Drawing.Point(76, 111);
        boxHeightUnitLabel.Name = "label28";
        boxHeightUnitLabel.Size = new System.Drawing.Size(23, 13);
        boxHeightUnitLabel.TabIndex = 17;
        boxHeightUnitLabel.Text = "mm";
        // 
        // boxHeightLabel
        // 
        boxHeightLabel.AutoSize = true;
        boxHeightLabel.Location = new System.Drawing.Point(6, 91);
        boxHeightLabel.Name = "label29";
        boxHeightLabel.Size = new System.Drawing.Size(14, 13);
        boxHeightLabel.TabIndex = 16;
        boxHeightLabel.Text = "H";
        // 
        // boxHeightBox
        // 
        boxHeightBox.Location = new System.Drawing.Point(6, 107);
        boxHeightBox.Name = "textHeight";
        boxHeightBox.Size = new System.Drawing.Size(66, 20);
        boxHeightBox.TabIndex = 15;
        boxHeightBox.Text = "20";
        boxHeightBox.Validating += Dimension_Validating;
        boxHeightBox.Validated += BoxDimension_Validated;
        // 
        // boxWidthUnitLabel
        // 
        boxWidthUnitLabel.AutoSize = true;
        boxWidthUnitLabel.Location = new System.Drawing.Point(76, 67);
        boxWidthUnitLabel.Name = "label30";
        boxWidthUnitLabel.Size = new System.Drawing.Size(23, 13);
        boxWidthUnitLabel.TabIndex = 14;
        boxWidthUnitLabel.Text = "mm";
        // 
        // boxWidthLabel
        // 
        boxWidthLabel.AutoSize = true;
        boxWidthLabel.Location = new System.Drawing.Point(6, 47);
        boxWidthLabel.Name = "label32";
        boxWidthLabel.Size = new System.Drawing.Size(14, 13);
        boxWidthLabel.TabIndex = 13;
        boxWidthLabel.Text = "W";
        // 
        // boxWidthBox
        // 
        boxWidthBox.Location = new System.Drawing.Point(6, 63);
        boxWidthBox.Name = "FreezerTemp";
        boxWidthBox.Size = new System.Drawing.Size(66, 20);
        boxWidthBox.TabIndex = 12;
        boxWidthBox.Text = "20";
        boxWidthBox.Validating += Dimension_Validating;
        boxWidthBox.Validated += BoxDimension_Validated;
        // 
        // boxLengthUnitLabel
        // 
        boxLengthUnitLabel.AutoSize = true;
        boxLengthUnitLabel.Location = new System.Drawing.Point(76, 27);
        boxLengthUnitLabel.Name = "label33";
        boxLengthUnitLabel.Size = new System.Drawing.Size(23, 13);
        boxLengthUnitLabel.TabIndex = 11;
        boxLengthUnitLabel.Text = "mm";
        // 
        // boxLengthLabel
        // 
        boxLengthLabel.AutoSize = true;
        boxLengthLabel.Location = new System.Drawing.Point(6, 7);
        boxLengthLabel.Name = "label34";
        boxLengthLabel.Size = new System.Drawing.Size(14, 13);
        boxLengthLabel.TabIndex = 10;
        boxLengthLabel.Text = "L";
        // 
        // boxLengthBox
        // 
        boxLengthBox.Location = new System.Drawing.Point(6, 23);
        boxLengthBox.Name = "textMat";
        boxLengthBox.Size = new System.Drawing.Size(66, 20);
        boxLengthBox.TabIndex = 9;
        boxLengthBox.Text = "20";
        boxLengthBox.Validating += Dimension_Validating;
        boxLengthBox.Validated += BoxDimension_Validated;
        // 
        // cylinderTabPage
        // 
        cylinderTabPage.Controls.Add(cylinderVolumeLabel);
        cylinderTabPage.Controls.Add(cylinderVolumeCaption);
        cylinderTabPage.Controls.Add(cylinderHeightUnitLabel);
        cylinderTabPage.Controls.Add(cylinderHeightLabel);
        cylinderTabPage.Controls.Add(cylinderHeightBox);
        cylinderTabPage.Controls.Add(cylinderDiameterUnitLabel);
        cylinderTabPage.Controls.Add(cylinderDiameterLabel);
        cylinderTabPage.Controls.Add(cylinderDiameterBox);
        cylinderTabPage.Location = new System.Drawing.Point(4, 22);
        cylinderTabPage.Name = "tabPage3";
        cylinderTabPage.Padding = new System.Windows.Forms.Padding(3);
        cylinderTabPage.Size = new System.Drawing.Size(197, 148);
        cylinderTabPage.TabIndex = 1;
        cylinderTabPage.Text = "Liquids";
        cylinderTabPage.UseVisualStyleBackColor = true;
        // 
        // cylinderVolumeLabel
        // 
        cylinderVolumeLabel.AutoSize = true;
        cylinderVolumeLabel.Location = new System.Drawing.Point(124, 23);
        cylinderVolumeLabel.Name = "label35";
        cylinderVolumeLabel.Size = new System.Drawing.Size(41, 13);
        cylinderVolumeLabel.TabIndex = 28;
        cylinderVolumeLabel.Text = "label31";
        // 
        // cylinderVolumeCaption
        // 
        cylinderVolumeCaption.AutoSize = true;
        cylinderVolumeCaption.Location = new System.Drawing.Point(124, 7);
        cylinderVolumeCaption.Name = "label36";
        cylinderVolumeCaption.Size = new System.Drawing.Size(42, 13);
        cylinderVolumeCaption.TabIndex = 27;
        cylinderVolumeCaption.Text = "Volume";
        // 
        // cylinderHeightUnitLabel
        // 
        cylinderHeightUnitLabel.AutoSize = true;
        cylinderHeightUnitLabel.Location = new System.Drawing.Point(76, 67);
        cylinderHeightUnitLabel.Name = "label37";
        cylinderHeightUnitLabel.Size = new System.Drawing.Size(23, 13);
        cylinderHeightUnitLabel.TabIndex = 26;
        cylinderHeightUnitLabel.Text = "mm";
        // 
        // cylinderHeightLabel
        // 
        cylinderHeightLabel.AutoSize = true;
        cylinderHeightLabel.Location = new System.Drawing.Point(6, 47);
        cylinderHeightLabel.Name = "label38";
        cylinderHeightLabel.Size = new System.Drawing.Size(14, 13);
        cylinderHeightLabel.TabIndex = 25;
        cylinderHeightLabel.Text = "H";
        // 
        // cylinderHeightBox
        // 
        cylinderHeightBox.Location = new System.Drawing.Point(6, 63);
        cylinderHeightBox.Name = "textCylinderHeight";
        cylinderHeightBox.Size = new System.Drawing.Size(66, 20);
        cylinderHeightBox.TabIndex = 24;
        cylinderHeightBox.Text = "60";
        cylinderHeightBox.Validating += Dimension_Validating;
        cylinderHeightBox.Validated += CylinderDimension_Validated;
        // 
        // cylinderDiameterUnitLabel
        // 
        cylinderDiameterUnitLabel.AutoSize = true;
        cylinderDiameterUnitLabel.Location = new System.Drawing.Point(76, 27);
        cylinderDiameterUnitLabel.Name = "label39";
        cylinderDiameterUnitLabel.Size = new System.Drawing.Size(23, 13);
        cylinderDiameterUnitLabel.TabIndex = 20;
        cylinderDiameterUnitLabel.Text = "mm";
        // 
        // cylinderDiameterLabel
        // 
        cylinderDiameterLabel.AutoSize = true;
        cylinderDiameterLabel.Location = new System.Drawing.Point(6, 7);
        cylinderDiameterLabel.Name = "label40";
        cylinderDiameterLabel.Size = new System.Drawing.Size(49, 13);
        cylinderDiameterLabel.TabIndex = 19;
        cylinderDiameterLabel.Text = "Diameter";
        // 
        // cylinderDiameterBox
        // 
        cylinderDiameterBox.Location = new System.Drawing.Point(6, 23);
        cylinderDiameterBox.Name = "Diameter";
        cylinderDiameterBox.Size = new System.Drawing.Size(66, 20);
        cylinderDiameterBox.TabIndex = 18;
        cylinderDiameterBox.Text = "20";
        cylinderDiameterBox.Validating += Dimension_Validating;
        cylinderDiameterBox.Validated += CylinderDimension_Validated;
        // 
        // gridLabel
        // 
        gridLabel.AutoSize = true;
        gridLabel.Location = new System.Drawing.Point(6, 236);
        gridLabel.Name = "label18";
        gridLabel.Size = new System.Drawing.Size(26, 13);
        gridLabel.TabIndex = 13;
        gridLabel.Text = "Size";
        // 
        // gridCombo
        // 
        gridCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        gridCombo.FormattingEnabled = true;
        gridCombo.Items.AddRange(new object[] { "Coarse", "Medium", "Fine" });
        gridCombo.Location = new System.Drawing.Point(6, 252);
        gridCombo.Name = "cbxGrid";
        gridCombo.Size = new System.Drawing.Size(121, 21);
        gridCombo.TabIndex = 8;
        // 
        // durationLabel
        // 
        durationLabel.AutoSize = true;
        durationLabel.Location = new System.Drawing.Point(6, 192);
        durationLabel.Name = "label22";
        durationLabel.Size = new System.Drawing.Size(49, 13);
        durationLabel.TabIndex = 10;
        durationLabel.Text = "Duration";
        // 
        // durationBox
        // 
        durationBox.Location = new System.Drawing.Point(6, 208);
        durationBox.Name = "txtDuration";
        durationBox.Size = new System.Drawing.Size(66, 20);
        durationBox.TabIndex = 7;
        durationBox.Text = "2";
        // 
        // durationUnitLabel
        // 
        durationUnitLabel.AutoSize = true;
        durationUnitLabel.Location = new System.Drawing.Point(76, 212);
        durationUnitLabel.Name = "label23";
        durationUnitLabel.Size = new System.Drawing.Size(33, 13);
        durationUnitLabel.TabIndex = 11;
        durationUnitLabel.Text = "hours";
        // 
        // fastMode
        // 
        fastMode.AutoSize = true;
        fastMode.Location = new System.Drawing.Point(115, 56);
        fastMode.Name = "fastMode";
        fastMode.Size = new System.Drawing.Size(70, 17);
        fastMode.TabIndex = 6;
        fastMode.Text = "Fast";
        fastMode.UseVisualStyleBackColor = true;
        fastMode.Visible = false;
        // 
        // heatTypeLabel
        // 
        heatTypeLabel.AutoSize = true;
        heatTypeLabel.Location = new System.Drawing.Point(115, 13);
        heatTypeLabel.Name = "label4";
        heatTypeLabel.Size = new System.Drawing.Size(78, 13);
        heatTypeLabel.TabIndex = 6;
        heatTypeLabel.Text = "Types";
        heatTypeLabel.Visible = false;
        // 
        // heatTypeCombo
        // 
        heatTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        heatTypeCombo.FormattingEnabled = true;
        heatTypeCombo.Items.AddRange(new object[] { "Air", "Contact" });
        heatTypeCombo.Location = new System.Drawing.Point(115, 29);
        heatTypeCombo.Name = "cbxHeatType";
        heatTypeCombo.Size = new System.Drawing.Size(121, 21);
        heatTypeCombo.TabIndex = 5;
        heatTypeCombo.Visible = false;
        // 
        // materialLabel
        // 
        materialLabel.AutoSize = true;
        materialLabel.Location = new System.Drawing.Point(6, 280);
        materialLabel.Name = "label17";
        materialLabel.Size = new System.Drawing.Size(91, 13);
        materialLabel.TabIndex = 4;
        materialLabel.Text = "Heat Transfer of";
        // 
        // materialCombo
        // 
        materialCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        materialCombo.FormattingEnabled = true;
        materialCombo.Items.AddRange(new object[] { "Plastic", "Glass", "Steel" });
        materialCombo.Location = new System.Drawing.Point(6, 296);
        materialCombo.Name = "cbxMaterial";
        materialCombo.Size = new System.Drawing.Size(121, 21);
        materialCombo.TabIndex = 4;
        // 
        // environmentLabel
        // 
        environmentLabel.AutoSize = true;
        environmentLabel.Location = new System.Drawing.Point(6, 148);
        environmentLabel.Name = "label16";
        environmentLabel.Size = new System.Drawing.Size(41, 13);
        environmentLabel.TabIndex = 1;
        environmentLabel.Text = "Recipe";
        // 
        // environmentCombo
        // 
        environmentCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        environmentCombo.FormattingEnabled = true;
        environmentCombo.Items.AddRange(new object[] { "Still air", "Light draft", "Fan" });
        environmentCombo.Location = new System.Drawing.Point(6, 164);
        environmentCombo.Name = "cbxEnvironment";
        environmentCombo.Size = new System.Drawing.Size(121, 21);
        environmentCombo.TabIndex = 3;
        // 
        // timeLabel
        // 
        timeLabel.AutoSize = true;
        timeLabel.Location = new System.Drawing.Point(237, 13);
        timeLabel.Name = "label6";
        timeLabel.Size = new System.Drawing.Size(41, 13);
        timeLabel.TabIndex = 15;
        timeLabel.Text = "label6";
        // 
        // minTempLabel
        // 
        minTempLabel.AutoSize = true;
        minTempLabel.Location = new System.Drawing.Point(237, 57);
        minTempLabel.Name = "label10";
        minTempLabel.Size = new System.Drawing.Size(41, 13);
        minTempLabel.TabIndex = 16;
        minTempLabel.Text = "label10";
        // 
        // maxTempLabel
        // 
        maxTempLabel.AutoSize = true;
        maxTempLabel.Location = new System.Drawing.Point(237, 41);
        maxTempLabel.Name = "label9";
        maxTempLabel.Size = new System.Drawing.Size(41, 13);
        maxTempLabel.TabIndex = 17;
        maxTempLabel.Text = "label9";
        // 
        // button1
        // 
        button1.Location = new System.Drawing.Point(12, 561);
        button1.Name = "button1";
        button1.Size = new System.Drawing.Size(217, 23);
        button1.TabIndex = 0;
        button1.Text = "Start";
        button1.UseVisualStyleBackColor = true;
        button1.Click += button1_Click;
        // 
        // heatTransferViewer
        // 
        heatTransferViewer.BackColor = System.Drawing.Color.White;
        heatTransferViewer.Dock = System.Windows.Forms.DockStyle.Fill;
        heatTransferViewer.Location = new System.Drawing.Point(3, 3);
        heatTransferViewer.Name = "panel1";
        heatTransferViewer.Size = new System.Drawing.Size(690, 515);
        heatTransferViewer.TabIndex = 19;
        heatTransferViewer.Paint += heatTransferViewer_Paint;
        // 
        // chart1
        // 
        chartArea1.AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
        chartArea1.AxisX.Minimum = 0d;
        chartArea1.AxisY.IsStartedFromZero = false;
        chartArea1.Name = "ChartArea1";
        chart1.ChartAreas.Add(chartArea1);
        chart1.Dock = System.Windows.Forms.DockStyle.Fill;
        legend1.Name = "Legend1";
        chart1.Legends.Add(legend1);
        chart1.Location = new System.Drawing.Point(3, 3);
        chart1.Name = "chart1";
        chart1.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.Bright;
        series1.ChartArea = "ChartArea1";
        series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
        series1.Color = System.Drawing.Color.Red;
        series1.Legend = "Legend1";
        series1.Name = "Series1";
        series2.ChartArea = "ChartArea1";
        series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
        series2.Legend = "Legend1";
        series2.Name = "Series2";
        chart1.Series.Add(series1);
        chart1.Series.Add(series2);
        chart1.Size = new System.Drawing.Size(690, 474);
        chart1.TabIndex = 0;
        chart1.Text = "chart1";
        // 
        // heatTransferSlider
        // 
        heatTransferSlider.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        heatTransferSlider.LargeChange = 100;
        heatTransferSlider.Location = new System.Drawing.Point(327, 555);
        heatTransferSlider.Maximum = 1000;
        heatTransferSlider.Name = "trackBar1";
        heatTransferSlider.Size = new System.Drawing.Size(708, 45);
        heatTransferSlider.SmallChange = 10;
        heatTransferSlider.TabIndex = 20;
        heatTransferSlider.TickFrequency = 10;
        heatTransferSlider.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
        heatTransferSlider.ValueChanged += heatTransferSlider_ValueChanged;
        // 
        // pictureBox1
        // 
        pictureBox1.Image = (System.Drawing.Image)resources.GetObject("pictureBox1.Image");
        pictureBox1.Location = new System.Drawing.Point(276, 95);
        pictureBox1.Name = "pictureBox1";
        pictureBox1.Size = new System.Drawing.Size(29, 230);
        pictureBox1.TabIndex = 21;
        pictureBox1.TabStop = false;
        // 
        // linerTempMaxLabel
        // 
        linerTempMaxLabel.Location = new System.Drawing.Point(230, 98);
        linerTempMaxLabel.Name = "label24";
        linerTempMaxLabel.Size = new System.Drawing.Size(48, 13);
        linerTempMaxLabel.TabIndex = 22;
        linerTempMaxLabel.Text = "label24";
        linerTempMaxLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // linerTempMinLabel
        // 
        linerTempMinLabel.Location = new System.Drawing.Point(229, 309);
        linerTempMinLabel.Name = "label25";
        linerTempMinLabel.Size = new System.Drawing.Size(49, 13);
        linerTempMinLabel.TabIndex = 23;
        linerTempMinLabel.Text = "label23";
        linerTempMinLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // pnlPalette
        // 
        pnlPalette.Location = new System.Drawing.Point(243, 401);
        pnlPalette.Name = "pnlPalette";
        pnlPalette.Size = new System.Drawing.Size(62, 43);
        pnlPalette.TabIndex = 24;
        pnlPalette.Visible = false;
        pnlPalette.Paint += pnlPalette_Paint;
        pnlPalette.DoubleClick += PnlPalette_DoubleClick;
        // 
        // thermometerPanel
        // 
        thermometerPanel.Location = new System.Drawing.Point(303, 95);
        thermometerPanel.Name = "pnl";
        thermometerPanel.Size = new System.Drawing.Size(22, 230);
        thermometerPanel.TabIndex = 25;
        thermometerPanel.Paint += pnl_Paint;
        // 
        // resultsTabControl
        // 
        resultsTabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        resultsTabControl.Controls.Add(viewTabPage);
        resultsTabControl.Controls.Add(chartTabPage);
        resultsTabControl.Location = new System.Drawing.Point(331, 12);
        resultsTabControl.Name = "tabControl2";
        resultsTabControl.SelectedIndex = 0;
        resultsTabControl.Size = new System.Drawing.Size(704, 547);
        resultsTabControl.TabIndex = 26;
        // 
        // viewTabPage
        // 
        viewTabPage.Controls.Add(heatTransferViewer);
        viewTabPage.Location = new System.Drawing.Point(4, 22);
        viewTabPage.Name = "tabPage2";
        viewTabPage.Padding = new System.Windows.Forms.Padding(3);
        viewTabPage.Size = new System.Drawing.Size(696, 521);
        viewTabPage.TabIndex = 0;
        viewTabPage.Text = "Simulation";
        viewTabPage.UseVisualStyleBackColor = true;
        // 
        // chartTabPage
        // 
        chartTabPage.Controls.Add(chart1);
        chartTabPage.Location = new System.Drawing.Point(4, 22);
        chartTabPage.Name = "tabPage4";
        chartTabPage.Padding = new System.Windows.Forms.Padding(3);
        chartTabPage.Size = new System.Drawing.Size(696, 480);
        chartTabPage.TabIndex = 1;
        chartTabPage.Text = "Results";
        chartTabPage.UseVisualStyleBackColor = true;
        // 
        // recipeLabel
        // 
        recipeLabel.AutoSize = true;
        recipeLabel.Location = new System.Drawing.Point(6, 320);
        recipeLabel.Name = "label31";
        recipeLabel.Size = new System.Drawing.Size(57, 13);
        recipeLabel.TabIndex = 14;
        recipeLabel.Text = "label1";
        // 
        // cbxRecipes
        // 
        cbxRecipes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        cbxRecipes.FormattingEnabled = true;
        cbxRecipes.Items.AddRange(new object[] { "Cup 1", "Cup 2", "Cup 3", "Cup 4", "Cup 5", "Cup 6", "Tray 1", "Tray 2", "Tray 3", "Tray 4", "Tray 5" });
        cbxRecipes.Location = new System.Drawing.Point(6, 336);
        cbxRecipes.Name = "cbxRecipes";
        cbxRecipes.Size = new System.Drawing.Size(121, 21);
        cbxRecipes.TabIndex = 15;
        cbxRecipes.SelectedIndexChanged += CbxRecipes_SelectedIndexChanged;
        // 
        // HeatTransferForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(1047, 596);
        Controls.Add(resultsTabControl);
        Controls.Add(thermometerPanel);
        Controls.Add(pnlPalette);
        Controls.Add(linerTempMinLabel);
        Controls.Add(linerTempMaxLabel);
        Controls.Add(pictureBox1);
        Controls.Add(heatTransferSlider);
        Controls.Add(button1);
        Controls.Add(maxTempLabel);
        Controls.Add(minTempLabel);
        Controls.Add(timeLabel);
        Controls.Add(groupBox1);
        Name = "HeatTransferForm";
        Text = "Heat Transfer Simulation";
        Load += HeatTransferForm_Load;
        SizeChanged += HeatTransferForm_SizeChanged;
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        tabControl1.ResumeLayout(false);
        boxTabPage.ResumeLayout(false);
        boxTabPage.PerformLayout();
        cylinderTabPage.ResumeLayout(false);
        cylinderTabPage.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)chart1).EndInit();
        ((System.ComponentModel.ISupportInitialize)heatTransferSlider).EndInit();
        ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
        resultsTabControl.ResumeLayout(false);
        viewTabPage.ResumeLayout(false);
        chartTabPage.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    private TextBox startTempBox;
    private Label startTempLabel;
    private Label startTempUnitLabel;
    private Label targetTempUnitLabel;
    private Label targetTempLabel;
    private TextBox targetTempBox;
    private Label roomTempUnitLabel;
    private Label roomTempLabel;
    private TextBox roomTempBox;
    private GroupBox groupBox1;
    private Label environmentLabel;
    private ComboBox environmentCombo;
    private Label timeLabel;
    private Label minTempLabel;
    private Label maxTempLabel;
    private ComboBox materialCombo;
    private System.Windows.Forms.Label heatTypeLabel;
    private System.Windows.Forms.ComboBox heatTypeCombo;
    private Label materialLabel;
    private System.Windows.Forms.CheckBox fastMode;
    private System.Windows.Forms.Button button1;
    /// <summary>
    /// Voxel view that OnSimulationStep and the slider handler feed with grid, dimensions and color
    /// range.
    /// </summary>
    private VoxelRenderer.VoxelPanel heatTransferViewer;
    /// <summary>
    /// Maximum is 1000 in the designer; heatTransferSlider_ValueChanged scales that range to the
    /// stored grid count.
    /// </summary>
    private TrackBar heatTransferSlider;
    private Label gridLabel;
    private ComboBox gridCombo;
    private Label durationLabel;
    private TextBox durationBox;
    private Label durationUnitLabel;
    private TabControl tabControl1;
    private TabPage boxTabPage;
    private Label boxHeightUnitLabel;
    private Label boxHeightLabel;
    private TextBox boxHeightBox;
    private Label boxWidthUnitLabel;
    private Label boxWidthLabel;
    private TextBox boxWidthBox;
    private Label boxLengthUnitLabel;
    private Label boxLengthLabel;
    private TextBox boxLengthBox;
    private TabPage cylinderTabPage;
    private Label cylinderHeightUnitLabel;
    private Label cylinderHeightLabel;
    private TextBox cylinderHeightBox;
    private Label cylinderDiameterUnitLabel;
    private Label cylinderDiameterLabel;
    private TextBox cylinderDiameterBox;
    private PictureBox pictureBox1;
    private Label linerTempMaxLabel;
    private Label linerTempMinLabel;
    private Panel pnlPalette;
    /// <summary>
    /// Painted by pnl_Paint from minTemp, maxTemp and the target text.
    /// </summary>
    private Panel thermometerPanel;
    private Label boxVolumeLabel;
    private Label boxVolumeCaption;
    private Label cylinderVolumeLabel;
    private Label cylinderVolumeCaption;
    private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
    private TabControl resultsTabControl;
    private TabPage viewTabPage;
    private TabPage chartTabPage;
    private Label recipeLabel;
    private ComboBox cbxRecipes;

    #endregion
}

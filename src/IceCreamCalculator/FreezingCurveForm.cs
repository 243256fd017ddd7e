/*
 * Shows a modal dialog that charts a recipe's freezing and hardness curves against frozen-water
 * percentage, optionally overlaid with a second recipe, and lists the same values per degree in a
 * list box. Apply builds the form, and the constructor seeds the text boxes from the shared
 * ICCForm settings and calls _FillForm. _FillForm clears the chart series and rebuilds them from
 * the check boxes. Each text box edit writes its ICCForm setting, then runs _recipe.Calc() and
 * _FillForm in that order. The export, image and print buttons reuse the per-degree table or the
 * drawn chart.
 */
using ExportToExcel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace IceCreamCalculator
{
    /// <summary>
    /// Reads and writes static ICCForm settings, so changes made here persist after the dialog
    /// closes.
    /// </summary>
    public class FreezingCurveForm : Form
    {
        /// <summary>
        /// Recipe being charted; the text box handlers call its Calc() before redrawing.
        /// </summary>
        Recipe _recipe;
        /// <summary>
        /// Optional second recipe; when null, _FillForm removes the two comparison series from the
        /// chart.
        /// </summary>
        Recipe _compare;
        /// <summary>
        /// Screen capture made by printButton_Click and drawn by printDocument_PrintPage, so it
        /// must be set before the preview asks for a page.
        /// </summary>
        Bitmap _printBitmap;
        System.ComponentModel.IContainer components;
        System.Windows.Forms.DataVisualization.Charting.Chart chart;
        ListBox listBox;
        Button dumpButton;
        Button printButton;
        PrintPreviewDialog printPreviewDialog;
        PrintDocument printDocument;
        Panel optionsPanel;
        Panel exportPanel;
        TextBox iceCreamTextBox;
        Label iceCreamLabel;
        TextBox gelatoTextBox;
        Label gelatoLabel;
        Label showLabel;
        CheckBox freezingCurve2CheckBox;
        CheckBox freezingCurve3CheckBox;
        CheckBox freezingCurveCheckBox;
        CheckBox hardnessCheckBox;
        CheckBox gelatoCheckBox;
        CheckBox iceCreamCheckBox;
        Button textExportButton;
        Button excelButton;
        CheckBox legendCheckBox;
        Button imageButton;
        CheckBox alternativeCurveCheckBox;
        Label separatorLabel1;
        Label separatorLabel2;
        Button resetButton;
        Panel bottomPanel;
        Button closeButton;
        CheckBox showFreezingCurveCheckBox;
        Label separatorLabel3;
        TextBox extractionTextBox;
        Label extractionLabel;

        public FreezingCurveForm( Recipe r, Recipe compare )
        {
            // Event handlers are wired inside InitializeComponent, so the Checked assignments at
            // the end of this constructor fire them.
            InitializeComponent();

            Translator.TranslateControl( this );

            iceCreamTextBox.Text = ICCForm.ServingTempIceCream.ToString( "", CultureInfo.InvariantCulture );
            gelatoTextBox.Text = ICCForm.ServingTempGelato.ToString( "", CultureInfo.InvariantCulture );
            extractionTextBox.Text = ICCForm.ExtractFW.ToString( "", CultureInfo.InvariantCulture );

            _recipe = r;
            _compare = compare;

            // Runs before the two check boxes are set. If FreezeCurveStandard is false, setting
            // alternativeCurveCheckBox raises CheckedChanged, which writes the same value back and
            // draws a second time.
            _FillForm();

            alternativeCurveCheckBox.Checked = !ICCForm.FreezeCurveStandard;
            showFreezingCurveCheckBox.Checked = ICCForm.ShowFreezingCurve;
        }

        /// <summary>
        /// Rebuilds the chart and the list box from _recipe, _compare and the check boxes. Every
        /// repeated call starts by clearing points, so nothing accumulates between redraws.
        /// </summary>
        void _FillForm()
        {
            if( !ICCForm.Celsius )
            {
                chart.ChartAreas[ 0 ].AxisY.Title = @"°F";
            }

            chart.Series[ FreezingCurveSeries.HardnessCurve ].Points.Clear();
            chart.Series[ FreezingCurveSeries.FreezingCurveIceCream ].Points.Clear();

            // The comparison series may already have been removed by an earlier call with no
            // _compare, so indexing them without this check would fail.
            if( chart.Series.IndexOf( FreezingCurveSeries.Hardness2Curve ) >= 0 )
                chart.Series[ FreezingCurveSeries.Hardness2Curve ].Points.Clear();

            if( chart.Series.IndexOf( FreezingCurveSeries.FreezingCurve2Gelato ) >= 0 )
                chart.Series[ FreezingCurveSeries.FreezingCurve2Gelato ].Points.Clear();

            chart.Series[ FreezingCurveSeries.FreezingCurveGelato ].Points.Clear();
            chart.Series[ FreezingCurveSeries.Freeeze2Curve ].Points.Clear();

            chart.Series[ FreezingCurveSeries.IceCreamPoint ].Points.Clear();
            chart.Series[ FreezingCurveSeries.GelatoPoint ].Points.Clear();
            chart.Series[ FreezingCurveSeries.Extraction ].Points.Clear();

            chart.Series[ FreezingCurveSeries.HardnessCurve ].LegendText = LTF.Hardness;
            chart.Series[ FreezingCurveSeries.FreezingCurveIceCream ].LegendText = LTF.FrozenWater;
            chart.Series[ FreezingCurveSeries.IceCreamPoint ].LegendText = LTF.IceCream;
            chart.Series[ FreezingCurveSeries.GelatoPoint ].LegendText = LTF.Gelato;
            chart.Series[ FreezingCurveSeries.Extraction ].LegendText = LTF.Extraction;

            // Both Y axes span the same range, -30..0 °C, which converts to -22..32 °F (-30 × 1.8
            // + 32 = -22).
            chart.ChartAreas[ 0 ].AxisY.Minimum = ICCForm.Celsius ? -30 : -22;
            chart.ChartAreas[ 0 ].AxisY.Maximum = ICCForm.Celsius ? 0 : 32;

            chart.ChartAreas[ 0 ].AxisY2.Minimum = ICCForm.Celsius ? -30 : -22;
            chart.ChartAreas[ 0 ].AxisY2.Maximum = ICCForm.Celsius ? 0 : 32;

            chart.Series[ FreezingCurveSeries.IceCreamPoint ].IsVisibleInLegend = iceCreamCheckBox.Checked;
            chart.Series[ FreezingCurveSeries.GelatoPoint ].IsVisibleInLegend = gelatoCheckBox.Checked;
            // The extraction legend entry follows the ice-cream box because its point is only
            // added in the ice-cream block below.
            chart.Series[ FreezingCurveSeries.Extraction ].IsVisibleInLegend = iceCreamCheckBox.Checked;

            chart.Series[ FreezingCurveSeries.HardnessCurve ].IsVisibleInLegend = hardnessCheckBox.Checked;
            chart.Series[ FreezingCurveSeries.FreezingCurveIceCream ].IsVisibleInLegend = freezingCurveCheckBox.Checked;
            chart.Series[ FreezingCurveSeries.FreezingCurveGelato ].IsVisibleInLegend = freezingCurve3CheckBox.Checked;
            chart.Series[ FreezingCurveSeries.Freeeze2Curve ].IsVisibleInLegend = freezingCurve2CheckBox.Checked;

            chart.Legends[ 0 ].Enabled = legendCheckBox.Checked;

            if( iceCreamCheckBox.Checked )
            {
                // X comes from the shared serving-temperature setting on the frozen-water axis,
                // and Y is the recipe's computed temperature in the display unit.
                chart.Series[ FreezingCurveSeries.IceCreamPoint ].Points.AddXY( ICCForm.ServingTempIceCream, _ToC( _recipe.ServingTemp ) );
                chart.Series[ FreezingCurveSeries.IceCreamPoint ].Label = LTF.IceCream + " " + ICEAPI.CtoFstr( _recipe.ServingTemp );

                chart.Series[ FreezingCurveSeries.Extraction ].Points.AddXY( ICCForm.ExtractFW, _ToC( _recipe.ExtractionTemp ) );
                chart.Series[ FreezingCurveSeries.Extraction ].Label = LTF.Extraction + " " + ICEAPI.CtoFstr( _recipe.ExtractionTemp );
            }

            if( gelatoCheckBox.Checked )
            {
                chart.Series[ FreezingCurveSeries.GelatoPoint ].Points.AddXY( ICCForm.ServingTempGelato, _ToC( _recipe.ServingTempGelato ) );
                chart.Series[ FreezingCurveSeries.GelatoPoint ].Label = LTF.Gelato + " " + ICEAPI.CtoFstr( _recipe.ServingTempGelato );
            }

            if( _compare != null )
            {
                DoubleMap d;
                int i;

                // Each inverted map is sampled at even X values 0, 2 … 88, giving 45 points.
                d = _compare.FreezingCurve.Invert();

                if( freezingCurveCheckBox.Checked )
                    for( i = 0; i < 90; i += 2 )
                    {
                        chart.Series[ FreezingCurveSeries.FreezingCurve2Gelato ].Points.AddXY( i, _ToC( d.Get( i ) ) );
                    }

                d = _compare.HardnessCurve.Invert();

                if( hardnessCheckBox.Checked )
                    for( i = 0; i < 90; i += 2 )
                    {
                        chart.Series[ FreezingCurveSeries.Hardness2Curve ].Points.AddXY( i, _ToC( d.Get( i ) ) );
                    }
            }
            else
            {
                if( chart.Series.IndexOf( FreezingCurveSeries.FreezingCurve2Gelato ) >= 0 )
                    chart.Series.Remove( chart.Series[ FreezingCurveSeries.FreezingCurve2Gelato ] );

                if( chart.Series.IndexOf( FreezingCurveSeries.Hardness2Curve ) >= 0 )
                    chart.Series.Remove( chart.Series[ FreezingCurveSeries.Hardness2Curve ] );
            }

            {
                // Same 45-point sampling as the comparison curves, but for _recipe.
                var d = _recipe.FreezingCurve.Invert();

                if( freezingCurveCheckBox.Checked )
                    for( int i = 0; i < 90; i += 2 )
                    {
                        chart.Series[ FreezingCurveSeries.FreezingCurveIceCream ].Points.AddXY( i, _ToC( d.Get( i ) ) );
                    }
            }

            {
                var d = _recipe.HardnessCurve.Invert();

                if( hardnessCheckBox.Checked )
                    for( int i = 0; i < 90; i += 2 )
                    {
                        chart.Series[ FreezingCurveSeries.HardnessCurve ].Points.AddXY( i, _ToC( d.Get( i ) ) );
                    }
            }

            // Sampled at every whole X from 0 to 89. The loop stops once two consecutive converted
            // values are equal, so a flat tail adds no points. The -100000 start keeps the first
            // sample from matching.
            var fc2 = _recipe.FreezingCurve2.Invert();

            if( freezingCurve2CheckBox.Checked )
            {
                double lastx = -100000;

                for( int i = 0; i < 90; i++ )
                {
                    var y = _ToC( fc2.Get( i ) );

                    if( y == lastx )
                        break;

                    chart.Series[ FreezingCurveSeries.Freeeze2Curve ].Points.AddXY( i, y );
                    lastx = y;
                }
            }

            if( freezingCurve3CheckBox.Checked )
                foreach( var kvp in _recipe.FreezingCurve3.Items )
                {
                    // Items are plotted with Value as X and Key as Y, so this map is read the
                    // other way round from the inverted curves above.
                    chart.Series[ FreezingCurveSeries.FreezingCurveGelato ].Points.AddXY( kvp.Value, _ToC( kvp.Key ) );
                }

            listBox.Items.Clear();

            if( ICCForm.Celsius )
                listBox.Items.Add( "C" );
            else
                listBox.Items.Add( "F" );

            listBox.Items.Add( " " );

            // One row per degree stepping down from the freezing point to -35 inclusive. For
            // example, an FP of -2.5 gives rows -2.5, -3.5 … -34.5, and an FP below -35 gives no
            // rows. Only the first column is converted to the display unit.
            for( double i = _recipe.FP; i >= -35; i-- )
            {
                listBox.Items.Add( _ToC( i ).ToString( "0" ) + " : " +
                    _recipe.FreezingCurve.Get( i ).ToString( "0" ) + "% : " +
                    _recipe.HardnessCurve.Get( i ).ToString( "0" ) + " : " +
                    _recipe.FreezingCurve2.Get( i ).ToString( "0" ) + " : " +
                    _recipe.FreezingCurve3.Get( i ).ToString( "0" ) );
            }
        }

        /// <summary>
        /// Converts a Celsius value to the display unit: unchanged in Celsius mode, otherwise °F,
        /// for example -10 → -10 × 1.8 + 32 = 14.
        /// </summary>
        double _ToC( double v )
        {
            if( !ICCForm.Celsius )
                return ( v * 1.8 ) + 32;

            return v;
        }

        /// <summary>
        /// Has an empty body, so calling it shows nothing.
        /// </summary>
        [Obsolete]
        public static void Apply( Recipe2 r, Recipe2 compare )
        {
        }

        /// <summary>
        /// Blocks until the dialog closes; using disposes the form afterwards.
        /// </summary>
        public static void Apply( Recipe r, Recipe compare )
        {
            using( var form = new FreezingCurveForm( r, compare ) )
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Writes the inverted freezing curve as key,value CSV lines to a fixed path, then opens
        /// that file.
        /// </summary>
        void dumpButton_Click( object sender, EventArgs e )
        {
            var d = _recipe.FreezingCurve.Invert();

            var sb = new StringBuilder();

            foreach( var kvp in d.Items )
            {
                sb.AppendLine( kvp.Key.ToString() + "," + kvp.Value.ToString() );
            }

            File.WriteAllText( "d:/fc_points.csv", sb.ToString() );
            ICEAPI.ProcessStart( "d:/fc_points.csv" );
        }

        void _PrintPage( object sender, PrintPageEventArgs e )
        {
            // Make a bitmap of the form
            int x = SystemInformation.WorkingArea.X;
            int y = SystemInformation.WorkingArea.Y;
            int width = this.Width;
            int height = this.Height;
            Rectangle bounds = new Rectangle( x, y, width, height );
            Bitmap img = new Bitmap( width, height );
            chart.DrawToBitmap( img, bounds );

            // Draw the bitmap into the Graphic context
            Point p = new Point( 0, 0 );
            e.Graphics.DrawImage( img, p );
        }

        /// <summary>
        /// Captures screen pixels, so the chart must be visible and unobscured when clicked. The
        /// capture is client-sized and starts at the chart's top-left in screen coordinates.
        /// </summary>
        void printButton_Click( object sender, EventArgs e )
        {
            Graphics myGraphics = chart.CreateGraphics();
            Size s = ClientSize;

            _printBitmap = new Bitmap( s.Width, s.Height, myGraphics );
            myGraphics = Graphics.FromImage( _printBitmap );

            // Dump control to a bitmap
            Point p = PointToScreen( chart.Location );
            myGraphics.CopyFromScreen( p.X, p.Y, 0, 0, s );

            printPreviewDialog.Document = printDocument;
            // Zoom 1 previews the page at full size.
            printPreviewDialog.PrintPreviewControl.Zoom = 1;
            printPreviewDialog.ShowDialog();
        }

        void printDocument_PrintPage( object sender, PrintPageEventArgs e )
        {
            e.Graphics.DrawImage( _printBitmap, 0, 0 );
        }

        void iceCreamTextBox_Validating( object sender, System.ComponentModel.CancelEventArgs e )
        {
            double d;

            // Cancelling keeps focus in the box, and the Validated handler only runs when this
            // passes.
            if( !ICEAPI.GetWeight( iceCreamTextBox.Text, out d ) )
                e.Cancel = true;
        }

        void iceCreamTextBox_Validated( object sender, EventArgs e )
        {
            ICCForm.ServingTempIceCream = ICEAPI.GetWeight( iceCreamTextBox.Text );
            // The recipe is recalculated before the redraw so _FillForm reads values reflecting
            // the new setting.
            _recipe.Calc();
            _FillForm();
        }

        void gelatoTextBox_Validating( object sender, System.ComponentModel.CancelEventArgs e )
        {
            double d;

            if( !ICEAPI.GetWeight( gelatoTextBox.Text, out d ) )
                e.Cancel = true;
        }

        void gelatoTextBox_Validated( object sender, EventArgs e )
        {
            ICCForm.ServingTempGelato = ICEAPI.GetWeight( gelatoTextBox.Text );
            _recipe.Calc();
            _FillForm();
        }

        /// <summary>
        /// Shared by all display and legend check boxes; they only change what is drawn, so no
        /// recalculation is needed.
        /// </summary>
        void options_CheckedChanged( object sender, EventArgs e )
        {
            _FillForm();
        }

        void excelButton_Click( object sender, EventArgs e )
        {
            // One worksheet named freezing_curve, holding a header plus the same rows and column
            // order as the list box.
            Dictionary<string, List<List<string>>> ss = new Dictionary<string, List<List<string>>>();

            var row = new List<List<string>>();

            if( ICCForm.Celsius )
                row.Add( new List<string>() { "C", "FC IC", "HC IC", "FC Gel", $"Extraction" } );
            else
                row.Add( new List<string>() { "F", "FC IC", "HC IC", "FC Gel", $"Extraction" } );

            for( double i = _recipe.FP; i >= -35; i-- )
            {
                row.Add( new List<string>()
                {
                    _ToC( i ).ToString( "0" ),
                    _recipe.FreezingCurve.Get( i ).ToString( "0" ),
                    _recipe.HardnessCurve.Get( i ).ToString( "0" ),
                    _recipe.FreezingCurve2.Get( i ).ToString( "0" ),
                    _recipe.FreezingCurve3.Get( i ).ToString( "0" )
                } );
            }

            ss[ "freezing_curve" ] = row;

            // The base file name comes from ICEAPI.ExcelFileName(), and the file is opened after
            // creation.
            var fn = ICEAPI.ExcelFileName() + ".xlsx";

            CreateExcelFile.CreateExcelDocument( ss, fn );
            ICEAPI.ProcessStart( fn );
        }

        /// <summary>
        /// Writes the same table as the Excel export, with cells joined by " : " and no trailing
        /// separator. The file is written in UTF-8 and then opened.
        /// </summary>
        void textExportButton_Click( object sender, EventArgs e )
        {
            SaveFileDialog d = new SaveFileDialog();

            d.Filter = "Text files|*.txt";
            d.FileName = "fc.txt";

            if( d.ShowDialog() == DialogResult.OK )
            {
                var row = new List<List<string>>();

                if( ICCForm.Celsius )
                    row.Add( new List<string>() { "C", "FC IC", "HC IC", "FC Gel", $"Extraction" } );
                else
                    row.Add( new List<string>() { "F", "FC IC", "HC IC", "FC Gel", $"Extraction" } );

                for( double i = _recipe.FP; i >= -35; i-- )
                {
                    row.Add( new List<string>()
                    {
                        _ToC( i ).ToString( "0" ),
                        _recipe.FreezingCurve.Get( i ).ToString( "0" ),
                        _recipe.HardnessCurve.Get( i ).ToString( "0" ),
                        _recipe.FreezingCurve2.Get( i ).ToString( "0" ),
                        _recipe.FreezingCurve3.Get( i ).ToString( "0" )
                    } );
                }

                StringBuilder sb = new StringBuilder();

                foreach( var r in row )
                {
                    for( int i = 0; i < r.Count; i++ )
                    {
                        sb.Append( r[i] );

                        if( i < r.Count - 1 )
                        {
                            sb.Append( " : " );
                        }
                    }

                    sb.AppendLine();
                }

                File.WriteAllText( d.FileName, sb.ToString(), Encoding.UTF8 );
                ICEAPI.ProcessStart( d.FileName );
            }
        }

        void imageButton_Click( object sender, EventArgs e )
        {
            SaveFileDialog d = new SaveFileDialog();

            d.Filter = "PNG Files|*.png";
            d.FileName = "fc.png";

            if( d.ShowDialog() == DialogResult.OK )
            {
                // Saves the chart as currently drawn, so hidden series and the legend state carry
                // over.
                chart.SaveImage( d.FileName, ChartImageFormat.Png );
            }
        }

        void alternativeCurveCheckBox_CheckedChanged( object sender, EventArgs e )
        {
            // The box is inverted relative to the setting: checked means the standard curve is
            // off.
            ICCForm.FreezeCurveStandard = !alternativeCurveCheckBox.Checked;

            _FillForm();
        }

        void optionsPanel_Paint( object sender, PaintEventArgs e )
        {

        }

        void resetButton_Click( object sender, EventArgs e )
        {
            // Setting the text boxes below does not raise Validated, so the shared values are
            // assigned here directly.
            ICCForm.ServingTempIceCream = 75;
            ICCForm.ServingTempGelato = 69;
            ICCForm.ExtractFW = 53;

            iceCreamTextBox.Text = ICCForm.ServingTempIceCream.ToString( "", CultureInfo.InvariantCulture );
            gelatoTextBox.Text = ICCForm.ServingTempGelato.ToString( "", CultureInfo.InvariantCulture );
            extractionTextBox.Text = ICCForm.ExtractFW.ToString( "", CultureInfo.InvariantCulture );

            // If the box was checked, its handler sets FreezeCurveStandard and redraws once before
            // Calc, and the redraw after Calc shows the recalculated values.
            alternativeCurveCheckBox.Checked = false;
            _recipe.Calc();
            _FillForm();
        }

        void FreezingCurveForm_HelpButtonClicked( object sender, System.ComponentModel.CancelEventArgs e )
        {
            // Cancel suppresses the default help-cursor mode, and the manual page is opened
            // instead.
            e.Cancel = true;
            ICEAPI.ProcessStart( "https://docs.example/manual/fcre/#panel_Freezing_cu" );
        }

        void showFreezingCurveCheckBox_CheckedChanged( object sender, EventArgs e )
        {
            // Only stores the setting; this form does not redraw for it.
            ICCForm.ShowFreezingCurve = showFreezingCurveCheckBox.Checked;
        }

        void _Check( object sender, System.ComponentModel.CancelEventArgs e )
        {
            // Validation for the extraction box is delegated entirely to ICEAPI._Check.
            ICEAPI._Check( sender, e );
        }

        void extractionTextBox_Validated( object sender, EventArgs e )
        {
            ICCForm.ExtractFW = ICEAPI.GetWeight( extractionTextBox.Text );
            _recipe.Calc();
            _FillForm();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the layout. The nine chart series take their names from FreezingCurveSeries, and
        /// _FillForm later overwrites five of their legend texts. Every display check box starts
        /// checked and routes to options_CheckedChanged. closeButton is the CancelButton, so Escape
        /// closes the dialog.
        /// </summary>
        void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( FreezingCurveForm ) );
            Legend legend1 = new Legend();
            Series series1 = new Series();
            Series series2 = new Series();
            Series series3 = new Series();
            Series series4 = new Series();
            Series series5 = new Series();
            Series series6 = new Series();
            Series series7 = new Series();
            Series series8 = new Series();
            Series series9 = new Series();
            chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            listBox = new ListBox();
            dumpButton = new Button();
            printButton = new Button();
            printPreviewDialog = new PrintPreviewDialog();
            printDocument = new PrintDocument();
            optionsPanel = new Panel();
            separatorLabel3 = new Label();
            extractionTextBox = new TextBox();
            extractionLabel = new Label();
            showFreezingCurveCheckBox = new CheckBox();
            resetButton = new Button();
            separatorLabel2 = new Label();
            separatorLabel1 = new Label();
            alternativeCurveCheckBox = new CheckBox();
            legendCheckBox = new CheckBox();
            showLabel = new Label();
            freezingCurve2CheckBox = new CheckBox();
            freezingCurve3CheckBox = new CheckBox();
            freezingCurveCheckBox = new CheckBox();
            hardnessCheckBox = new CheckBox();
            gelatoCheckBox = new CheckBox();
            iceCreamCheckBox = new CheckBox();
            gelatoTextBox = new TextBox();
            gelatoLabel = new Label();
            exportPanel = new Panel();
            imageButton = new Button();
            textExportButton = new Button();
            excelButton = new Button();
            iceCreamTextBox = new TextBox();
            iceCreamLabel = new Label();
            bottomPanel = new Panel();
            closeButton = new Button();
            ( (System.ComponentModel.ISupportInitialize)chart ).BeginInit();
            optionsPanel.SuspendLayout();
            exportPanel.SuspendLayout();
            bottomPanel.SuspendLayout();
            SuspendLayout();
            // 
            // chart
            // 
            chartArea1.AxisX.Interval = 5D;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.LabelStyle.Format = "0";
            chartArea1.AxisX.LabelStyle.Interval = 5D;
            chartArea1.AxisX.MajorGrid.Interval = 5D;
            chartArea1.AxisX.MajorGrid.LineColor = Color.LightGray;
            chartArea1.AxisX.MajorTickMark.Interval = 5D;
            chartArea1.AxisX.Maximum = 100D;
            chartArea1.AxisX.Minimum = 0D;
            chartArea1.AxisX.Title = "% frozen water";
            chartArea1.AxisY.Interval = 1D;
            chartArea1.AxisY.IsLabelAutoFit = false;
            chartArea1.AxisY.MajorGrid.LineColor = Color.LightGray;
            chartArea1.AxisY.Maximum = 0D;
            chartArea1.AxisY.Minimum = -30D;
            chartArea1.AxisY.TextOrientation = TextOrientation.Horizontal;
            chartArea1.AxisY.Title = "°C";
            chartArea1.AxisY2.Enabled = AxisEnabled.True;
            chartArea1.AxisY2.Interval = 1D;
            chartArea1.AxisY2.MajorGrid.LineColor = Color.LightGray;
            chartArea1.AxisY2.Maximum = 0D;
            chartArea1.AxisY2.Minimum = -30D;
            chartArea1.BackColor = Color.White;
            chartArea1.Name = "ChartArea1";
            chart.ChartAreas.Add( chartArea1 );
            resources.ApplyResources( chart, "chart" );
            legend1.Docking = Docking.Top;
            legend1.Name = "Legend1";
            chart.Legends.Add( legend1 );
            chart.Name = "chart";
            series1.BorderWidth = 2;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = SeriesChartType.Line;
            series1.Color = Color.Red;
            series1.Legend = "Legend1";
            series1.LegendText = "Hardness";
            series1.Name = FreezingCurveSeries.HardnessCurve;
            series2.BorderWidth = 2;
            series2.ChartArea = "ChartArea1";
            series2.ChartType = SeriesChartType.Line;
            series2.Color = Color.Blue;
            series2.Legend = "Legend1";
            series2.LegendText = "Frozen water";
            series2.Name = FreezingCurveSeries.FreezingCurveIceCream;
            series3.ChartArea = "ChartArea1";
            series3.ChartType = SeriesChartType.Line;
            series3.Color = Color.FromArgb( 255, 192, 128 );
            series3.Legend = "Legend1";
            series3.LegendText = "Frozen water (compare)";
            series3.Name = FreezingCurveSeries.FreezingCurve2Gelato;
            series4.ChartArea = "ChartArea1";
            series4.ChartType = SeriesChartType.Line;
            series4.Color = Color.FromArgb( 255, 128, 0 );
            series4.Legend = "Legend1";
            series4.LegendText = "Hardness (compare)";
            series4.Name = FreezingCurveSeries.Hardness2Curve;
            series5.BorderDashStyle = ChartDashStyle.Dot;
            series5.ChartArea = "ChartArea1";
            series5.ChartType = SeriesChartType.Line;
            series5.Color = Color.LimeGreen;
            series5.Legend = "Legend1";
            series5.LegendText = "Extraction";
            series5.Name = FreezingCurveSeries.FreezingCurveGelato;
            series6.BorderWidth = 2;
            series6.ChartArea = "ChartArea1";
            series6.ChartType = SeriesChartType.Line;
            series6.Color = Color.DarkGreen;
            series6.Legend = "Legend1";
            series6.LegendText = "FC Gel";
            series6.Name = FreezingCurveSeries.Freeeze2Curve;
            series7.BorderWidth = 2;
            series7.ChartArea = "ChartArea1";
            series7.ChartType = SeriesChartType.Point;
            series7.Color = Color.Green;
            series7.Legend = "Legend1";
            series7.Name = FreezingCurveSeries.IceCreamPoint;
            series7.ShadowOffset = 1;
            series7.YValuesPerPoint = 2;
            series8.BorderWidth = 2;
            series8.ChartArea = "ChartArea1";
            series8.ChartType = SeriesChartType.Point;
            series8.Color = Color.Red;
            series8.Legend = "Legend1";
            series8.Name = FreezingCurveSeries.GelatoPoint;
            series8.ShadowOffset = 1;
            series8.YValuesPerPoint = 2;
            series9.BorderWidth = 3;
            series9.ChartArea = "ChartArea1";
            series9.ChartType = SeriesChartType.Point;
            series9.Color = Color.FromArgb( 255, 128, 0 );
            series9.Legend = "Legend1";
            series9.Name = FreezingCurveSeries.Extraction;
            series9.ShadowOffset = 1;
            series9.YValuesPerPoint = 2;
            chart.Series.Add( series1 );
            chart.Series.Add( series2 );
            chart.Series.Add( series3 );
            chart.Series.Add( series4 );
            chart.Series.Add( series5 );
            chart.Series.Add( series6 );
            chart.Series.Add( series7 );
            chart.Series.Add( series8 );
            chart.Series.Add( series9 );
            // 
            // listBox
            // 
            resources.ApplyResources( listBox, "listBox" );
            listBox.BackColor = SystemColors.Info;
            listBox.FormattingEnabled = true;
            listBox.Name = "listBox";
            // 
            // dumpButton
            // 
            resources.ApplyResources( dumpButton, "dumpButton" );
            dumpButton.Name = "dumpButton";
            dumpButton.UseVisualStyleBackColor = true;
            dumpButton.Click += new EventHandler( dumpButton_Click );
            // 
            // printButton
            // 
            resources.ApplyResources( printButton, "printButton" );
            printButton.Name = "printButton";
            printButton.UseVisualStyleBackColor = true;
            printButton.Click += new EventHandler( printButton_Click );
            // 
            // printPreviewDialog
            // 
            resources.ApplyResources( printPreviewDialog, "printPreviewDialog" );
            printPreviewDialog.Name = "printPreviewDialog";
            // 
            // printDocument
            // 
            printDocument.PrintPage += new PrintPageEventHandler( printDocument_PrintPage );
            // 
            // optionsPanel
            // 
            optionsPanel.Controls.Add( separatorLabel3 );
            optionsPanel.Controls.Add( extractionTextBox );
            optionsPanel.Controls.Add( extractionLabel );
            optionsPanel.Controls.Add( showFreezingCurveCheckBox );
            optionsPanel.Controls.Add( resetButton );
            optionsPanel.Controls.Add( separatorLabel2 );
            optionsPanel.Controls.Add( separatorLabel1 );
            optionsPanel.Controls.Add( alternativeCurveCheckBox );
            optionsPanel.Controls.Add( legendCheckBox );
            optionsPanel.Controls.Add( showLabel );
            optionsPanel.Controls.Add( freezingCurve2CheckBox );
            optionsPanel.Controls.Add( freezingCurve3CheckBox );
            optionsPanel.Controls.Add( freezingCurveCheckBox );
            optionsPanel.Controls.Add( hardnessCheckBox );
            optionsPanel.Controls.Add( gelatoCheckBox );
            optionsPanel.Controls.Add( iceCreamCheckBox );
            optionsPanel.Controls.Add( gelatoTextBox );
            optionsPanel.Controls.Add( listBox );
            optionsPanel.Controls.Add( gelatoLabel );
            optionsPanel.Controls.Add( exportPanel );
            optionsPanel.Controls.Add( iceCreamTextBox );
            optionsPanel.Controls.Add( iceCreamLabel );
            resources.ApplyResources( optionsPanel, "optionsPanel" );
            optionsPanel.Name = "optionsPanel";
            optionsPanel.Paint += new PaintEventHandler( optionsPanel_Paint );
            // 
            // separatorLabel3
            // 
            separatorLabel3.BackColor = Color.WhiteSmoke;
            separatorLabel3.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources( separatorLabel3, "separatorLabel3" );
            separatorLabel3.Name = "separatorLabel3";
            // 
            // extractionTextBox
            // 
            resources.ApplyResources( extractionTextBox, "extractionTextBox" );
            extractionTextBox.Name = "extractionTextBox";
            extractionTextBox.Validating += new System.ComponentModel.CancelEventHandler( _Check );
            extractionTextBox.Validated += new EventHandler( extractionTextBox_Validated );
            // 
            // extractionLabel
            // 
            resources.ApplyResources( extractionLabel, "extractionLabel" );
            extractionLabel.Name = "extractionLabel";
            // 
            // showFreezingCurveCheckBox
            // 
            resources.ApplyResources( showFreezingCurveCheckBox, "showFreezingCurveCheckBox" );
            showFreezingCurveCheckBox.Name = "showFreezingCurveCheckBox";
            showFreezingCurveCheckBox.UseVisualStyleBackColor = true;
            showFreezingCurveCheckBox.CheckedChanged += new EventHandler( showFreezingCurveCheckBox_CheckedChanged );
            // 
            // resetButton
            // 
            resources.ApplyResources( resetButton, "resetButton" );
            resetButton.Name = "resetButton";
            resetButton.UseVisualStyleBackColor = true;
            resetButton.Click += new EventHandler( resetButton_Click );
            // 
            // separatorLabel2
            // 
            separatorLabel2.BackColor = Color.WhiteSmoke;
            separatorLabel2.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources( separatorLabel2, "separatorLabel2" );
            separatorLabel2.Name = "separatorLabel2";
            // 
            // separatorLabel1
            // 
            separatorLabel1.BackColor = Color.WhiteSmoke;
            separatorLabel1.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources( separatorLabel1, "separatorLabel1" );
            separatorLabel1.Name = "separatorLabel1";
            // 
            // alternativeCurveCheckBox
            // 
            resources.ApplyResources( alternativeCurveCheckBox, "alternativeCurveCheckBox" );
            alternativeCurveCheckBox.Name = "alternativeCurveCheckBox";
            alternativeCurveCheckBox.UseVisualStyleBackColor = true;
            alternativeCurveCheckBox.CheckedChanged += new EventHandler( alternativeCurveCheckBox_CheckedChanged );
            // 
            // legendCheckBox
            // 
            resources.ApplyResources( legendCheckBox, "legendCheckBox" );
            legendCheckBox.Checked = true;
            legendCheckBox.CheckState = CheckState.Checked;
            legendCheckBox.Name = "legendCheckBox";
            legendCheckBox.UseVisualStyleBackColor = true;
            legendCheckBox.CheckedChanged += new EventHandler( options_CheckedChanged );
            // 
            // showLabel
            // 
            resources.ApplyResources( showLabel, "showLabel" );
            showLabel.Name = "showLabel";
            // 
            // freezingCurve2CheckBox
            // 
            resources.ApplyResources( freezingCurve2CheckBox, "freezingCurve2CheckBox" );
            freezingCurve2CheckBox.Checked = true;
            freezingCurve2CheckBox.CheckState = CheckState.Checked;
            freezingCurve2CheckBox.Name = "freezingCurve2CheckBox";
            freezingCurve2CheckBox.UseVisualStyleBackColor = true;
            freezingCurve2CheckBox.CheckedChanged += new EventHandler( options_CheckedChanged );
            // 
            // freezingCurve3CheckBox
            // 
            resources.ApplyResources( freezingCurve3CheckBox, "freezingCurve3CheckBox" );
            freezingCurve3CheckBox.Checked = true;
            freezingCurve3CheckBox.CheckState = CheckState.Checked;
            freezingCurve3CheckBox.Name = "freezingCurve3CheckBox";
            freezingCurve3CheckBox.UseVisualStyleBackColor = true;
            freezingCurve3CheckBox.CheckedChanged += new EventHandler( options_CheckedChanged );
            // 
            // freezingCurveCheckBox
            // 
            resources.ApplyResources( freezingCurveCheckBox, "freezingCurveCheckBox" );
            freezingCurveCheckBox.Checked = true;
            freezingCurveCheckBox.CheckState = CheckState.Checked;
            freezingCurveCheckBox.Name = "freezingCurveCheckBox";
            freezingCurveCheckBox.UseVisualStyleBackColor = true;
            freezingCurveCheckBox.CheckedChanged += new EventHandler( options_CheckedChanged );
            // 
            // hardnessCheckBox
            // 
            resources.ApplyResources( hardnessCheckBox, "hardnessCheckBox" );
            hardnessCheckBox.Checked = true;
            hardnessCheckBox.CheckState = CheckState.Checked;
            hardnessCheckBox.Name = "hardnessCheckBox";
            hardnessCheckBox.UseVisualStyleBackColor = true;
            hardnessCheckBox.CheckedChanged += new EventHandler( options_CheckedChanged );
            // 
            // gelatoCheckBox
            // 
            resources.ApplyResources( gelatoCheckBox, "gelatoCheckBox" );
            gelatoCheckBox.Checked = true;
            gelatoCheckBox.CheckState = CheckState.Checked;
            gelatoCheckBox.Name = "gelatoCheckBox";
            gelatoCheckBox.UseVisualStyleBackColor = true;
            gelatoCheckBox.CheckedChanged += new EventHandler( options_CheckedChanged );
            // 
            // iceCreamCheckBox
            // 
            resources.ApplyResources( iceCreamCheckBox, "iceCreamCheckBox" );
            iceCreamCheckBox.Checked = true;
            iceCreamCheckBox.CheckState = CheckState.Checked;
            iceCreamCheckBox.Name = "iceCreamCheckBox";
            iceCreamCheckBox.UseVisualStyleBackColor = true;
            iceCreamCheckBox.CheckedChanged += new EventHandler( options_CheckedChanged );
            // 
            // gelatoTextBox
            // 
            resources.ApplyResources( gelatoTextBox, "gelatoTextBox" );
            gelatoTextBox.Name = "gelatoTextBox";
            gelatoTextBox.Validating += new System.ComponentModel.CancelEventHandler( gelatoTextBox_Validating );
            gelatoTextBox.Validated += new EventHandler( gelatoTextBox_Validated );
            // 
            // gelatoLabel
            // 
            resources.ApplyResources( gelatoLabel, "gelatoLabel" );
            gelatoLabel.Name = "gelatoLabel";
            // 
            // exportPanel
            // 
            exportPanel.Controls.Add( imageButton );
            exportPanel.Controls.Add( textExportButton );
            exportPanel.Controls.Add( excelButton );
            resources.ApplyResources( exportPanel, "exportPanel" );
            exportPanel.Name = "exportPanel";
            // 
            // imageButton
            // 
            resources.ApplyResources( imageButton, "imageButton" );
            imageButton.Name = "imageButton";
            imageButton.UseVisualStyleBackColor = true;
            imageButton.Click += new EventHandler( imageButton_Click );
            // 
            // textExportButton
            // 
            resources.ApplyResources( textExportButton, "textExportButton" );
            textExportButton.Name = "textExportButton";
            textExportButton.UseVisualStyleBackColor = true;
            textExportButton.Click += new EventHandler( textExportButton_Click );
            // 
            // excelButton
            // 
            resources.ApplyResources( excelButton, "excelButton" );
            excelButton.Name = "excelButton";
            excelButton.UseVisualStyleBackColor = true;
            excelButton.Click += new EventHandler( excelButton_Click );
            // 
            // iceCreamTextBox
            // 
            resources.ApplyResources( iceCreamTextBox, "iceCreamTextBox" );
            iceCreamTextBox.Name = "iceCreamTextBox";
            iceCreamTextBox.Validating += new System.ComponentModel.CancelEventHandler( iceCreamTextBox_Validating );
            iceCreamTextBox.Validated += new EventHandler( iceCreamTextBox_Validated );
            // 
            // iceCreamLabel
            // 
            resources.ApplyResources( iceCreamLabel, "iceCreamLabel" );
            iceCreamLabel.Name = "iceCreamLabel";
            // 
            // bottomPanel
            // 
            bottomPanel.Controls.Add( closeButton );
            resources.ApplyResources( bottomPanel, "bottomPanel" );
            bottomPanel.Name = "bottomPanel";
            // 
            // closeButton
            // 
            closeButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources( closeButton, "closeButton" );
            closeButton.Name = "closeButton";
            closeButton.UseVisualStyleBackColor = true;
            // 
            // FreezingCurveForm
            // 
            resources.ApplyResources( this, "$this" );
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeButton;
            Controls.Add( chart );
            Controls.Add( bottomPanel );
            Controls.Add( printButton );
            Controls.Add( dumpButton );
            Controls.Add( optionsPanel );
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FreezingCurveForm";
            ShowIcon = false;
            HelpButtonClicked += new System.ComponentModel.CancelEventHandler( FreezingCurveForm_HelpButtonClicked );
            ( (System.ComponentModel.ISupportInitialize)chart ).EndInit();
            optionsPanel.ResumeLayout( false );
            optionsPanel.PerformLayout();
            exportPanel.ResumeLayout( false );
            bottomPanel.ResumeLayout( false );
            ResumeLayout( false );
        }
    }
}

using System.Data.SQLite;
using System.Drawing.Drawing2D;
using System.Reflection;
using IceCreamCalculator;
using Xunit;

#pragma warning disable CS0618 // the window calls the ICCChart overloads of DesignChartForm/ChartsOnline

// Data panels, chart design, online charts, graphs, maps and interpolation.
public class AnalysisTests
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    // the recipe's figures show volumes in the unit the window's start lists
    static AnalysisTests()
    {
        if (ICCForm.VolumeUnits.Count == 0) ICCForm.VolumeUnits.Add(new KeyValuePair<string, double>("L", 1));
    }

    static void NewDatabase()
    {
        ICCForm.DatabaseFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        A.DataStore.CreateSchema(ICCForm.DatabaseFile);
    }

    static object Scalar(string sql)
    {
        using (var con = new SQLiteConnection("Data Source=" + ICCForm.DatabaseFile))
        {
            con.Open();
            return new SQLiteCommand(sql, con).ExecuteScalar();
        }
    }

    static DataItem Item(string name, double min, double max) => new DataItem(name, name, min, max, true, true, 1, false, false, true);

    // runs act on the dialog T once it shows (the window opens these forms modally)
    static void WhenShown<T>(Action<T> act) where T : Form
    {
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        int seen = 0;
        timer.Tick += (s, e) =>
        {
            T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (form == null || seen++ < 3) return;
            timer.Stop();
            act(form);
        };
        timer.Start();
    }

    static void Click(Form form, string name) => ((Button)form.Controls.Find(name, true)[0]).PerformClick();

    // Data panels: the panel's value comes from its formula over the recipe's figures and is checked against its range.
    [Fact]
    public void DataPanelValueFromFormulaIsCheckedAgainstItsRange()
    {
        var panel = new DataPanel("Total fat", "Fat", 1) { UseFormula = true, Formula = "Total fat * 2", EnableMax = true, MaxValue = 30 };
        Assert.True(panel.UpdateFormula(new List<RecipeData> { new RecipeData("Total fat", "16 %", 16) }, out double val));
        Assert.Equal(32, val, 6);
        Assert.Equal(-1, panel.AsDataItem().CheckRange(val, 2));
    }

    // A harmless mistake: a formula naming a figure the recipe hasn't got is refused (the window then shows "Error").
    [Fact]
    public void DataPanelFormulaWithAnUnknownNameIsRefused()
    {
        var panel = new DataPanel("Total fat", "Fat", 1) { UseFormula = true, Formula = "Fat content * 2" };
        Assert.False(panel.UpdateFormula(new List<RecipeData> { new RecipeData("Total fat", "16 %", 16) }, out _));
    }

    // Chart design from the window: the chart file's figures, reordered in the design form, are written back to the file.
    [Fact]
    public void DesignedChartIsWrittenBackToItsFile()
    {
        NewDatabase();
        var chart = new ICCChart { Name = "Test " + Guid.NewGuid() };
        chart.Data.Add(Item("Total fat", 14, 19));
        chart.Data.Add(Item("Sugar", 14, 20));
        chart.formulas.Add(new Formula("Sweetness", "Sugar * 2", 1, "%", ""));
        chart.SaveToFile(Path.GetTempFileName());
        WhenShown<DesignChartForm>(form =>
        {
            var grid = (DataGridView)form.Controls.Find("chartDataGridView", true)[0];
            grid.ClearSelection();
            grid.Rows[1].Cells[0].Selected = true;
            Click(form, "dataDownButton"); // moves the selected figure up
            Click(form, "dataClearButton"); // OK
        });
        Assert.True(DesignChartForm.Apply(chart, null));
        Assert.Equal(new[] { "Sugar", "Total fat" }, ICCChart.LoadFromFile(chart.FileName).Data.Select(d => d.DataName));
        Assert.Equal(new[] { "Sweetness Sugar * 2 1 %" }, ICCChart.LoadFromFile(chart.FileName).formulas.Select(f => $"{f.name} {f.f} {f.decimals} {f.suffix}"));
    }

    // Online charts: the window's chart is shared to the server and fetched back whole (MariaDB as .ci/mariadb-charts.sql sets it up).
    [Fact]
    public void OnlineChartIsSharedAndFetchedBack()
    {
        string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName);
        try
        {
            ICCChart mine = ICCChart.GetChartGelato();
            mine.Name = "Test " + Guid.NewGuid();
            WhenShown<ChartsOnline>(form =>
            {
                Click(form, "buttonNew");
                var grid = (DataGridView)form.Controls.Find("dataGridView1", true)[0];
                grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells[0];
                Click(form, "buttonOK");
            });
            ICCChart fetched = ChartsOnline.Apply(mine);
            Assert.True(fetched.Id > 0);
            Assert.Equal(mine.Name, fetched.Name);
            Assert.Equal(6, fetched.Data.Count);
            ICCChart.SQLDelete(fetched.Id);
            Assert.Null(ICCChart.SQLSelect(fetched.Id));
        }
        finally
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        }
    }

    // Graphs: a connector runs from the first container's right arrow to the second's left arrow.
    [Fact]
    public void GraphConnectorJoinsTheArrowsOfItsContainers()
    {
        using (var form = new GraphForm(new Recipe()))
        {
            var from = new GContainerInput("Milk", 120, 60, 10, 10, "");
            var to = new GContainerAction("Mix", 120, 60, 300, 200, "");
            var path = (GraphicsPath)typeof(GraphForm).GetMethod("CalculatePath", Private).Invoke(form, new object[] { from, to, 5, 7 });
            Assert.Equal(new PointF(130, 40), path.PathPoints.First());
            Assert.Equal(new PointF(300, 230), path.PathPoints.Last());
            Assert.True(path.PointCount > 2);
        }
    }

    // Graphs: a connector from a container down to one below it turns halfway in the gap between them.
    [Fact]
    public void GraphConnectorBetweenStackedContainersTurnsInTheGap()
    {
        using (var form = new GraphForm(new Recipe()))
        {
            var from = new GContainerInput("Milk", 120, 60, 10, 10, "");
            var to = new GContainerAction("Mix", 120, 200, 300, 200, "");
            var path = (GraphicsPath)typeof(GraphForm).GetMethod("CalculatePath", Private).Invoke(form, new object[] { from, to, 6, 4 });
            Assert.Contains(new PointF(70, 135), path.PathPoints);
            Assert.Contains(new PointF(360, 135), path.PathPoints);
        }
    }

    // Maps: a map saved twice (inserted, then updated) keeps both axes (the update binds every column it names).
    [Fact]
    public void MapIsInsertedAndUpdated()
    {
        NewDatabase();
        var map = new MapData("Map", "Total fat", "lean", "rich", 0, 30, "Sugar", "dry", "sweet", 0, 40);
        MethodInfo save = typeof(MapData).GetMethod("Save", Private);
        save.Invoke(map, null);
        map.XMaxValue = 35;
        save.Invoke(map, null);
        Assert.Equal(35.0, Convert.ToDouble(Scalar("SELECT XMaxValue FROM Maps WHERE ID=" + map.ID)));
        Assert.Equal("sweet", Scalar("SELECT YMaxLabel FROM Maps WHERE ID=" + map.ID));
    }

    // Interpolation: halfway between two recipes every ingredient has the mean of its two weights.
    [Fact]
    public void InterpolationHalfwayTakesTheMeanWeights()
    {
        var a = new Recipe2 { Name = "A" };
        a.ingredients.Add(new Ingredient2 { guid = "milk", Name = "Milk", Weight = 600 });
        var b = new Recipe2 { Name = "B" };
        b.ingredients.Add(new Ingredient2 { guid = "milk", Name = "Milk", Weight = 400 });
        using (var form = new InterpolateForm())
        {
            typeof(InterpolateForm).GetField("fA", Private).SetValue(form, a);
            typeof(InterpolateForm).GetField("fB", Private).SetValue(form, b);
            form.Show();
            var slider = (TrackBar)form.Controls.Find("tbValue", true)[0];
            slider.Value = slider.Maximum / 2;
            Assert.Equal(500, form.r.ingredients.Single().Weight, 6);
        }
    }
}

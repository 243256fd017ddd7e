/*
 * Shows a modal window where the user picks a saved radar-chart combination, and draws every
 * recipe passed in as one colored series. On load, Query fills cbCombination from SQLite, or an
 * unsaved default is added when nothing is stored. Selecting an entry runs CombinationChanged,
 * which rebuilds the axes and series from scratch. The add, edit and delete buttons persist a
 * RadarChartData through Save or DeleteSQL, then update the combo box so the chart is redrawn.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows.Forms;

namespace IceCreamCalculator;

public partial class RadarChartForm : Form
{
    private List<Recipe> listOfRecipes;

    public RadarChartForm(List<Recipe> recipes)
    {
        InitializeComponent();
        Translator.TranslateControl(this);

        listOfRecipes = recipes;
    }

    /// <summary>
    /// The form is shown modally and disposed by the using declaration when ShowDialog returns.
    /// </summary>
    public static void Apply(List<Recipe> recipes)
    {
        using var frmRadar = new RadarChartForm(recipes);
        frmRadar.ShowDialog();
    }

    private void ShowLegendCheckChanged(object? sender, EventArgs e)
    {
        radarChart.ShowLegend = showLegend.Checked;
        radarChart.Invalidate();
    }

    /// <summary>
    /// Item rows are grouped by radar id first, then each chart row takes its group. A chart with
    /// no items gets an empty Data list, and items matching no chart are dropped. Example: item ids
    /// 1, 1, 2 with charts 1 and 3 give chart 1 two axes and chart 3 none.
    /// </summary>
    private List<RadarChartData> Query()
    {
        var ret = new List<RadarChartData>();

        var connectionString = ICEAPI.ConnectionString();

        var conn = new SQLiteConnection(RadarChartStrings.DataSourcePrefix() + connectionString);

        try
        {
            conn.Open();
            var cmd = conn.CreateCommand();
            cmd.CommandText = RadarChartStrings.SelectRadarChartItemsSql();

            var reader = cmd.ExecuteReader();
            Dictionary<int, List<RadarData>> d = new();
            while (reader.Read())
            {
                var rid = Convert.ToInt32(reader[RadarChartStrings.RadarIdColumn()]);
                var bname = Convert.ToString(reader[RadarChartStrings.DataNameColumn()]);
                var cap = Convert.ToString(reader[RadarChartStrings.CaptionColumn()]);
                var min = Convert.ToDouble(reader[RadarChartStrings.MinColumn()]);
                var max = Convert.ToDouble(reader[RadarChartStrings.MaxColumn()]);

                var r = new RadarData(bname, cap, min, max);
                
                if(!d.ContainsKey(rid))
                    d[rid] = new List<RadarData>();
                d[rid].Add(r);
            }
            reader.Close();
            
            cmd.CommandText = RadarChartStrings.SelectRadarChartsSql();

            reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                var r = new RadarChartData();
                r.Name = Convert.ToString(reader[RadarChartStrings.NameColumn()]);
                r.ID = Convert.ToInt32(reader[RadarChartStrings.IdColumn()]);
                if (d.ContainsKey(r.ID))
                    r.Data.AddRange(d[r.ID]);
                ret.Add(r);
            }
            reader.Close();
        }
        finally
        {
            conn.Close();
        }

        return ret;
    }
    
    private void RadarChartForm_Load(object? sender, EventArgs e)
    {
        var list = Query();
        
        // The default keeps ID -1, so it reaches the database only if edited and saved, through
        // SaveAdd.
        if(list.Count <= 0)
        {
            var rr = new RadarChartData();
            rr.Name = RadarChartStrings.StandardName();
            rr.Data.Add(new RadarData(RadarChartStrings.asW(), RadarChartStrings.auD(), 0, 100));
            rr.Data.Add(new RadarData(RadarChartStrings.asX(), RadarChartStrings.aug(), 0, 100));
            rr.Data.Add(new RadarData(RadarChartStrings.asY(), RadarChartStrings.atA(), 0, 100));
            rr.Data.Add(new RadarData(RadarChartStrings.atB(), RadarChartStrings.atB(), 0, 300));
            list.Add(rr);
        }
        
        foreach (var rrr in list)
        {
            cbCombination.Items.Add(rrr);
        }
        
        // Going from -1 to 0 raises SelectedIndexChanged, which draws the first combination.
        cbCombination.SelectedIndex = 0;
    }

    private void CombinationChanged(object? sender, EventArgs e)
    {
        // A new instance on every call restarts the color sequence, so each recipe keeps its color
        // position across rebuilds.
        ColorSmooth cs = new ColorSmooth(0.1, 0.9, 0.8);
        
        var com = cbCombination.SelectedItem as RadarChartData;

        radarChart.Clear();

        if (com == null)
            return;
        
        foreach(var r in com.Data)
        {
            radarChart.AddData(r.DataName, r.Caption, r.Min, r.Max);
        }

        // Calc runs before GetDataDict so the plotted values are current. An axis whose DataName
        // is missing from the dictionary gets no value for that recipe.
        foreach(var recipe in listOfRecipes)
        {
            recipe.Calc();
            var rd = recipe.GetDataDict(true);

            RadarItem ri = new RadarItem();
            ri.Name = recipe.Name;
            ri.Col = cs.GetNextColor();
            
            foreach(var r in com.Data)
            {
                if(rd.ContainsKey(r.DataName))
                    ri.Values[r.DataName ] = rd[r.DataName].V;
            }
            
            radarChart.AddItem(ri); 
        }

        radarChart.Invalidate();
    }

    private void btnAdd_Click(object? sender, EventArgs e)
    {
        pnlTitle.Focus();
        
        var r = new RadarChartData();
        // Index 0 requires the form to have been given at least one recipe. Nothing is saved or
        // listed unless the dialog returns true.
        var erf = EditRadarChartForm.Apply(listOfRecipes[0], r);

        if(erf)
        {
            r.Save();
            var it = cbCombination.Items.Add(r);
            cbCombination.SelectedIndex = it;
        }
    }

    private void btnEdit_Click(object? sender, EventArgs e)
    {
        pnlTitle.Focus();

        if (cbCombination.SelectedItem == null)
            return;
        
        var r = cbCombination.SelectedItem as RadarChartData;
        var erf = EditRadarChartForm.Apply(listOfRecipes[0], r);

        if(erf)
        {
            r.Save();
            var it = cbCombination.SelectedIndex;
            // Reassigning the item refreshes its displayed name after a rename. The index does not
            // change, so no event fires, and the chart is rebuilt by the explicit call below.
            cbCombination.Items[it] = r;
            CombinationChanged(this, EventArgs.Empty);
        }
    }

    private void btnDel_Click(object? sender, EventArgs e)
    {
        pnlTitle.Focus();

        if(cbCombination.SelectedIndex < 0)
            return;
        
        if(MessageBox.Show(LTF.AreYouSureQ, LTF.Delete, MessageBoxButtons.YesNo, 
               MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)== DialogResult.Yes)
        {
            (cbCombination.SelectedItem as RadarChartData)!.DeleteSQL();

            var index = cbCombination.SelectedIndex;
            cbCombination.Items.RemoveAt(index);

            // Example: with three entries, deleting index 2 moves the selection to index 1.
            // Deleting the only entry leaves -1 and an empty chart.
            if(index >= cbCombination.Items.Count)
                index--;
            
            cbCombination.SelectedIndex = index;

            if (cbCombination.SelectedIndex < 0)
            {
                radarChart.Clear();
            }
        }
    }

    private void ClampMaxChanged(object? sender, EventArgs e)
    {
        radarChart.ClampMax = clampMax.Checked;
        radarChart.Invalidate();
    }

    private void AutoAdjustChanged(object? sender, EventArgs e)
    {
        radarChart.AutoAdjust = autoAdjust.Checked;
        radarChart.Invalidate();
    }

    private void RadarChartForm_HelpButtonClicked(object? sender, System.ComponentModel.CancelEventArgs e)
    {
        // Cancelling keeps the form out of its built-in help mode, and the help address is opened
        // instead.
        e.Cancel = true;
        ICEAPI.ProcessStart(RadarChartStrings.HelpUrl(), RadarChartStrings.Empty());
    }
}

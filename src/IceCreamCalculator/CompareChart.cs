using System.Windows.Forms.DataVisualization.Charting;

namespace IceCreamCalculator
{
	// The recipes of the open tabs side by side: one column series a recipe over the figures of the chart shown.
	public class CompareChart : Form
	{
		public static void Apply(List<Recipe> recipes, ICCChart graph)
		{
			var chart = new System.Windows.Forms.DataVisualization.Charting.Chart { Dock = DockStyle.Fill };
			chart.ChartAreas.Add(new ChartArea());
			chart.Legends.Add(new Legend { Docking = Docking.Top });
			foreach (Recipe r in recipes)
			{
				var s = new Series(r.Name) { ChartType = SeriesChartType.Column, IsValueShownAsLabel = true, LabelFormat = "0.0" };
				Dictionary<string, double> data = r.ChartData();
				// A null chart gives each recipe a series with no points.
				foreach (DataItem di in graph?.Data ?? new List<DataItem>())
					s.Points.AddXY(di.GetDisplayName(), data.TryGetValue(di.DataName, out double v) ? v * di.Scale : 0);
				chart.Series.Add(s);
			}
			using (var f = new CompareChart { Text = LTF.CompareChart, ClientSize = new Size(800, 500), StartPosition = FormStartPosition.CenterParent })
			{
				f.Controls.Add(chart);
				f.ShowDialog();
			}
		}
	}
}

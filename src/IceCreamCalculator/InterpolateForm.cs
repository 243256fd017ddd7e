using System;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using System.Collections.Generic;

namespace IceCreamCalculator
{
    public partial class InterpolateForm : Form
    {
		/// <summary>
		/// fA and fB are the chosen recipes, and rA and rB are aligned copies of them. r is the
		/// blend shown and returned.
		/// </summary>
		Recipe2? fA = null;
		Recipe2? fB = null;

        public Recipe2? r;
		Recipe2? rA = null;
        Recipe2? rB = null;

        public InterpolateForm()
		{
			InitializeComponent();

			// Стремно это конечно - решения лучше не придумано
			table.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(table, true, null);
		}



		public static Recipe2? Apply()
		{
			using (InterpolateForm frm= new InterpolateForm())
			{
				if (frm.ShowDialog() == DialogResult.OK)
				{
					return frm.r;
				}
			}

			return null;
		}



		private void btnChooseA_Click(object sender, EventArgs e)
		{
			// A cancelled file dialog keeps the previous recipe. r is cleared so Calculate
			// rebuilds all three copies.
			fA = Choose() ?? fA;
			r = null;
			Calculate();
		}

		private void btnChooseB_Click(object sender, EventArgs e)
		{
			fB = Choose() ?? fB;
			r = null;
			Calculate();
		}

		private static Recipe2? Choose()
		{
			using (OpenFileDialog dlg = new OpenFileDialog { Filter = LTF.Recipe + "|*.ice.json;*.V1.LZ4;*.v1.lz4" })
			{
				if (dlg.ShowDialog() != DialogResult.OK) return null;
				// The extension is compared upper-cased, so ".lz4" and ".LZ4" both load as
				// Recipe2.
				if (dlg.FileName.ToUpperInvariant().EndsWith(".LZ4")) return Recipe2.Load(dlg.FileName, true);
				// the window's recipe file (.ice.json): its ingredients as older ones, matched by name
				Recipe rec = Recipe.Open(dlg.FileName);
				Recipe2 res = new Recipe2 { Name = rec.Name };
				foreach (Ingredient i in rec.Ingredients)
				{
					// guid is the untranslated name, so ingredients of .ice.json recipes pair up
					// by that name. A nutrient the ingredient lacks keeps its default Val.
					Ingredient2 d = new Ingredient2 { guid = i.NameUntranslated, Name = i.Name, NameUntranslated = i.NameUntranslated };
					foreach (var n in d.Base) n.Val = i.Item(n.Name)?.Val ?? n.Val;
					d.Weight = i.Weight;
					res.ingredients.Add(d);
				}
				return res;
			}
		}



		private void Calculate()
		{
			labA.Text = (fA != null ? fA.Name : "");
			labB.Text = (fB != null ? fB.Name : "");

			if (r == null && fA!=null && fB!=null)
			{
				// Строим r, rA и rB
				r = AlignIngredients(fA, fB);
				r.Name = LTF.Noname;
				// rA is aligned against fB and rB against fA, so both hold the same set of guids,
				// with zeros where a recipe lacks an ingredient.
				rA = AlignIngredients(fA, fB);
				rB = AlignIngredients(fB, fA);

				// Сортируем ингредиенты. Это нужно не для этой формы, а для ChangeInterpolationationForm.
				r.ingredients.Sort((d, e) => d.guid.CompareTo(e.guid));
				// Update pairs r, rA and rB by index, so all three must receive the same sorts in
				// the same order.
				rA.ingredients.Sort((d, e) => d.guid.CompareTo(e.guid));
				rB.ingredients.Sort((d, e) => d.guid.CompareTo(e.guid));

				// А это для отображения на форме.
				r.ingredients.Sort((d, e) => d.Name.CompareTo(e.Name));
				rA.ingredients.Sort((d, e) => d.Name.CompareTo(e.Name));
				rB.ingredients.Sort((d, e) => d.Name.CompareTo(e.Name));

				// Сбрасываем ползунок
				tbValue.Value = 0;

				// Сбрасываем максимум оси Y
				((ChartArea)chart.ChartAreas[0]).AxisY.Maximum = 100;
			}

			// x is the slider share of its maximum: 25 of 100 gives 0.25.
			Update((double)tbValue.Value / tbValue.Maximum);
		}

		private void Update(double x)
		{
			// Обновляем таблицу
			table.Rows.Clear();

			labPercentA.Text = ((1 - x) * 100).ToString("F0") + "%";
			labPercentB.Text = (x * 100).ToString("F0") + "%";

			// The table is emptied and the labels set even while a recipe is still missing.
			if (r == null) return;

			// Обновляем количество ингредиентов в r
			for (int i = 0; i < r.ingredients.Count; i++)
			{
				// This is a linear blend: A 200, B 0 and x 0.25 give 200 + (0 - 200) * 0.25 = 150.
				r.ingredients[i].Weight =
					rA.ingredients[i].Weight +
					(rB.ingredients[i].Weight - rA.ingredients[i].Weight) * x;
			}

			// Выводим список ингредиентов в таблицу
			for (int i = 0; i < r.ingredients.Count; i++)
			{
				int index = table.Rows.Add();
				table.Rows[index].Cells[0].Value = r.ingredients[i].Name;
				table.Rows[index].Cells[1].Value = r.ingredients[i].WeightStr;
			}

			// Анализ рецепта
			Update(r.Calc(true, 4));
		}

		private void Update(RecipeInfo2? info)
		{
			Dictionary<string, double> ingrDict = info.ChartData();

			chart.Titles[0].Text = Translator.GetString(ICCForm.ChartName);
			chart.Series["Data"].Points.Clear();

			foreach (var item in DesignChartForm.GetChart().Data)
			{
				chart.Series["Data"].Points.AddXY(item.Caption, ingrDict[item.DataName]*item.Scale);
				// The bar is scaled by item.Scale but checked unscaled. Below range turns red,
				// above turns green, and in range keeps the series colour.
				int res = item.CheckRange(ingrDict[item.DataName], 1);

				if (res < 0)
					chart.Series["Data"].Points[chart.Series["Data"].Points.Count - 1].Color = System.Drawing.Color.FromArgb(255, 100, 100);
				else if (res > 0)
					chart.Series["Data"].Points[chart.Series["Data"].Points.Count - 1].Color = System.Drawing.Color.FromArgb(90, 240, 100);
			}

			chart.Series["Markers"].Points.Clear();
		}

		/// <summary>
		/// Создает копию рецепта и выравнивает ингредиенты, чтобы все рецепты имели одинаковый набор. Те, которых нет по сравнению с простым, добаляются с нулевым количеством.
		/// </summary>
		/// <param name="baseRecipe">Ригинальный рецепт</param>
		/// <param name="d">рецепт, по отношению к которому идет выравнивание</param>
		/// <returns></returns>
		private Recipe2 AlignIngredients(Recipe2 baseRecipe, Recipe2 d)
		{
			Recipe2 e = new Recipe2(baseRecipe);

			// Пробигаемся по всем ингредиенам рецепта d
			foreach (var item in d.ingredients)
			{
				bool b = false;

				// Проверяем, есть ли ингридиент в рецепте Е
				foreach (var ingredient in e.ingredients)
				{
					if (item.guid == ingredient.guid)
					{
						// Есть
						b = true;
						break;
					}
				}

				if (!b)
				{
					// Нет - добавляем
					Ingredient2 ing = new Ingredient2(item);
					// The weight is zero so the blend runs from nothing up to the other recipe's
					// amount.
					ing.Weight = 0; // Ноль!
					e.ingredients.Add(ing);
				}
			}

			return e;
		}

		// События

		private void InterpolateForm_Load(object sender, EventArgs e)
		{
			Calculate();
		}

		private void tbValue_ValueChanged(object sender, EventArgs e)
		{
			Calculate();
		}

		private void InterpolateForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling stops the context-help cursor; the help page opens instead.
			e.Cancel = true;
			ICEAPI.ProcessStart("help/interpolation.html", "");
		}
    }
}

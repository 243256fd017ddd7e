/*
 * Compares the ingredients fetched from the online database with local ingredients linked to them
 * by OldID, and lets the user copy the online values into the local records. Form_Load fetches the
 * online list and indexes local ingredients by OldID, then Display fills the grid with one row per
 * online ingredient that is either absent locally or differs in a compared value. Each row keeps
 * the online object in column 0, the local ingredient or a placeholder in column 1, and a status
 * text in column 2. The update button and a confirmed double-click both write changes through
 * bUpdateFromOnline_Click, which acts on the selected rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IceCreamCalculator
{
	public partial class OnlineDatabaseForm : Form
	{
		private List<Ingredient2> ingredients = new List<Ingredient2>();
		/// <summary>
		/// Local ingredients keyed by OldID, the key that Display matches against each online DBID.
		/// </summary>
		private Dictionary<int, Ingredient> existing = new Dictionary<int, Ingredient>();

		public OnlineDatabaseForm()
		{
			InitializeComponent();

			Translator.TranslateControl(this);
		}

		public static void Apply()
		{
			using (OnlineDatabaseForm form = new OnlineDatabaseForm())
				form.ShowDialog();
		}

		private void Form_Load(object sender, EventArgs e)
		{
			ingredients = ICEAPI.SQLIngredients2();

			foreach (Ingredient i in App.Ingredients.Values)
			{
				// Ingredients with a negative OldID are left out, so they never match an online
				// row.
				if (i.OldID >= 0)
				{
					// When two local ingredients share an OldID, the first one enumerated wins.
					if (!existing.ContainsKey(i.OldID))
						existing.Add(i.OldID, i);
				}
			}

			Display();
		}

		/// <summary>
		/// Rebuilds the grid from scratch, so calling it again does not duplicate rows.
		/// </summary>
		private void Display()
		{
			dataGridView1.Rows.Clear();

			foreach (Ingredient2 i2 in ingredients)
			{
				int id = i2.DBID;

				if (existing.ContainsKey(id))
				{
					Ingredient i1 = existing[id];

					// Online entries whose compared values all match the local copy get no row at
					// all.
					if (Equals(i1, i2))
						continue;

					var row = dataGridView1.Rows[dataGridView1.Rows.Add()];
					row.Cells[0].Value = i2;
					row.Cells[1].Value = i1;
					row.Cells[2].Value = LTF.Changed;

					row.Cells[2].Style.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
					row.Cells[2].Style.SelectionBackColor = System.Drawing.Color.FromArgb(255, 192, 192);
					row.Cells[2].Style.SelectionForeColor = System.Drawing.Color.Black;
				}
				else
				{
					var row = dataGridView1.Rows[dataGridView1.Rows.Add()];
					row.Cells[0].Value = i2;

					// Placeholder for the local side; the update handler treats a row as new when
					// this cell's ID is below zero.
					Ingredient i1 = new Ingredient();
					i1.Name = OnlineDatabaseTexts.Empty;
					row.Cells[1].Value = i1;
					row.Cells[2].Value = LTF.New;

					row.Cells[2].Style.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
					row.Cells[2].Style.SelectionBackColor = System.Drawing.Color.FromArgb(255, 192, 192);
					row.Cells[2].Style.SelectionForeColor = System.Drawing.Color.Black;
				}
			}
		}

		/// <summary>
		/// Absolute tolerance of 1e-6: 2.0000004 and 2.0 count as equal, 2.00001 and 2.0 do not.
		/// </summary>
		private bool SameValue(double v1, double v2)
		{
			return Math.Abs(v1 - v2) < 0.000001;
		}

		/// <summary>
		/// Compares the numeric values one field at a time and returns false at the first
		/// difference; name, category, cost and g/mL are not compared.
		/// </summary>
		private bool Equals(Ingredient i1, Ingredient2 i2)
		{
			if (!SameValue(i1.AmountMin.Val, i2.AmountMin.Val))
				return false;

			if (!SameValue(i1.AmountMax.Val, i2.AmountMax.Val))
				return false;

			if (!SameValue(i1.Energy.Val, i2.Energy.Val))
				return false;

			if (!SameValue(i1.Water.Val, i2.Water.Val))
				return false;

			if (!SameValue(i1.TotalFat.Val, i2.TotalFat.Val))
				return false;

			if (!SameValue(i1.SaturatedFat.Val, i2.SaturatedFat.Val))
				return false;

			if (!SameValue(i1.TransFat.Val, i2.TransFat.Val))
				return false;

			if (!SameValue(i1.CacaoFat.Val, i2.CacaoFat.Val))
				return false;

			if (!SameValue(i1.MilkFat.Val, i2.MilkFat.Val))
				return false;

			if (!SameValue(i1.OtherFat.Val, i2.OtherFat.Val))
				return false;

			if (!SameValue(i1.Cholesterol.Val, i2.Cholesterol.Val))
				return false;

			if (!SameValue(i1.Sodium.Val, i2.Sodium.Val))
				return false;

			if (!SameValue(i1.Salt.Val, i2.Salt.Val))
				return false;

			if (!SameValue(i1.Alcohol.Val, i2.Alcohol.Val))
				return false;

			if (!SameValue(i1.Carbohydrates.Val, i2.Carbohydrates.Val))
				return false;

			if (!SameValue(i1.Fiber.Val, i2.Fiber.Val))
				return false;

			if (!SameValue(i1.TotalSugars.Val, i2.TotalSugars.Val))
				return false;

			if (!SameValue(i1.Sugar2.Val, i2.Sugar2.Val))
				return false;

			if (!SameValue(i1.AddedSugars.Val, i2.AddedSugars.Val))
				return false;

			if (!SameValue(i1.Lactose.Val, i2.Lactose.Val))
				return false;

			if (!SameValue(i1.Polyols.Val, i2.Polyols.Val))
				return false;

			if (!SameValue(i1.Protein.Val, i2.Protein.Val))
				return false;

			if (!SameValue(i1.VitaminD.Val, i2.VitaminD.Val))
				return false;

			if (!SameValue(i1.Calcium.Val, i2.Calcium.Val))
				return false;

			if (!SameValue(i1.Iron.Val, i2.Iron.Val))
				return false;

			if (!SameValue(i1.Potassium.Val, i2.Potassium.Val))
				return false;

			if (!SameValue(i1.OtherSolids.Val, i2.OtherSolids.Val))
				return false;

			if (!SameValue(i1.CocoaSolids.Val, i2.CacaoSolids.Val))
				return false;

			if (!SameValue(i1.TSNF.Val, i2.TSNF.Val))
				return false;

			if (!SameValue(i1.TotalSolids.Val, i2.TotalSolids.Val))
				return false;

			if (!SameValue(i1.MSNF.Val, i2.MSNF.Val))
				return false;

			if (!SameValue(i1.Stabilizers.Val, i2.Stabilizers.Val))
				return false;

			if (!SameValue(i1.Emulsifiers.Val, i2.Emulsifiers.Val))
				return false;

			if (!SameValue(i1.PAC.Val, i2.PAC.Val))
				return false;

			if (!SameValue(i1.POD.Val, i2.POD.Val))
				return false;

			if (!SameValue(i1.HF.Val, i2.HF.Val))
				return false;

			return true;
		}

		/// <summary>
		/// Rows stay in the grid after updating; only their local cell and status change to
		/// Updated, shown in green.
		/// </summary>
		private void bUpdateFromOnline_Click(object sender, EventArgs e)
		{
			foreach (DataGridViewRow r in dataGridView1.SelectedRows)
			{
				Ingredient2 i2 = r.Cells[0].Value as Ingredient2;
				Ingredient i1 = r.Cells[1].Value as Ingredient;

				if (i1.ID < 0)
				{
					i1 = new Ingredient(i2);
					// GetCategoryID returns -1 when no category name matches, and that value is
					// assigned here unchecked.
					i1.CategoryID = GetCategoryID(i2.Category);
					i1.Save();

					r.Cells[1].Value = i1;
					r.Cells[2].Value = LTF.Updated;

					r.Cells[2].Style.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
					r.Cells[2].Style.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 192);
					r.Cells[2].Style.SelectionForeColor = System.Drawing.Color.Black;
				}
				else
				{
					// Keep old values for these since they're not from database:
					double gpl = i1.GramPermL;
					double cost = i1.CostPerKg;
					// CopyNutrientsFrom overwrites the local fields, so the two values saved just
					// above are written back afterwards.
					i1.CopyNutrientsFrom(i2);
					i1.GramPermL = gpl;
					i1.CostPerKg = cost;

					int categoryID = GetCategoryID(i2.Category);

					// An unmatched category keeps the local ingredient's existing category instead
					// of overwriting it with -1.
					if (categoryID != -1)
						i1.CategoryID = categoryID;

					i1.Save();

					r.Cells[1].Value = i1;
					r.Cells[2].Value = LTF.Updated;

					r.Cells[2].Style.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
					r.Cells[2].Style.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 192);
					r.Cells[2].Style.SelectionForeColor = System.Drawing.Color.Black;
				}
			}

			dataGridView1.Refresh();
		}

		/// <summary>
		/// Matches names case-insensitively through invariant upper case and returns the first
		/// matching category's ID.
		/// </summary>
		private int GetCategoryID(string c)
		{
			foreach (Category cat in App.Categories.Values)
			{
				if (cat.Name.ToUpperInvariant() == c.ToUpperInvariant())
				{
					return cat.ID;
				}
			}

			return -1;
		}

		private void OnlineDatabaseForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling the event stops the form from entering its built-in help mode; the help
			// page is opened instead.
			e.Cancel = true;
			ICEAPI.ProcessStart(OnlineDatabaseTexts.HelpUrl, OnlineDatabaseTexts.Empty);
		}

		private void dataGridView1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (dataGridView1.CurrentRow == null)
				return;

			int iRow = dataGridView1.CurrentRow.Index;

			if (iRow < 0)
				return;

			var statusText = dataGridView1.Rows[iRow].Cells[2].Value.ToString();
			
			// Only Changed rows open the comparison; New and Updated rows ignore double-clicks.
			if (statusText == LTF.Changed)
			{
				Ingredient2 i2 = dataGridView1.Rows[iRow].Cells[0].Value as Ingredient2;
				Ingredient i = dataGridView1.Rows[iRow].Cells[1].Value as Ingredient;

				Ingredient i1 = new Ingredient(i2);

				if (CompareIngredientForm.Apply(i, i1))
				{
					// The update handler walks SelectedRows, so the selection is narrowed to this
					// row before the handler is reused.
					dataGridView1.ClearSelection();
					dataGridView1.Rows[iRow].Selected = true;
					bUpdateFromOnline_Click(sender, e);
				}
			}
		}
	}
}

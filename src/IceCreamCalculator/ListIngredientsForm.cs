/*
 * Shows the total ingredient needs for a list of recipes in a modal dialog. Loading puts one row
 * per recipe in productionGrid, with a Production object in the Tag of that row's first cell.
 * Every recalculation rebuilds ingredientGrid from those tags. The radio buttons pick between
 * summed ingredients with a bold totals row and a breakdown of mix products. A custom sort
 * comparison keeps the totals row last and orders numeric columns by value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
	/// <summary>
	/// Form for displaying total ingredient requirements for recipe(s).
	/// </summary>
	public class ListIngredientsForm : Form
	{
		/// <summary>
		/// Recipe(s) to be produced.
		/// </summary>
		private List<Recipe> recipes;

		private IContainer components = null;
		private DataGridView ingredientGrid;
		private DataGridViewTextBoxColumn ingredientNameColumn;
		private DataGridViewTextBoxColumn amountColumn;
		private DataGridViewTextBoxColumn costColumn;
		private Panel optionsPanel;
		/// <summary>
		/// These three radio buttons share one panel, so only one is checked at a time.
		/// excludeEvaporation has no check of its own; it takes effect by leaving placeEvaporation
		/// unchecked.
		/// </summary>
		private RadioButton excludeEvaporation;
		private RadioButton showMixes;
		private RadioButton placeEvaporation;
		/// <summary>
		/// Each row here carries, in its first cell's Tag, the Production that both recalculation
		/// methods read.
		/// </summary>
		private DataGridView productionGrid;
		private DataGridViewTextBoxColumn recipeNameColumn;
		private DataGridViewTextBoxColumn weightColumn;

		/// <summary>
		/// Creates an instance of the <see cref="ListIngredientsForm"/>
		/// </summary>
		/// <param name="recipes">Recipe(s) to be produced.</param>
		public ListIngredientsForm(List<Recipe> recipes)
		{
			InitializeComponent();
			// Runs after InitializeComponent because the controls it translates must already
			// exist.
			Translator.TranslateControl(this);
			// The recipes are only read in the Load handler, so they are stored here and not
			// turned into rows yet.
			this.recipes = recipes;
		}

		/// <summary>
		/// Handles the Load event of the ListIngredientsForm control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void ListIngredientsForm_Load(object sender, EventArgs e)
		{
			foreach (Recipe r in recipes)
			{
				// Rows.Add returns the new row's index, which is used to reach the row's first
				// cell.
				int i = productionGrid.Rows.Add(r.Name, r.IMix.FinalWeightStr);
				Production p = new Production(r);
				productionGrid.Rows[i].Cells[0].Tag = p;
			}
			productionGrid.ClearSelection();
			// Fills ingredientGrid for the first time, using the default option (placeEvaporation
			// is checked).
			RecalculateCost();
		}

		/// <summary>
		/// Recalculates ingredient costs and quantities, and updates the ingredientGrid.
		/// </summary>
		private void RecalculateCost()
		{
			if (showMixes.Checked)
			{
				RecalculateMixes();
				return;
			}

			// The current sort column and direction are saved before the rows are cleared, and
			// reapplied after rebuilding. The None order maps to Descending, but it is only used
			// when a sorted column exists.
			DataGridViewColumn sortedCol = ingredientGrid.SortedColumn;
			ListSortDirection sortOrder = ingredientGrid.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;

			ingredientGrid.Rows.Clear();

			// These maps are keyed by ingredient name, not ID, so ingredients that share a name
			// merge into one row. The added map keeps the first instance, which becomes that row's
			// Tag.
			Dictionary<string, double> mixedAmount = new Dictionary<string, double>();
			Dictionary<string, double> mixedCost = new Dictionary<string, double>();
			Dictionary<string, Ingredient> added = new Dictionary<string, Ingredient>();

			double totalAmount = 0;
			double totalCost = 0;

			foreach (DataGridViewRow row in productionGrid.Rows)
			{
				Production p = row.Cells[0].Tag as Production;
				// Passes true only when placeEvaporation is checked, so the excludeEvaporation
				// option reaches here as false.
				List<Ingredient> mixIngredients = p.GetIngredients(placeEvaporation.Checked, false);
				foreach (Ingredient i in mixIngredients)
				{
					// Ingredients with an entry in Globals.idCostMap get that entry's CostPerKg;
					// those without one keep their own.
					if (Globals.idCostMap.ContainsKey(i.ID)) i.CostPerKg = Globals.idCostMap[i.ID].CostPerKg;
					if (!mixedAmount.ContainsKey(i.Name)) mixedAmount[i.Name] = 0;
					if (!mixedCost.ContainsKey(i.Name)) mixedCost[i.Name] = 0;
					if (!added.ContainsKey(i.Name)) added[i.Name] = i;

					// The amount is the weight times the scale, so Weight 200 with Scale 1.5 adds
					// 300.
					mixedAmount[i.Name] += (i.Weight * i.Scale);
					mixedCost[i.Name] += i.Cost;

					totalAmount += (i.Weight * i.Scale);
					totalCost += i.Cost;
				}
			}

			// Rows are added in ascending key order, so a fresh grid is alphabetical until the
			// saved sort is reapplied.
			foreach (string key in mixedAmount.Keys.ToList().OrderBy(x => x))
			{
				int r = ingredientGrid.Rows.Add();
				ingredientGrid.Rows[r].Cells[0].Value = key;
				ingredientGrid.Rows[r].Cells[1].Value = mixedAmount[key].ToString(ListIngredientsTexts.GramsFormat, CultureInfo.InvariantCulture);
				ingredientGrid.Rows[r].Cells[2].Value = mixedCost[key].ToString(ListIngredientsTexts.GramsFormat, CultureInfo.InvariantCulture);
				ingredientGrid.Rows[r].Tag = added[key];
			}
			// Add totals line
			int j = ingredientGrid.Rows.Add();
			// ResultsGrid_SortCompare uses this tag to find the totals row.
			ingredientGrid.Rows[j].Tag = Tags.TotalRow;
			ingredientGrid.Rows[j].Cells[0].Value = LTF.Total;
			ingredientGrid.Rows[j].Cells[1].Value = totalAmount.ToString(ListIngredientsTexts.GramsFormat, CultureInfo.InvariantCulture);
			ingredientGrid.Rows[j].Cells[2].Value = totalCost.ToString(ListIngredientsTexts.GramsFormat, CultureInfo.InvariantCulture);
			ingredientGrid.Rows[j].DefaultCellStyle.Font = new Font(ingredientGrid.Font, FontStyle.Bold);

			if (sortedCol != null)
			{
				// Re-sorts with the saved column and direction, which also moves the totals row
				// back to the end.
				ingredientGrid.Sort(ingredientGrid.Columns[sortedCol.Name], sortOrder);
			}

			ingredientGrid.Refresh();
		}

		/// <summary>
		/// Recalculates mix product needs from recipe production requirements.
		/// </summary>
		private void RecalculateMixes()
		{
			DataGridViewColumn sortedCol = ingredientGrid.SortedColumn;
			ListSortDirection sortOrder = ingredientGrid.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;

			ingredientGrid.Rows.Clear();

			// mixes holds the amount each recipe yields for its product, amounts holds what each
			// product must supply, and nomix holds the unmet amount per ingredient ID.
			Dictionary<Product, double> mixes = new Dictionary<Product, double>();
			Dictionary<Product, double> amounts = new Dictionary<Product, double>();
			Dictionary<int, double> nomix = new Dictionary<int, double>();

			// Display mix products required
			foreach (DataGridViewRow row in productionGrid.Rows)
			{
				Production p = row.Cells[0].Tag as Production;
				if (p == null)
				{
					continue;
				}
				Recipe recipe = p.GetRecipe(false);
				// Only the first product linked to the recipe receives the yield.
				List<Product> products = Globals.products.Values.Where(prod => prod.RecipeId == recipe.ID).ToList();
				if (products.Count > 0)
				{
					// The yield is the production weight less evaporation, so 1000 at Evaporation
					// 0.1 gives 900.
					double amount = p.weight * (1 - recipe.Evaporation);
					if (!mixes.ContainsKey(products[0]))
						mixes[products[0]] = 0;
					mixes[products[0]] += amount;
				}
			}

			// Calculate mix need
			foreach (DataGridViewRow row in productionGrid.Rows)
			{
				Production p = row.Cells[0].Tag as Production;
				if (p == null)
				{
					continue;
				}
				List<Ingredient> baseIngredients = p.GetRecipe(false).GetBaseIngredients();
				foreach (Ingredient i in baseIngredients)
				{
					List<Product> products = Globals.products.Values.Where(prod => prod.IngredientId == i.ID).ToList();
					if (products.Count > 1)
					{
						// Products are ordered by product type, so lower types are drawn from
						// first.
						products.Sort((a, b) => a.GetProductType().CompareTo(b.GetProductType()));
					}
					double remainder = i.Weight * i.Scale;
					foreach (Product prod in products)
					{
						// Supply is Weight times Quantity times 1000, plus any amount produced by
						// recipes. Weight 2 and Quantity 3 give 6000, and a 900 yield raises this
						// to 6900.
						double supply = prod.Weight * prod.Quantity * 1000;
						if (mixes.ContainsKey(prod))
						{
							supply += mixes[prod];
						}
						// With remainder 8000 and supply 6900, 6900 is used and the leftover 1100
						// goes on to the next product.
						double used = Math.Min(remainder, supply);
						if (!amounts.ContainsKey(prod))
							amounts[prod] = 0;
						amounts[prod] += used;
						remainder -= used;
						if (remainder <= 0)
						{
							break;
						}
					}
					// A shortfall is only recorded when the ingredient has at least one product;
					// ingredients with no products do not appear.
					if ((remainder > 0) && (products.Count > 0))
					{
						if (!nomix.ContainsKey(i.ID))
							nomix[i.ID] = 0;
						nomix[i.ID] += remainder;
					}
				}
			}

			foreach (KeyValuePair<Product, double> entry in mixes)
			{
				int r = ingredientGrid.Rows.Add();
				double amount = entry.Value;
				ingredientGrid.Rows[r].Tag = entry.Key;
				ingredientGrid.Rows[r].Cells[0].Value = entry.Key.Name;
				ingredientGrid.Rows[r].Cells[1].Value = amount.ToString(ListIngredientsTexts.GramsFormat, CultureInfo.InvariantCulture);
				ingredientGrid.Rows[r].Cells[2].Value = Strings.Mixed;
				// Green rows mark products yielded by the listed recipes.
				ingredientGrid.Rows[r].DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
				ingredientGrid.Rows[r].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(134, 178, 134);
			}

			foreach (KeyValuePair<Product, double> entry in amounts)
			{
				int r = ingredientGrid.Rows.Add();
				double amount = entry.Value;
				ingredientGrid.Rows[r].Tag = entry.Key;
				ingredientGrid.Rows[r].Cells[0].Value = entry.Key.Name;
				ingredientGrid.Rows[r].Cells[1].Value = amount.ToString(ListIngredientsTexts.GramsFormat, CultureInfo.InvariantCulture);
				ingredientGrid.Rows[r].Cells[2].Value = Strings.Mixed;
			}

			foreach (KeyValuePair<int, double> entry in nomix)
			{
				int r = ingredientGrid.Rows.Add();
				double amount = entry.Value;
				Ingredient ingredient = Globals.idCostMap[entry.Key];
				List<Product> products = Globals.products.Values.Where(prod => prod.IngredientId == ingredient.ID).ToList();
				string name = ingredient.Name;
				if (products.Count > 0)
				{
					name = products[0].Name;
					ingredientGrid.Rows[r].Tag = products[0];
				}
				ingredientGrid.Rows[r].Cells[0].Value = name;
				// The shortfall is shown as a negative amount on a red row.
				ingredientGrid.Rows[r].Cells[1].Value = (-amount).ToString(ListIngredientsTexts.GramsFormat, CultureInfo.InvariantCulture);
				ingredientGrid.Rows[r].Cells[2].Value = Strings.Mixed;
				ingredientGrid.Rows[r].DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
				ingredientGrid.Rows[r].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(178, 134, 134);
			}

			if (sortedCol != null)
			{
				ingredientGrid.Sort(ingredientGrid.Columns[sortedCol.Name], sortOrder);
			}

			ingredientGrid.Refresh();
		}

		/// <summary>
		/// Open the ListIngredientsForm.
		/// </summary>
		/// <param name="recipes">Recipe(s) to be produced.</param>
		public static void Apply(List<Recipe> recipes)
		{
			using ListIngredientsForm format = new ListIngredientsForm(recipes);
			// The using declaration disposes the form once ShowDialog returns.
			format.ShowDialog();
		}

		/// <summary>
		/// Handles the CheckedChanged event of the option radio buttons.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void placeEvaporation_CheckedChanged(object sender, EventArgs e)
		{
			// All three radio buttons use this handler. Switching options raises CheckedChanged on
			// both the button being unchecked and the one being checked, so the grid is rebuilt
			// twice.
			RecalculateCost();
		}

		/// <summary>
		/// Handles the SortCompare event of the ingredientGrid control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DataGridViewSortCompareEventArgs"/> instance containing the event data.</param>
		private void ResultsGrid_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
		{
			// A row's Tag may be an Ingredient, a Product or the totals marker, and its ToString
			// is compared with Tags.TotalRow.
			bool isTotalRow1 = ingredientGrid.Rows[e.RowIndex1].Tag?.ToString() == Tags.TotalRow;
			bool isTotalRow2 = ingredientGrid.Rows[e.RowIndex2].Tag?.ToString() == Tags.TotalRow;

			SortOrder o = ingredientGrid.SortOrder;

			if (isTotalRow1 && !isTotalRow2)
			{
				// The sign follows the sort order because the grid reverses comparison results for
				// descending sorts, which keeps the totals row last in either direction.
				e.SortResult = o == SortOrder.Descending ? -1 : 1;
				e.Handled = true;
				return;
			}

			if (!isTotalRow1 && isTotalRow2)
			{
				e.SortResult = o == SortOrder.Descending ? 1 : -1;
				e.Handled = true;
				return;
			}

			// Values are parsed with the same invariant culture used to format them. Cells that do
			// not parse, such as Strings.Mixed, fall back to a text comparison.
			if ((e.Column.Index == 1) || (e.Column.Index == 2)) // Numeric columns
			{
				double v1;
				bool f1 = double.TryParse(e.CellValue1?.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out v1);
				double v2;
				bool f2 = double.TryParse(e.CellValue2?.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out v2);
				if (f1 && f2)
				{
					e.SortResult = v1.CompareTo(v2);
				}
				else
				{
					e.SortResult = string.Compare(e.CellValue1?.ToString(), e.CellValue2?.ToString(), StringComparison.CurrentCulture);
				}
				e.Handled = true;
				return;
			}

			// Text columns
			e.SortResult = string.Compare(e.CellValue1?.ToString(), e.CellValue2?.ToString(), StringComparison.CurrentCulture);
			e.Handled = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds both read-only grids and the options panel. It connects the three radio buttons
		/// to one CheckedChanged handler, and also connects the custom SortCompare and the Load
		/// handler.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle ingredientAlternatingStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle ingredientHeaderStyle = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ListIngredientsForm));
			DataGridViewCellStyle productionAlternatingStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle productionHeaderStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle productionCellStyle = new DataGridViewCellStyle();
			ingredientGrid = new DataGridView();
			ingredientNameColumn = new DataGridViewTextBoxColumn();
			amountColumn = new DataGridViewTextBoxColumn();
			costColumn = new DataGridViewTextBoxColumn();
			optionsPanel = new Panel();
			excludeEvaporation = new RadioButton();
			showMixes = new RadioButton();
			placeEvaporation = new RadioButton();
			productionGrid = new DataGridView();
			recipeNameColumn = new DataGridViewTextBoxColumn();
			weightColumn = new DataGridViewTextBoxColumn();
			((ISupportInitialize)ingredientGrid).BeginInit();
			optionsPanel.SuspendLayout();
			((ISupportInitialize)productionGrid).BeginInit();
			SuspendLayout();
			// 
			// ingredientGrid
			// 
			ingredientGrid.AllowUserToAddRows = false;
			ingredientGrid.AllowUserToDeleteRows = false;
			ingredientGrid.AllowUserToResizeRows = false;
			ingredientAlternatingStyle.BackColor = Color.WhiteSmoke;
			ingredientGrid.AlternatingRowsDefaultCellStyle = ingredientAlternatingStyle;
			ingredientHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			ingredientHeaderStyle.BackColor = Color.Azure;
			ingredientHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F);
			ingredientHeaderStyle.ForeColor = SystemColors.WindowText;
			ingredientHeaderStyle.SelectionBackColor = SystemColors.Highlight;
			ingredientHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
			ingredientHeaderStyle.WrapMode = DataGridViewTriState.True;
			ingredientGrid.ColumnHeadersDefaultCellStyle = ingredientHeaderStyle;
			resources.ApplyResources(ingredientGrid, "ingredientGrid");
			ingredientGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			ingredientGrid.Columns.AddRange(new DataGridViewColumn[] { ingredientNameColumn, amountColumn, costColumn });
			ingredientGrid.EditMode = DataGridViewEditMode.EditOnEnter;
			ingredientGrid.EnableHeadersVisualStyles = false;
			ingredientGrid.Name = "ingredientGrid";
			ingredientGrid.ReadOnly = true;
			ingredientGrid.RowHeadersVisible = false;
			ingredientGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
			ingredientGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			ingredientGrid.ShowEditingIcon = false;
			ingredientGrid.SortCompare += ResultsGrid_SortCompare;
			// 
			// ingredientNameColumn
			// 
			ingredientNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(ingredientNameColumn, "ingredientNameColumn");
			ingredientNameColumn.Name = "ingredientNameColumn";
			ingredientNameColumn.ReadOnly = true;
			// 
			// amountColumn
			// 
			amountColumn.FillWeight = 20F;
			resources.ApplyResources(amountColumn, "amountColumn");
			amountColumn.Name = "amountColumn";
			amountColumn.ReadOnly = true;
			// 
			// costColumn
			// 
			resources.ApplyResources(costColumn, "costColumn");
			costColumn.Name = "costColumn";
			costColumn.ReadOnly = true;
			// 
			// optionsPanel
			// 
			optionsPanel.Controls.Add(excludeEvaporation);
			optionsPanel.Controls.Add(showMixes);
			optionsPanel.Controls.Add(placeEvaporation);
			resources.ApplyResources(optionsPanel, "optionsPanel");
			optionsPanel.Name = "optionsPanel";
			// 
			// excludeEvaporation
			// 
			resources.ApplyResources(excludeEvaporation, "excludeEvaporation");
			excludeEvaporation.Name = "excludeEvaporation";
			excludeEvaporation.TabStop = true;
			excludeEvaporation.UseVisualStyleBackColor = true;
			excludeEvaporation.CheckedChanged += placeEvaporation_CheckedChanged;
			// 
			// showMixes
			// 
			resources.ApplyResources(showMixes, "showMixes");
			showMixes.Name = "showMixes";
			showMixes.UseVisualStyleBackColor = true;
			showMixes.CheckedChanged += placeEvaporation_CheckedChanged;
			// 
			// placeEvaporation
			// 
			resources.ApplyResources(placeEvaporation, "placeEvaporation");
			placeEvaporation.Checked = true;
			placeEvaporation.Name = "placeEvaporation";
			placeEvaporation.TabStop = true;
			placeEvaporation.UseVisualStyleBackColor = true;
			placeEvaporation.CheckedChanged += placeEvaporation_CheckedChanged;
			// 
			// productionGrid
			// 
			productionGrid.AllowUserToAddRows = false;
			productionGrid.AllowUserToDeleteRows = false;
			productionGrid.AllowUserToResizeRows = false;
			productionAlternatingStyle.BackColor = Color.WhiteSmoke;
			productionGrid.AlternatingRowsDefaultCellStyle = productionAlternatingStyle;
			productionGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			productionHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			productionHeaderStyle.BackColor = Color.Azure;
			productionHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F);
			productionHeaderStyle.ForeColor = SystemColors.WindowText;
			productionHeaderStyle.SelectionBackColor = SystemColors.Highlight;
			productionHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
			productionHeaderStyle.WrapMode = DataGridViewTriState.True;
			productionGrid.ColumnHeadersDefaultCellStyle = productionHeaderStyle;
			resources.ApplyResources(productionGrid, "productionGrid");
			productionGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			productionGrid.Columns.AddRange(new DataGridViewColumn[] { recipeNameColumn, weightColumn });
			productionCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			productionCellStyle.BackColor = SystemColors.Window;
			productionCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			productionCellStyle.ForeColor = SystemColors.ControlText;
			productionCellStyle.SelectionBackColor = SystemColors.Highlight;
			productionCellStyle.SelectionForeColor = SystemColors.HighlightText;
			productionCellStyle.WrapMode = DataGridViewTriState.True;
			productionGrid.DefaultCellStyle = productionCellStyle;
			productionGrid.EditMode = DataGridViewEditMode.EditOnEnter;
			productionGrid.EnableHeadersVisualStyles = false;
			productionGrid.Name = "productionGrid";
			productionGrid.ReadOnly = true;
			productionGrid.RowHeadersVisible = false;
			productionGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
			productionGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			productionGrid.ShowEditingIcon = false;
			// 
			// recipeNameColumn
			// 
			recipeNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(recipeNameColumn, "recipeNameColumn");
			recipeNameColumn.Name = "recipeNameColumn";
			recipeNameColumn.ReadOnly = true;
			// 
			// weightColumn
			// 
			weightColumn.FillWeight = 20F;
			resources.ApplyResources(weightColumn, "weightColumn");
			weightColumn.Name = "weightColumn";
			weightColumn.ReadOnly = true;
			// 
			// ListIngredientsForm
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(ingredientGrid);
			Controls.Add(productionGrid);
			Controls.Add(optionsPanel);
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ListIngredientsForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			Load += ListIngredientsForm_Load;
			((ISupportInitialize)ingredientGrid).EndInit();
			optionsPanel.ResumeLayout(false);
			optionsPanel.PerformLayout();
			((ISupportInitialize)productionGrid).EndInit();
			ResumeLayout(false);
		}
	}
}

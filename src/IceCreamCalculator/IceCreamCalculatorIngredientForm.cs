/*
 * Finds ingredient shares and per-ingredient nutrient values that bring a blend's fat, carbs,
 * sugar, protein, cocoa, cocoa fat and milk fat close to target values, and provides a grid dialog
 * for editing the ingredient records. ChocolateOptimze works on deep copies of the ingredients. It
 * runs two random hill-climbing phases: the first varies shares, the second varies nutrient values
 * inside each min/max range. Each candidate is scored with Error, and at the end the caller's list
 * is refilled with the best copies. ChocolateIngredientForm fills one row per ingredient and keeps
 * the record in the row's Tag. It rewrites that record from the row after each cell edit and saves
 * the tagged records when OK is clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace IceCreamCalculator
{
	public class ChocolateOptimze
	{
		/// <summary>
		/// The caller's list; Calculate clears it and refills it with the optimized copies, so the
		/// caller sees the result through its own list object.
		/// </summary>
		List<ChocolateIngredient> _ings;
		/// <summary>
		/// Deep copies holding the best candidate found so far; candidates are built from copies of
		/// this list, so a rejected candidate never changes it.
		/// </summary>
		List<ChocolateIngredient> _bestIngs;

		double _kcal;
		double _fat;
		double _carbs;
		double _sugar;
		double _protein;
		double _cocoa;
		double _cocoafat;
		double _milkfat;
		/// <summary>
		/// Upper limit for the summed Val of emulsifier-flagged ingredients; Error adds a penalty
		/// of 1000 when it is exceeded.
		/// </summary>
		double _emulsifAdditivesMax;
		double _additivesMax;

		public ChocolateOptimze(List<ChocolateIngredient> ings, double kcal, double fat, double carbs, double sugar,
			double protein, double cocoa,
			double cocoafat, double milkfat, double emulsifiersmax, double additivesmax)
		{
			_ings = ings;
			_bestIngs = IngsCopy(_ings);
			_kcal = kcal;
			_fat = fat;
			_carbs = carbs;
			_sugar = sugar;
			_protein = protein;
			_cocoa = cocoa;
			_cocoafat = cocoafat;
			_milkfat = milkfat;
			_emulsifAdditivesMax = emulsifiersmax;
			_additivesMax = additivesmax;
		}

		/// <summary>
		/// Copies each record with the copy constructor, so changing one list's records does not
		/// affect the other list.
		/// </summary>
		List<ChocolateIngredient> IngsCopy(List<ChocolateIngredient> ings)
		{
			List<ChocolateIngredient> dest = new List<ChocolateIngredient>();
			foreach (ChocolateIngredient ci in ings)
			{
				dest.Add(new ChocolateIngredient(ci));
			}
			return dest;
		}

		/// <summary>
		/// Calculate best amounts of ingredients
		/// </summary>
		/// <returns>Error (smaller is better)</returns>
		public double Calculate()
		{
			// Starting point: every share is 50, except emulsifiers and additives, which start at
			// 1. Each nutrient value starts at the middle of its min/max range.
			foreach (ChocolateIngredient ci in _bestIngs)
			{
				ci.Val = 50.0;
				ci.Fat = (ci.FatMin + ci.FatMax) * 0.5;
				ci.Carbs = (ci.CarbsMin + ci.CarbsMax) * 0.5;
				ci.Sugar = (ci.SugarMin + ci.SugarMax) * 0.5;
				ci.Protein = (ci.ProteinMin + ci.ProteinMax) * 0.5;
				if (ci.Emulsifier || ci.Additive)
					ci.Val = 1.0;
			}
			// Scales the shares to sum to 100. For example, shares 50, 50 and 1 sum to 101 and
			// become about 49.50, 49.50 and 0.99.
			normalize(_bestIngs);
			// The fixed seed gives the same result for the same input on every run.
			Random rand = new Random(42);

			double error = Error(_bestIngs);
			double coeff = 0.5;
			// iterCount only advances on a rejected candidate, so this phase stops after 100000
			// rejections. Each rejection shrinks the step by 0.9999, which leaves coeff near
			// 0.5·e^-10, about 2.3e-5. An accepted candidate keeps the current step.
			for (int iterCount = 0; iterCount < 100000;)
			{
				List<ChocolateIngredient> cis = IngsCopy(_bestIngs);
				changeValBy(cis, rand, coeff);
				normalize(cis);
				// Reorders the share values so they never increase along the list. Ingredient
				// order therefore limits which ingredient can hold the larger share.
				sort(cis);
				double erp1 = Error(cis);
				if (erp1 < error)
				{
					_bestIngs = IngsCopy(cis);
					error = erp1;
					continue;
				}
				coeff *= 0.9999;
				iterCount++;
			}

			// Second phase: shares stay fixed while nutrient values are varied, and the step
			// starts again at 0.5.
			coeff = 0.5;
			for (int iterCount = 0; iterCount < 100000;)
			{
				List<ChocolateIngredient> cis = IngsCopy(_bestIngs);
				// changeParamsBy can pick nothing, so it is tried up to 100 times. If every try
				// fails, the candidate equals the best one and counts as a rejection.
				for (int i = 0; i < 100; i++)
				{
					if (changeParamsBy(cis, rand, coeff)) break;
				}
				
				double erp1 = Error(cis);
				if (erp1 < error)
				{
					_bestIngs = IngsCopy(cis);
					error = erp1;
					continue;
				}
				coeff *= 0.9999;
				iterCount++;
			}

			_ings.Clear();
			foreach (ChocolateIngredient ci in _bestIngs)
			{
				_ings.Add(ci);
			}
			return error;
		}

		/// <summary>
		/// Descending sort that swaps only Val values between records. After a swap it steps back
		/// one place, with the clamp making the next check start at index 0. Example: 10,30,20
		/// becomes 30,10,20, then 30,20,10.
		/// </summary>
		void sort(List<ChocolateIngredient> blend)
		{
			for (int i = 0; i < blend.Count-1; i++)
			{
				if (blend[i].Val < blend[i + 1].Val)
				{
					double d = blend[i].Val;
					blend[i].Val = blend[i + 1].Val;
					blend[i + 1].Val = d;
					i -= 2;
					if (i < -1) i = -1;
				}
			}
		}

		/// <summary>
		/// Picks a random ingredient and walks fat, carbs, sugar and protein in that order. The
		/// first one that has a non-zero range and wins a coin flip is changed. Returns false when
		/// none qualifies.
		/// </summary>
		bool changeParamsBy(List<ChocolateIngredient> ings, Random rand, double change)
		{
			int i = rand.Next(ings.Count);
			ChocolateIngredient ing = ings[i];
			double df = ing.FatMax - ing.FatMin;
			double dc = ing.CarbsMax - ing.CarbsMin;
			double ds = ing.SugarMax - ing.SugarMin;
			double dp = ing.ProteinMax - ing.ProteinMin;

			if (df > 0 && rand.NextDouble() > 0.5)
			{
				ing.Fat = changeParam(ing.Fat, ing.FatMin, ing.FatMax, change, rand.NextDouble());
			}
			else if (dc > 0 && rand.NextDouble() > 0.5)
			{
				ing.Carbs = changeParam(ing.Carbs, ing.CarbsMin, ing.CarbsMax, change, rand.NextDouble());
				// Keeps sugar no larger than carbs after a carbs change; the sugar branch below
				// does the reverse by raising carbs.
				if (ing.Sugar > ing.Carbs) ing.Sugar = ing.Carbs;
			}
			else if (ds > 0 && rand.NextDouble() > 0.5)
			{
				ing.Sugar = changeParam(ing.Sugar, ing.SugarMin, ing.SugarMax, change, rand.NextDouble());
				if (ing.Carbs < ing.Sugar) ing.Carbs = ing.Sugar;
			}
			else if (dp > 0 && rand.NextDouble() > 0.5)
			{
				ing.Protein = changeParam(ing.Protein, ing.ProteinMin, ing.ProteinMax, change, rand.NextDouble());
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Draws uniformly from a window of width (max−min)·coeff centred on v and clipped to the
		/// range. Example: v=30, range 20..40, coeff 0.5 gives change 5, so the result lies in
		/// 25..35.
		/// </summary>
		double changeParam(double v, double minV, double maxV, double coeff, double randN)
		{
			double change = ((maxV - minV) * coeff) * 0.5;
			double v1 = v - change;
			double v2 = v + change;
			if (v1 < minV) v1 = minV;
			if (v2 > maxV) v2 = maxV;
			double vd = v2 - v1;
			return v1 + randN * vd;
		}

		/// <summary>
		/// Draws a new share from ±change·100 around the current one, clipped to 0.1..100. Example:
		/// Val 40 with change 0.5 gives the window 0.1..90.
		/// </summary>
		void changeValBy(List<ChocolateIngredient> ings, Random rand, double change)
		{
			int i = rand.Next(ings.Count);
			ChocolateIngredient ing = ings[i];
			double min = ing.Val - change*100.0;
			double max = ing.Val + change*100.0;
			if (min < 0.1) min = 0.1;
			if (max > 100.0) max = 100.0;
			double d = max - min;
			ing.Val = min + rand.NextDouble() * d;
		}

		/// <summary>
		/// Rescales shares to sum to 100; an empty list or a sum of zero or less is left unchanged.
		/// </summary>
		void normalize(List<ChocolateIngredient> ces)
		{
			double s = 0;
			foreach (ChocolateIngredient ci in ces)
			{
				s += ci.Val;
			}

			if (s <= 0) return;

			for (int i = 0; i < ces.Count; i++)
			{
				ChocolateIngredient ce = ces[i];
				ce.Val = (100.0) * (ce.Val / s);
			}
		}

		/// <summary>
		/// Val is the ingredient's percent of the blend and the nutrient values are percents of the
		/// ingredient, so Fat·Val·0.01 is the ingredient's fat per 100 of blend. Example: fat 60 at
		/// Val 40 adds 24. The score is a weighted sum of absolute deviations: cocoa weight 4,
		/// cocoa fat and milk fat 2, sugar 1.5, the rest 1. Cocoa is compared as the total share of
		/// cocoa-flagged ingredients.
		/// </summary>
		public double Error(List<ChocolateIngredient> ci)
		{
			double fat = 0.0;
			double carbs = 0.0;
			double sugar = 0.0;
			double protein = 0.0;
			double cocoa = 0.0;
			double cocoafat = 0.0;
			double milkfat = 0.0;
			double emulsifAdditives = 0.0;
			double additives = 0.0;
			double e = 0;
			foreach (ChocolateIngredient ing in ci)
			{
				fat += ing.Fat * ing.Val * 0.01;
				carbs += ing.Carbs * ing.Val * 0.01;
				sugar += ing.Sugar * ing.Val * 0.01;
				protein += ing.Protein * ing.Val * 0.01;
				if (ing.Emulsifier)
				{
					emulsifAdditives += ing.Val;
				}
				if (ing.Additive)
				{
					additives += ing.Val;
				}
				if (ing.Dairy)
				{
					milkfat += ing.Fat * ing.Val * 0.01;
				}
				if (ing.Cocoa)
				{
					cocoafat += ing.Fat * ing.Val * 0.01;
					cocoa += ing.Val;
				}
			}

			e += Math.Abs(_fat - fat);
			e += Math.Abs(_carbs - carbs);
			e += Math.Abs(_sugar - sugar) * 1.5;
			e += Math.Abs(_protein - protein);
			e += Math.Abs(_cocoa - cocoa) * 4.0;
			e += Math.Abs(_cocoafat - cocoafat) * 2.0;
			e += Math.Abs(_milkfat - milkfat) * 2.0;
			// Each exceeded limit adds 1000, which outweighs the deviation terms when the nutrient
			// values are percents.
			if (emulsifAdditives > _emulsifAdditivesMax)
			{
				e += 1000;
			}
			if (additives > _additivesMax)
			{
				e += 1000;
			}


			return e;
		}
	}

	public class ChocolateIngredientForm : Form
	{
		/// <summary>
		/// DoubleBuffered is not public on DataGridView, so it is set through reflection.
		/// </summary>
		public ChocolateIngredientForm()
		{
			InitializeComponent();

			Translator.TranslateControl(this);

			System.Reflection.PropertyInfo doubleBufferPropertyInfo = this.dataGridView.GetType().GetProperty(
				"DoubleBuffered",
				BindingFlags.Instance | BindingFlags.NonPublic);

			doubleBufferPropertyInfo.SetValue(
				this.dataGridView,
				true, null);
		}



		/// <summary>
		/// Dialog box.
		/// </summary>
		/// <returns>User applies changes or not.</returns>
		static public bool Apply()
		{
			// Returns true only when the dialog closes with OK. The OK button's Click handler has
			// already saved by then.
			using (ChocolateIngredientForm form = new ChocolateIngredientForm())
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					return true;
				}
			}
			return false;
		}

		void okClicked(object sender, EventArgs e)
		{
			save();
		}

		void cancelClicked(object sender, EventArgs e)
		{

		}

		void formLoad(object sender, EventArgs e)
		{
			// The order of values must match the column order set in InitializeComponent, because
			// cells are later read back by index. Tag keeps the record so edits and save reuse the
			// same object.
			List<ChocolateIngredient> ings = ChocolateForm.LoadChocolateIngredients();
			foreach (ChocolateIngredient ing in ings)
			{
				int idx = dataGridView.Rows.Add(ing.Name, ing.Fat, ing.FatMin, ing.FatMax,
					ing.Carbs, ing.CarbsMin, ing.CarbsMax,
					ing.Sugar, ing.SugarMin, ing.SugarMax,
					ing.Protein, ing.ProteinMin, ing.ProteinMax,
					ing.Cocoa, ing.Dairy, ing.Emulsifier, ing.Additive);
				dataGridView.Rows[idx].Tag = ing;
			}
			foreach (DataGridViewColumn col in dataGridView.Columns)
			{
				col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
				col.MinimumWidth = 50;
			}
			dataGridView.AutoResizeColumns();
			dataGridView.ScrollBars = ScrollBars.Both;
		}

		/// <summary>
		/// Rows with no record are skipped, such as the empty new-entry row.
		/// </summary>
		void save()
		{
			List<ChocolateIngredient> ings = new List<ChocolateIngredient>();
			for (int i = 0; i < dataGridView.Rows.Count; i++)
			{
				ChocolateIngredient ing = dataGridView.Rows[i].Tag as ChocolateIngredient;
				if (ing != null)
					ings.Add(ing);
			}
			ChocolateForm.SaveChocolateIngredients(ings);
		}

		void DataGridViewRowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
		}

		/// <summary>
		/// Runs on CellEndEdit. On a row's first edit it creates the record and fills empty cells:
		/// columns 13 to 16 (checkboxes) get false and the others get 0, so the reads below find
		/// values.
		/// </summary>
		void DataGridViewCellValidated(object sender, DataGridViewCellEventArgs e)
		{
			DataGridViewRow row = dataGridView.Rows[e.RowIndex];
			if (row.IsNewRow) return; // Mono validates the empty new row when the grid is made
			ChocolateIngredient ing = row.Tag as ChocolateIngredient;
			if (ing == null)
			{
				ing = new ChocolateIngredient();
				row.Tag = ing;
				for (int i = 0; i < row.Cells.Count; i++)
				{
					if (row.Cells[i].Value == null)
					{
						if (i > 12)
						{
							row.Cells[i].Value = false;
						}
						else
						{
							row.Cells[i].Value = 0;
						}
					}
				}
			}
			// Every cell of the row is read on each edit, so the record always matches the whole
			// row.
			ing.Name = row.Cells[0].Value.ToString();
			ing.Fat = ICEAPI.GetWeight(row.Cells[1].Value.ToString());
			ing.FatMin = ICEAPI.GetWeight(row.Cells[2].Value.ToString());
			ing.FatMax = ICEAPI.GetWeight(row.Cells[3].Value.ToString());
			ing.Carbs = ICEAPI.GetWeight(row.Cells[4].Value.ToString());
			ing.CarbsMin = ICEAPI.GetWeight(row.Cells[5].Value.ToString());
			ing.CarbsMax = ICEAPI.GetWeight(row.Cells[6].Value.ToString());
			ing.Sugar = ICEAPI.GetWeight(row.Cells[7].Value.ToString());
			ing.SugarMin = ICEAPI.GetWeight(row.Cells[8].Value.ToString());
			ing.SugarMax = ICEAPI.GetWeight(row.Cells[9].Value.ToString());
			ing.Protein = ICEAPI.GetWeight(row.Cells[10].Value.ToString());
			ing.ProteinMin = ICEAPI.GetWeight(row.Cells[11].Value.ToString());
			ing.ProteinMax = ICEAPI.GetWeight(row.Cells[12].Value.ToString());
			ing.Cocoa = (bool)row.Cells[13].Value;
			ing.Dairy = (bool)row.Cells[14].Value;
			ing.Emulsifier = (bool)row.Cells[15].Value;
			ing.Additive = (bool)row.Cells[16].Value;
		}

		/// <summary>
		/// The last row is the new-entry row and cannot be deleted. After removal the selection
		/// moves to the same index, or to the one before it if that index is now the new-entry row.
		/// Any exception, such as having no selected cell, is swallowed.
		/// </summary>
		void deleteButtonClick(object sender, EventArgs e)
		{
			DataGridView dataGridView1 = dataGridView;
			try
			{
				int RowCount = dataGridView1.Rows.Count;
				int curRow = dataGridView1.SelectedCells[0].OwningRow.Index;
				if (curRow >= RowCount - 1)
					return;
				DataGridViewRow row = dataGridView1.Rows[curRow];
				dataGridView1.Rows.Remove(row);
				dataGridView1.ClearSelection();
				if (curRow >= dataGridView1.Rows.Count - 1) 
					curRow--;
				if (curRow < 0)
					curRow = 0;
				dataGridView1.Rows[curRow].Cells[0].Selected = true;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Passes the selected row's fat cell (column 1) to Ingredient2.MilkPowderCalc and shows
		/// the two results; the new-entry row is ignored.
		/// </summary>
		void testMilkClick(object sender, EventArgs e)
		{
			int curRow = dataGridView.SelectedCells[0].OwningRow.Index;
			if (curRow >= dataGridView.Rows.Count - 1)
				return;
			double cream, powder;
			Ingredient2.MilkPowderCalc(ICEAPI.GetWeight(dataGridView.Rows[curRow].Cells[1].Value.ToString()),
				out cream, out powder);
			System.Windows.Forms.MessageBox.Show(
				"Cream 30% milk fat: " + cream.ToString("0.00") +
				" Milk powder: " + powder.ToString("0.00"));
		}

		/// <summary>
		/// Cancelling stops the standard help-cursor mode, and the ingredients help page is opened
		/// instead.
		/// </summary>
		void formHelpButtonClick(object sender, CancelEventArgs e)
		{
			e.Cancel = true;
			ICEAPI.ProcessStart("https://docs.example/IceCreamCalculator/doc/Ingredients.md", "");
		}

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// The column order added here defines the cell indexes 0 to 16 used in formLoad and
		/// DataGridViewCellValidated.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChocolateIngredientForm));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this._okButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this.dataGridView = new System.Windows.Forms.DataGridView();
			this._cNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._cColumnFat = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._cColumnFatMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._cColumnFatMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._cColumnCarbs = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._cColumnCarbsMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._cColumnCarbsMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._cColumnSugar = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._cColumnSugarMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._cColumnSugarMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._cColumnProtein = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._cColumnProteinMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._cColumnProteinMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._dColumnCocoa = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this._cColumnDairy = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this._cColumnEmul = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this._cColumnAddit = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.deleteButton = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.testMilkPowderButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _okButton
			// 
			resources.ApplyResources(this._okButton, "_okButton");
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okButton.Name = "_okButton";
			this._okButton.UseVisualStyleBackColor = true;
			this._okButton.Click += new System.EventHandler(this.okClicked);
			// 
			// _cancelButton
			// 
			resources.ApplyResources(this._cancelButton, "_cancelButton");
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.UseVisualStyleBackColor = true;
			this._cancelButton.Click += new System.EventHandler(this.cancelClicked);
			//
			// dataGridView
			//
			this.dataGridView.AllowUserToResizeColumns = false;
			this.dataGridView.AllowUserToResizeRows = false;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.Azure;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(this.dataGridView, "dataGridView");
			this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._cNameColumn,
            this._cColumnFat,
            this._cColumnFatMin,
            this._cColumnFatMax,
            this._cColumnCarbs,
            this._cColumnCarbsMin,
            this._cColumnCarbsMax,
            this._cColumnSugar,
            this._cColumnSugarMin,
            this._cColumnSugarMax,
            this._cColumnProtein,
            this._cColumnProteinMin,
            this._cColumnProteinMax,
            this._dColumnCocoa,
            this._cColumnDairy,
            this._cColumnEmul,
            this._cColumnAddit});
			this.dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dataGridView.EnableHeadersVisualStyles = false;
			this.dataGridView.MultiSelect = false;
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
			this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.dataGridView.ShowEditingIcon = false;
			this.dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewCellValidated);
			this.dataGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.DataGridViewRowsAdded);
			//
			// nameColumn
			//
			this._cNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this._cNameColumn, "_cNameColumn");
			this._cNameColumn.Name = "_cNameColumn";
			this._cNameColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			//
			// _cColumnFat
			//
			resources.ApplyResources(this._cColumnFat, "_cColumnFat");
			this._cColumnFat.Name = "_cColumnFat";
			//
			// _cColumnFatMin
			//
			resources.ApplyResources(this._cColumnFatMin, "_cColumnFatMin");
			this._cColumnFatMin.Name = "_cColumnFatMin";
			//
			// _cColumnFatMax
			//
			resources.ApplyResources(this._cColumnFatMax, "_cColumnFatMax");
			this._cColumnFatMax.Name = "_cColumnFatMax";
			//
			// _cColumnCarbs
			//
			resources.ApplyResources(this._cColumnCarbs, "_cColumnCarbs");
			this._cColumnCarbs.Name = "_cColumnCarbs";
			//
			// _cColumnCarbsMin
			//
			resources.ApplyResources(this._cColumnCarbsMin, "_cColumnCarbsMin");
			this._cColumnCarbsMin.Name = "_cColumnCarbsMin";
			//
			// _cColumnCarbsMax
			//
			resources.ApplyResources(this._cColumnCarbsMax, "_cColumnCarbsMax");
			this._cColumnCarbsMax.Name = "_cColumnCarbsMax";
			//
			// _cColumnSugar
			//
			resources.ApplyResources(this._cColumnSugar, "_cColumnSugar");
			this._cColumnSugar.Name = "_cColumnSugar";
			//
			// _cColumnSugarMin
			//
			resources.ApplyResources(this._cColumnSugarMin, "_cColumnSugarMin");
			this._cColumnSugarMin.Name = "_cColumnSugarMin";
			//
			// _cColumnSugarMax
			//
			resources.ApplyResources(this._cColumnSugarMax, "_cColumnSugarMax");
			this._cColumnSugarMax.Name = "_cColumnSugarMax";
			//
			// _cColumnProtein
			//
			resources.ApplyResources(this._cColumnProtein, "_cColumnProtein");
			this._cColumnProtein.Name = "_cColumnProtein";
			//
			// _cColumnProteinMin
			//
			resources.ApplyResources(this._cColumnProteinMin, "_cColumnProteinMin");
			this._cColumnProteinMin.Name = "_cColumnProteinMin";
			//
			// _cColumnProteinMax
			//
			resources.ApplyResources(this._cColumnProteinMax, "_cColumnProteinMax");
			this._cColumnProteinMax.Name = "_cColumnProteinMax";
			//
			// _cColumnCocoa
			//
			resources.ApplyResources(this._dColumnCocoa, "_cColumnCocoa");
			this._dColumnCocoa.Name = "_cColumnCocoa";
			this._dColumnCocoa.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this._dColumnCocoa.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			//
			// _cColumnDairy
			//
			resources.ApplyResources(this._cColumnDairy, "_cColumnDairy");
			this._cColumnDairy.Name = "_cColumnDairy";
			//
			// _cColumnEmul
			//
			resources.ApplyResources(this._cColumnEmul, "_cColumnEmul");
			this._cColumnEmul.Name = "_cColumnEmul";
			//
			// _cColumnAddit
			//
			resources.ApplyResources(this._cColumnAddit, "_cColumnAddit");
			this._cColumnAddit.Name = "_cColumnAddit";
			//
			// panel1
			//
			this.panel1.Controls.Add(this.testMilkPowderButton);
			this.panel1.Controls.Add(this.deleteButton);
			this.panel1.Controls.Add(this._okButton);
			this.panel1.Controls.Add(this._cancelButton);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			//
			// testMilkPowderButton
			//
			resources.ApplyResources(this.testMilkPowderButton, "testMilkPowderButton");
			this.testMilkPowderButton.Name = "testMilkPowderButton";
			this.testMilkPowderButton.UseVisualStyleBackColor = true;
			this.testMilkPowderButton.Click += new System.EventHandler(this.testMilkClick);
			//
			// deleteButton
			//
			resources.ApplyResources(this.deleteButton, "deleteButton");
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.UseVisualStyleBackColor = true;
			this.deleteButton.Click += new System.EventHandler(this.deleteButtonClick);
			//
			// form
			//
			this.AcceptButton = this._okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._cancelButton;
			this.Controls.Add(this.dataGridView);
			this.Controls.Add(this.panel1);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChocolateIngredientForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.formHelpButtonClick);
			this.Load += new System.EventHandler(this.formLoad);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		IContainer components;
		Button _okButton;
		Button _cancelButton;
		DataGridView dataGridView;
		Panel panel1;
		DataGridViewTextBoxColumn _cNameColumn;
		DataGridViewTextBoxColumn _cColumnFat;
		DataGridViewTextBoxColumn _cColumnFatMin;
		DataGridViewTextBoxColumn _cColumnFatMax;
		DataGridViewTextBoxColumn _cColumnCarbs;
		DataGridViewTextBoxColumn _cColumnCarbsMin;
		DataGridViewTextBoxColumn _cColumnCarbsMax;
		DataGridViewTextBoxColumn _cColumnSugar;
		DataGridViewTextBoxColumn _cColumnSugarMin;
		DataGridViewTextBoxColumn _cColumnSugarMax;
		DataGridViewTextBoxColumn _cColumnProtein;
		DataGridViewTextBoxColumn _cColumnProteinMin;
		DataGridViewTextBoxColumn _cColumnProteinMax;
		DataGridViewCheckBoxColumn _dColumnCocoa;
		DataGridViewCheckBoxColumn _cColumnDairy;
		DataGridViewCheckBoxColumn _cColumnEmul;
		DataGridViewCheckBoxColumn _cColumnAddit;
		Button deleteButton;
		Button testMilkPowderButton;
	}

	/// <summary>
	/// Ingredient record used both by the grid and by the optimizer; Val is the share in the blend,
	/// which sums to 100 over a list after normalize.
	/// </summary>
	public class ChocolateIngredient
	{
		public ChocolateIngredient()
		{
		}

		/// <summary>
		/// Copies every field, which IngsCopy relies on for independent candidates.
		/// </summary>
		public ChocolateIngredient(ChocolateIngredient c)
		{
			Name = c.Name;
			TName = c.TName;
			Val = c.Val;
			Dairy = c.Dairy;
			Cocoa = c.Cocoa;
			Emulsifier = c.Emulsifier;
			Additive = c.Additive;
			Fat = c.Fat;
			FatMin = c.FatMin;
			FatMax = c.FatMax;
			Carbs = c.Carbs;
			CarbsMin = c.CarbsMin;
			CarbsMax = c.CarbsMax;
			Sugar = c.Sugar;
			SugarMin = c.SugarMin;
			SugarMax = c.SugarMax;
			Protein = c.Protein;
			ProteinMin = c.ProteinMin;
			ProteinMax = c.ProteinMax;
		}

		
		public string Name { get => name; set => name = value; }
		string name = "";
		public string TName { get => tName; set => tName = value; }
		string tName = "";
		public double Val { get => val; set => val = value; }
		double val = 0;
		/// <summary>%</summary>
		public double Fat { get => fat; set => fat = value; }
		double fat = 0;
		/// <summary>%</summary>
		public double FatMin { get => fatMin; set => fatMin = value; }
		double fatMin = 0;
		/// <summary>%</summary>
		public double FatMax { get => fatMax; set => fatMax = value; }
		double fatMax = 0;
		/// <summary>%</summary>
		public double Carbs { get => carbs; set => carbs = value; }
		double carbs = 0;
		/// <summary>%</summary>
		public double CarbsMin { get => carbsMin; set => carbsMin = value; }
		double carbsMin = 0;
		/// <summary>%</summary>
		public double CarbsMax { get => carbsMax; set => carbsMax = value; }
		double carbsMax = 0;
		/// <summary>%</summary>
		public double Sugar { get => sugar; set => sugar = value; }
		double sugar = 0;
		/// <summary>%</summary>
		public double SugarMin { get => sugarMin; set => sugarMin = value; }
		double sugarMin = 0;
		/// <summary>%</summary>
		public double SugarMax { get => sugarMax; set => sugarMax = value; }
		double sugarMax = 0;
		/// <summary>%</summary>
		public double Protein { get => protein; set => protein = value; }
		double protein = 0;
		/// <summary>%</summary>
		public double ProteinMin { get => proteinMin; set => proteinMin = value; }
		double proteinMin = 0;
		/// <summary>%</summary>
		public double ProteinMax { get => proteinMax; set => proteinMax = value; }
		double proteinMax = 0;

		/// <summary>
		/// These flags choose which of Error's totals and limits the ingredient contributes to.
		/// </summary>
		public bool Cocoa = false;
		public bool Dairy = false;
		public bool Emulsifier = false;
		public bool Additive = false;
	}
}

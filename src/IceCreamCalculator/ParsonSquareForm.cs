/*
 * Lets the user swap a recipe's milk and cream for ones with other fat contents while keeping the
 * recipe's total weight and overall fat fraction, by solving the two-part mixing balance. Apply
 * shows the form modally. Load shows the original values, computes the target fat and builds two
 * candidate lists, each with a null placeholder at index 0 that stands for the recipe's own
 * ingredient. Fat edits and combo selections flow into Calc, which rewrites the computed weight
 * boxes. OK writes the chosen ingredients, fats and weights back into the recipe, and every close
 * saves the candidate lists as favorites.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class ParsonSquareForm : Form
    {
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The recipe's own milk and cream entries; bt_ok_Click may repoint them to the replacement
		/// copies it puts into the recipe.
		/// </summary>
		Ingredient milk;
		Ingredient cream;
		Recipe recipe;
		/// <summary>
		/// Set while Update1/Update2 change a combo's SelectedIndex, so the SelectedIndexChanged
		/// handlers return early instead of overwriting the fat box and recalculating.
		/// </summary>
		bool updating = false;
		/// <summary>
		/// Candidate lists kept index-aligned with the combo items; index 0 is always null and
		/// means the recipe's own ingredient.
		/// </summary>
		List<Ingredient> list_milk = new List<Ingredient>();
		List<Ingredient> list_cream = new List<Ingredient>();

		public ParsonSquareForm(Recipe standard, Ingredient milk, Ingredient cream)
		{
			{
				InitializeComponent();
			}
			// Runs after InitializeComponent because it needs the controls to exist.
			Translator.TranslateControl(this);

			this.milk = milk;
			this.cream = cream;
			this.recipe = standard;
		}

		/// <summary>
		/// Always returns false without showing the dialog.
		/// </summary>
		[Obsolete]
		public static bool Apply(Recipe2 standard, Ingredient2 milk, Ingredient2 cream)
		{
			return false;
		}

		public static bool Apply(Recipe standard, Ingredient milk, Ingredient cream)
		{
			// Returns true only when the dialog closes with OK, which bt_ok_Click sets after
			// writing into the recipe.
			using (var f = new ParsonSquareForm(standard, milk, cream))
			{
				if (f.ShowDialog() == DialogResult.OK)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Parses with the invariant culture, so only '.' works as the decimal mark; "3,5" fails
		/// and v ends up 0.
		/// </summary>
		bool doubleS(string s, out double v)
		{
			v = 0;

			if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
			{
				return true;
			}

			return false;
		}

		private void NumValidating(object sender, CancelEventArgs e)
		{
			ICEAPI.ValidateNumber(sender, e, null, null);
		}

		private void ParsonSquareForm_Load(object sender, EventArgs e)
		{
			// initial milk data display ------------------------------------------------------------------------------

			tb_fat_milk.Text = milk.MilkFat.ValStr;
			tb_fat_cream.Text = cream.MilkFat.ValStr;
			tb_weight_milk.Text = milk.WeightStr;
			tb_weight_cream.Text = cream.WeightStr;
			tb_wm3.Text = (milk.Weight + cream.Weight).ToString(app.ParsonSquareStrings.TwoDecimalsFormat(), CultureInfo.InvariantCulture);

			tb_fat1.Text = milk.MilkFat.ValStr;
			tb_fat2.Text = cream.MilkFat.ValStr;
			tb_wm.Text = milk.WeightStr;
			tb_wc.Text = cream.WeightStr;
			tb_wm2.Text = (milk.Weight + cream.Weight).ToString(app.ParsonSquareStrings.TwoDecimalsFormat(), CultureInfo.InvariantCulture);

			pic_milk.Text = lbl_milk.Text = milk.Name + app.ParsonSquareStrings.OpenBracket() + milk.TotalFat.ValStr + app.ParsonSquareStrings.PercentCloseBracket();
			pic_cream.Text = lbl_cream.Text = cream.Name + app.ParsonSquareStrings.OpenBracket() + cream.TotalFat.ValStr + app.ParsonSquareStrings.PercentCloseBracket();

			// calculation of targets

			double sum_weight = milk.Weight + cream.Weight;
			// Target fat is the weight-averaged MilkFat fraction, e.g. 900 at 0.035 plus 100 at
			// 0.35 gives 66.5/1000 = 0.0665, shown as 6.65 plus the percent sign.
			double fat = (milk.Weight * milk.MilkFat.Val + cream.Weight * cream.MilkFat.Val) / sum_weight;
			lbl_FatTarget.Text = (fat * 100).ToString(app.ParsonSquareStrings.TwoDecimalsFormat(), CultureInfo.InvariantCulture) + app.ParsonSquareStrings.Percent();


			// create lists of ingredients

			list_milk.Add(null);
			list_cream.Add(null);

			// Saved favorite IDs take priority and are copied; IDs missing from items are skipped.
			// With no favorites, every milk-type item is listed by reference instead.
			if (ice.Settings.list_milk.Count > 0)
			{
				foreach (var id in ice.Settings.list_milk)
				{
					if (ice.Settings.items.ContainsKey(id))
					{
						var a = new Ingredient(ice.Settings.items[id]);
						list_milk.Add(a);
					}
				}
			}
			else
			{
				foreach (var a in ice.Settings.items.Values)
				{
					if (a.IsMilk())
					{
						list_milk.Add(a);
					}
				}
			}

			if (ice.Settings.list_cream.Count > 0)
			{
				foreach (var id in ice.Settings.list_cream)
				{
					if (ice.Settings.items.ContainsKey(id))
					{
						var a = new Ingredient(ice.Settings.items[id]);
						list_cream.Add(a);
					}
				}
			}
			else
			{
				foreach (var a in ice.Settings.items.Values)
				{
					if (a.IsCream())
					{
						list_cream.Add(a);
					}
				}
			}

			FillList(cbx_milk, list_milk);
			FillList(cbx_cream, list_cream);
			// updating is false here, so these selections run the change handlers, which reset the
			// fat boxes to the recipe's values and run Calc.
			cbx_milk.SelectedIndex = 0;
			cbx_cream.SelectedIndex = 0;
			Update1();
			Update2();

			edt_item1.Text = cbx_milk.Text;
			edt_item2.Text = cbx_cream.Text;

		}

		void FillList(ComboBox cb, List<Ingredient> list)
		{
			cb.Items.Clear();

			foreach (var a in list)
			{
				// The null placeholder gets a fixed caption, so combo index i always matches list
				// index i.
				if (a == null)
					cb.Items.Add(app.ParsonSquareStrings.TheRecipes());
				else
					cb.Items.Add(a.Name + app.ParsonSquareStrings.OpenBracket() + a.TotalFat.ValStr + app.ParsonSquareStrings.PercentCloseBracket());
			}
		}

		private void NumEdit(object sender, EventArgs e)
		{
			Update1();
			Update2();
			Calc();
		}

		void Update1()
		{
			updating = true;

			// find and select milk fat

			double fat_m = 0;
			
			doubleS(tb_fat1.Text, out fat_m);
			
			// The fat box holds a percentage and MilkFat.Val a fraction, so 3.5 becomes 0.035
			// before comparison.
			fat_m *= 0.01;

			cbx_milk.SelectedIndex = 0;

			// Selects the first candidate whose fat is within 1e-6 of the typed value; if none
			// matches, the placeholder stays selected.
			for (int i = 1; i < list_milk.Count; i++)
			{
				if (Math.Abs(list_milk[i].MilkFat.Val - fat_m) < 0.000001)
				{
					cbx_milk.SelectedIndex = i;
					break;
				}
			}

			updating = false;
		}

		void Update2()
		{
			updating = true;

			// find and select cream fat

			double fat_c = 0;

			doubleS(tb_fat2.Text, out fat_c);

			fat_c *= 0.01;
			
			cbx_cream.SelectedIndex = 0;

			for (int i = 1; i < list_cream.Count; i++)
			{
				if (Math.Abs(list_cream[i].MilkFat.Val - fat_c) < 0.000001)
				{
					cbx_cream.SelectedIndex = i;
					break;
				}
			}

			updating = false;
		}


		void Calc()
		{
			double fat_m = 0;
			double fat_c = 0;

			doubleS(tb_fat1.Text, out fat_m);
			doubleS(tb_fat2.Text, out fat_c);
			fat_m *= 0.01;
			fat_c *= 0.01;

			double sum_weight = milk.Weight + cream.Weight;
			double fat = (milk.Weight * milk.MilkFat.Val + cream.Weight * cream.MilkFat.Val) / sum_weight;
			// Solves cream_x·fat_c + (sum − cream_x)·fat_m = sum·fat. With total 1000, target
			// 0.0665, new fats 0.015 and 0.30, cream_x = 51.5/0.285 ≈ 180.70 and milk_x ≈ 819.30.
			// Equal fats keep the original cream weight.
			double cream_x = (fat_c != fat_m) ? (sum_weight * fat - sum_weight * fat_m) / (fat_c - fat_m) : cream.Weight;
			double milk_x = sum_weight - cream_x;

			tb_wm.Text = milk_x.ToString(app.ParsonSquareStrings.TwoDecimalsFormat(), CultureInfo.InvariantCulture);
			tb_wc.Text = cream_x.ToString(app.ParsonSquareStrings.TwoDecimalsFormat(), CultureInfo.InvariantCulture);
			tb_wm2.Text = (milk_x + cream_x).ToString(app.ParsonSquareStrings.TwoDecimalsFormat(), CultureInfo.InvariantCulture);

			edt_item1.Text = cbx_milk.Text;
			edt_item2.Text = cbx_cream.Text;
		}

		private void bt_ok_Click(object sender, EventArgs e)
		{
			double fat_m = 0;
			double fat_c = 0;
			double milk_x = 0;
			double cream_x = 0;

			doubleS(tb_fat1.Text, out fat_m);
			doubleS(tb_fat2.Text, out fat_c);
			// The weights saved are read back from the displayed text.
			doubleS(tb_wm.Text, out milk_x);
			doubleS(tb_wc.Text, out cream_x);
			
			// A chosen candidate replaces the recipe's entry at the same position with a fresh
			// copy, so the candidate list object is not changed by the edits below.
			if (cbx_milk.SelectedIndex > 0)
			{
				int i1 = this.recipe.Ingredients.IndexOf(milk);
				this.recipe.Ingredients[i1] = new Ingredient(list_milk[cbx_milk.SelectedIndex]);
				milk = this.recipe.Ingredients[i1];
			}
			
			if (cbx_cream.SelectedIndex > 0)
			{
				int i1 = this.recipe.Ingredients.IndexOf(cream);
				this.recipe.Ingredients[i1] = new Ingredient(list_cream[cbx_cream.SelectedIndex]);
				cream = this.recipe.Ingredients[i1];
			}
			
			// The fat boxes hold percentages, so they are scaled back to fractions before being
			// stored.
			milk.MilkFat.Val = fat_m * 0.01;
			milk.Weight = milk_x;
			cream.MilkFat.Val = fat_c * 0.01;
			cream.Weight = cream_x;
			
			// Setting DialogResult closes the modal dialog.
			this.DialogResult = DialogResult.OK;
		}

		private void cbx_milk_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (updating)
				return;

			// The placeholder restores the recipe ingredient's own fat. Unlike Update1, this path
			// does not reselect by fat.
			if (cbx_milk.SelectedIndex == 0)
			{
				tb_fat1.Text = milk.MilkFat.ValStr;
			}
			else
			{
				tb_fat1.Text = list_milk[cbx_milk.SelectedIndex].MilkFat.ValStr;
			}

			Calc();
		}

		private void cbx_cream_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (updating)
				return;

			if (cbx_cream.SelectedIndex == 0)
			{
				tb_fat2.Text = cream.MilkFat.ValStr;
			}
			else
			{
				tb_fat2.Text = list_cream[cbx_cream.SelectedIndex].MilkFat.ValStr;
			}

			Calc();
		}

		private void items_Popup(object sender, PopupEventArgs e)
		{
			// The handler detaches itself while it replaces the tooltip text with its translation,
			// then reattaches.
			this.toolTip1.Popup-= this.items_Popup;
			this.toolTip1.SetToolTip(e.AssociatedControl, Translator.GetString(this.toolTip1.GetToolTip(e.AssociatedControl)));
			this.toolTip1.Popup += this.items_Popup;
		}

		void ItemAdd1(object sender, EventArgs e)
		{
			// The placeholder is removed so the editor sees only real ingredients, then put back
			// at index 0 to restore the list/combo alignment.
			if (list_milk.Count > 0 && list_milk[0] == null)
				list_milk.RemoveAt(0);

			AddFilteredIng(this.list_milk, LTF.Milk);
			list_milk.Insert(0, null);
			FillList(cbx_milk, list_milk);
			// FillList cleared the combo's selection; this reselects by the current fat.
			Update1();
		}

		bool AddFilteredIng(List<Ingredient> lst, string original_string)
		{
			// Builds a temporary recipe from copies, 100 per ingredient, for SimpleRecipeForm to
			// edit. The list is replaced only if that form reports success.
			Recipe r = new Recipe();

			foreach (var a in lst)
			{
				r.AddIngredient(new Ingredient(a), 100);
			}

			if (SimpleRecipeForm.Apply(r, original_string))
			{
				lst.Clear();

				foreach (var a in r.Ingredients)
				{
					lst.Add(a);
				}
			}

			return (lst.Count > 0);
		}

		void ItemAdd2(object sender, EventArgs e)
		{
			if (list_cream.Count > 0 && list_cream[0] == null)
				list_cream.RemoveAt(0);

			AddFilteredIng(this.list_cream, LTF.Cream);
			list_cream.Insert(0, null);
			FillList(cbx_cream, list_cream);
			Update2();
		}

		private void ParsonSquareForm_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			// Cancel stops the default help handling; help is opened externally.
			e.Cancel = true;
			ICEAPI.ProcessStart(app.ParsonSquareStrings.HelpUrl(), ICEAPI.ResourcesUrl());
		}

		private void ParsonSquareForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// save favorites
			string connectionString = ICEAPI.ConnectionString();

			// Runs on every close, including Cancel, so favorites are saved either way.
			var conn = new SQLiteConnection(app.ParsonSquareStrings.DataSourcePrefix() + connectionString);

			try
			{
				conn.Open();

				var command = conn.CreateCommand();

				// Stored favorites are deleted first and then rebuilt from the current lists,
				// skipping placeholders, and ice.Settings is mirrored. A list filled from all
				// items on Load therefore becomes the saved favorites.
				command.CommandText = app.ParsonSquareStrings.DeleteFavoriteMilkSql();
				command.ExecuteNonQuery();

				command.CommandText = app.ParsonSquareStrings.DeleteFavoriteCreamSql();
				command.ExecuteNonQuery();

				ice.Settings.list_milk.Clear();

				foreach (var a in this.list_milk)
				{
					if (a == null)
						continue;

					command.CommandText = app.ParsonSquareStrings.InsertFavoriteMilkSql();
					// One command is reused, so the parameter from the previous insert is cleared
					// first.
					command.Parameters.Clear();
					command.Parameters.Add(new SQLiteParameter(app.ParsonSquareStrings.IdParameter(), a.ID));
					command.ExecuteNonQuery();
					ice.Settings.list_milk.Add(a.ID);
				}

				ice.Settings.list_cream.Clear();

				foreach (var a in this.list_cream)
				{
					if (a == null)
						continue;

					command.CommandText = app.ParsonSquareStrings.InsertFavoriteCreamSql();
					command.Parameters.Clear();
					command.Parameters.Add(new SQLiteParameter(app.ParsonSquareStrings.IdParameter(), a.ID));
					command.ExecuteNonQuery();
					ice.Settings.list_cream.Add(a.ID);
				}
			}
			finally
			{
				conn.Close();
			}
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
		/// The fat and weight boxes check input in NumValidating and then recalc through NumEdit.
		/// The OK button is the AcceptButton, and Cancel closes through its DialogResult.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParsonSquareForm));
			this.tb_fat_milk = new System.Windows.Forms.TextBox();
			this.tb_fat1 = new System.Windows.Forms.TextBox();
			this.tb_fat2 = new System.Windows.Forms.TextBox();
			this.tb_fat_cream = new System.Windows.Forms.TextBox();
			this.tb_wc = new System.Windows.Forms.TextBox();
			this.tb_weight_cream = new System.Windows.Forms.TextBox();
			this.tb_wm = new System.Windows.Forms.TextBox();
			this.tb_weight_milk = new System.Windows.Forms.TextBox();
			this.tb_wm2 = new System.Windows.Forms.TextBox();
			this.tb_wm3 = new System.Windows.Forms.TextBox();
			this.lbl_FatTarget = new System.Windows.Forms.Label();
			this.pic_milk = new System.Windows.Forms.Label();
			this.pic_cream = new System.Windows.Forms.Label();
			this.lbl_milk = new System.Windows.Forms.Label();
			this.lbl_cream = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.b_add_milk = new System.Windows.Forms.Button();
			this.b_add_cream = new System.Windows.Forms.Button();
			this.cbx_milk = new System.Windows.Forms.ComboBox();
			this.label21_2 = new System.Windows.Forms.Label();
			this.cbx_cream = new System.Windows.Forms.ComboBox();
			this.label21_3 = new System.Windows.Forms.Label();
			this.edt_item1 = new System.Windows.Forms.Label();
			this.edt_item2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// tb_fat_milk
			// 
			resources.ApplyResources(this.tb_fat_milk, "tb_fat_milk");
			this.tb_fat_milk.Name = "tb_fat_milk";
			this.tb_fat_milk.ReadOnly = true;
			// 
			// tb_fat1
			// 
			resources.ApplyResources(this.tb_fat1, "tb_fat1");
			this.tb_fat1.Name = "tb_fat1";
			this.tb_fat1.ReadOnly = true;
			this.tb_fat1.Validating += new System.ComponentModel.CancelEventHandler(this.NumValidating);
			this.tb_fat1.Validated += new System.EventHandler(this.NumEdit);
			// 
			// tb_fat2
			// 
			resources.ApplyResources(this.tb_fat2, "tb_fat2");
			this.tb_fat2.Name = "tb_fat2";
			this.tb_fat2.ReadOnly = true;
			this.tb_fat2.Validating += new System.ComponentModel.CancelEventHandler(this.NumValidating);
			this.tb_fat2.Validated += new System.EventHandler(this.NumEdit);
			// 
			// tb_fat_cream
			// 
			resources.ApplyResources(this.tb_fat_cream, "tb_fat_cream");
			this.tb_fat_cream.Name = "tb_fat_cream";
			this.tb_fat_cream.ReadOnly = true;
			// 
			// tb_wc
			// 
			resources.ApplyResources(this.tb_wc, "tb_wc");
			this.tb_wc.Name = "tb_wc";
			this.tb_wc.ReadOnly = true;
			this.tb_wc.Validating += new System.ComponentModel.CancelEventHandler(this.NumValidating);
			this.tb_wc.Validated += new System.EventHandler(this.NumEdit);
			// 
			// tb_weight_cream
			// 
			resources.ApplyResources(this.tb_weight_cream, "tb_weight_cream");
			this.tb_weight_cream.Name = "tb_weight_cream";
			this.tb_weight_cream.ReadOnly = true;
			// 
			// tb_wm
			// 
			resources.ApplyResources(this.tb_wm, "tb_wm");
			this.tb_wm.Name = "tb_wm";
			this.tb_wm.ReadOnly = true;
			this.tb_wm.Validating += new System.ComponentModel.CancelEventHandler(this.NumValidating);
			this.tb_wm.Validated += new System.EventHandler(this.NumEdit);
			// 
			// tb_weight_milk
			// 
			resources.ApplyResources(this.tb_weight_milk, "tb_weight_milk");
			this.tb_weight_milk.Name = "tb_weight_milk";
			this.tb_weight_milk.ReadOnly = true;
			// 
			// tb_wm2
			// 
			resources.ApplyResources(this.tb_wm2, "tb_wm2");
			this.tb_wm2.Name = "tb_wm2";
			this.tb_wm2.ReadOnly = true;
			// 
			// tb_wm3
			// 
			resources.ApplyResources(this.tb_wm3, "tb_wm3");
			this.tb_wm3.Name = "tb_wm3";
			this.tb_wm3.ReadOnly = true;
			// 
			// lbl_FatTarget
			// 
			resources.ApplyResources(this.lbl_FatTarget, "lbl_FatTarget");
			this.lbl_FatTarget.Name = "lbl_FatTarget";
			// 
			// pic_milk
			// 
			resources.ApplyResources(this.pic_milk, "pic_milk");
			this.pic_milk.Name = "pic_milk";
			// 
			// pic_cream
			// 
			resources.ApplyResources(this.pic_cream, "pic_cream");
			this.pic_cream.Name = "pic_cream";
			// 
			// lbl_milk
			// 
			resources.ApplyResources(this.lbl_milk, "lbl_milk");
			this.lbl_milk.Name = "lbl_milk";
			// 
			// lbl_cream
			// 
			resources.ApplyResources(this.lbl_cream, "lbl_cream");
			this.lbl_cream.Name = "lbl_cream";
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			// 
			// label15
			// 
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			// 
			// label16
			// 
			resources.ApplyResources(this.label16, "label16");
			this.label16.Name = "label16";
			// 
			// label17
			// 
			resources.ApplyResources(this.label17, "label17");
			this.label17.Name = "label17";
			// 
			// label18
			// 
			resources.ApplyResources(this.label18, "label18");
			this.label18.Name = "label18";
			// 
			// button2
			// 
			resources.ApplyResources(this.button2, "button2");
			this.button2.Name = "button2";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.bt_ok_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			// 
			// toolTip1
			// 
			this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.items_Popup);
			// 
			// b_add_milk
			// 
			resources.ApplyResources(this.b_add_milk, "b_add_milk");
			this.b_add_milk.FlatAppearance.BorderSize = 0;
			this.b_add_milk.Name = "b_add_milk";
			this.toolTip1.SetToolTip(this.b_add_milk, resources.GetString("b_add_milk.ToolTip"));
			this.b_add_milk.UseVisualStyleBackColor = true;
			this.b_add_milk.Click += new System.EventHandler(this.ItemAdd1);
			// 
			// b_add_cream
			// 
			resources.ApplyResources(this.b_add_cream, "b_add_cream");
			this.b_add_cream.FlatAppearance.BorderSize = 0;
			this.b_add_cream.Name = "b_add_cream";
			this.toolTip1.SetToolTip(this.b_add_cream, resources.GetString("b_add_cream.ToolTip"));
			this.b_add_cream.UseVisualStyleBackColor = true;
			this.b_add_cream.Click += new System.EventHandler(this.ItemAdd2);
			// 
			// cbx_milk
			// 
			this.cbx_milk.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbx_milk.FormattingEnabled = true;
			resources.ApplyResources(this.cbx_milk, "cbx_milk");
			this.cbx_milk.Name = "cbx_milk";
			this.cbx_milk.SelectedIndexChanged += new System.EventHandler(this.cbx_milk_SelectedIndexChanged);
			// 
			// label21_2
			// 
			resources.ApplyResources(this.label21_2, "label21_2");
			this.label21_2.Name = "label21_2";
			// 
			// cbx_cream
			// 
			this.cbx_cream.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbx_cream.FormattingEnabled = true;
			resources.ApplyResources(this.cbx_cream, "cbx_cream");
			this.cbx_cream.Name = "cbx_cream";
			this.cbx_cream.SelectedIndexChanged += new System.EventHandler(this.cbx_cream_SelectedIndexChanged);
			// 
			// label21_3
			// 
			resources.ApplyResources(this.label21_3, "label21_3");
			this.label21_3.ForeColor = System.Drawing.Color.SteelBlue;
			this.label21_3.Name = "label21_3";
			// 
			// edt_item1
			// 
			resources.ApplyResources(this.edt_item1, "edt_item1");
			this.edt_item1.Name = "edt_item1";
			// 
			// edt_item2
			// 
			resources.ApplyResources(this.edt_item2, "edt_item2");
			this.edt_item2.Name = "edt_item2";
			// 
			// ParsonSquareForm
			// 
			this.AcceptButton = this.button2;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btn_Cancel;
			this.Controls.Add(this.edt_item2);
			this.Controls.Add(this.edt_item1);
			this.Controls.Add(this.b_add_cream);
			this.Controls.Add(this.b_add_milk);
			this.Controls.Add(this.label21_3);
			this.Controls.Add(this.cbx_cream);
			this.Controls.Add(this.label21_2);
			this.Controls.Add(this.cbx_milk);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.label18);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.lbl_cream);
			this.Controls.Add(this.lbl_milk);
			this.Controls.Add(this.pic_cream);
			this.Controls.Add(this.pic_milk);
			this.Controls.Add(this.lbl_FatTarget);
			this.Controls.Add(this.tb_wm2);
			this.Controls.Add(this.tb_wm3);
			this.Controls.Add(this.tb_wc);
			this.Controls.Add(this.tb_weight_cream);
			this.Controls.Add(this.tb_wm);
			this.Controls.Add(this.tb_weight_milk);
			this.Controls.Add(this.tb_fat2);
			this.Controls.Add(this.tb_fat_cream);
			this.Controls.Add(this.tb_fat1);
			this.Controls.Add(this.tb_fat_milk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ParsonSquareForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ParsonSquareForm_HelpButtonClicked);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ParsonSquareForm_FormClosing);
			this.Load += new System.EventHandler(this.ParsonSquareForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        /// <summary>
        /// Control fields that InitializeComponent creates, positions via resources and wires to
        /// the handlers above.
        /// </summary>
        private System.Windows.Forms.TextBox tb_fat_milk;
        private System.Windows.Forms.TextBox tb_fat1;
        private System.Windows.Forms.TextBox tb_fat2;
        private System.Windows.Forms.TextBox tb_fat_cream;
        private System.Windows.Forms.TextBox tb_wc;
        private System.Windows.Forms.TextBox tb_weight_cream;
        private System.Windows.Forms.TextBox tb_wm;
        private System.Windows.Forms.TextBox tb_weight_milk;
        private System.Windows.Forms.TextBox tb_wm2;
        private System.Windows.Forms.TextBox tb_wm3;
        private System.Windows.Forms.Label lbl_FatTarget;
        private System.Windows.Forms.Label pic_milk;
        private System.Windows.Forms.Label pic_cream;
        private System.Windows.Forms.Label lbl_milk;
        private System.Windows.Forms.Label lbl_cream;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ComboBox cbx_milk;
        private System.Windows.Forms.Label label21_2;
        private System.Windows.Forms.ComboBox cbx_cream;
        private System.Windows.Forms.Label label21_3;
        private System.Windows.Forms.Button b_add_milk;
        private System.Windows.Forms.Button b_add_cream;
		private System.Windows.Forms.Label edt_item1;
		private System.Windows.Forms.Label edt_item2;
	}
}

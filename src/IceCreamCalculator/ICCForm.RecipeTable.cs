/*
 * Builds and maintains the recipe grid and the controls around it on the main form. Ingredients
 * picked elsewhere enter through AddIngredients, which bumps their usage counts, inserts copies
 * into the active recipe at a position chosen from the selection or their sort order, records an
 * undo step and reloads the grid. Per-row helpers fill cells from Ingredient objects.
 * InitRecipeTable defines the columns those helpers write to by name, so both must agree.
 * UpdateTab keeps tab captions, tooltips and save-button images in step with the save state of
 * every open recipe. The rest builds the button strip, the splitter drag, the main drop-down menu
 * and the file open and save dialogs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Windows.Forms;

namespace IceCreamCalculator
{
	public partial class ICCForm : Form
	{
		/// <summary>
		/// Adds the add-in ingredient row to the table.
		/// </summary>
		/// <param name="newIngredient">New ingredient.</param>
		/// <param name="idx">Index stored in the row tag.</param>
		private void AddNewIngredient(Ingredient newIngredient, int idx)
		{
			// row
			int row = gridRecipe.Rows.Add();
			// The tag holds the caller's index as a string, not the Ingredient object that
			// AddNewIngredientRow stores in its own rows.
			gridRecipe.Rows[row].Tag = idx.ToString();

			gridRecipe.Rows[row].Cells[Constants.IngredientColumn].Value = newIngredient.NameMilkFat;
			gridRecipe.Rows[row].Cells[Constants.IngredientColumn].ToolTipText = LTF.AddInPressTheAddInsButtonToEdit;

			// Add-in weights are wrapped in the open and close markers and the row is read-only,
			// because add-ins are edited through the add-ins button named in the tooltip.
			gridRecipe.Rows[row].Cells[Constants.WeightColumn].Value = Constants.CsOpen + newIngredient.WeightStr + Constants.CsClose;
			gridRecipe.Rows[row].Cells[Constants.CostColumn].Value = newIngredient.CostStr;
			gridRecipe.Rows[row].Cells[Constants.CostPerKgColumn].Value = newIngredient.CostPerKgStr;
			gridRecipe.Rows[row].ReadOnly = true;
			gridRecipe.Rows[row].DefaultCellStyle = cellStyleAddIn;
		}

		/// <summary>
		/// Current recipe.
		/// </summary>
		/// <value>The object.</value>
		public Recipe CurrentRecipe
		{
			get
			{
				return activeRecipe;
			}
		}

		/// <summary>
		/// Add some ingredients.
		/// </summary>
		/// <param name="added">List of ingredients to add.</param>
		public void AddIngredients(List<Ingredient> added)
		{
			// An empty list returns before touching the selection, the undo stack or the grid.
			if (added.Count <= 0)
			{
				return;
			}

			// ri is the insertion anchor. It stays -1 when nothing is selected, which makes
			// unsorted ingredients go to the end of the list.
			int ri = -1;

			if (gridRecipe.SelectedCells.Count > 0)
			{
				ri = gridRecipe.SelectedCells[0].RowIndex;
			}

			// The grid can show rows beyond the recipe's ingredients, so a selection past them is
			// clamped to the last ingredient. For example, with 4 ingredients and row 6 selected,
			// ri becomes 3.
			if (ri > (activeRecipe.Ingredients.Count - 1))
			{
				ri = activeRecipe.Ingredients.Count - 1;
			}

			// The first pass only raises each picked ingredient's usage count and saves it to the
			// database. The second pass inserts copies into the recipe, so the recipe never holds
			// the objects passed in.
			foreach (var i in added)
			{
				AddIngredient(i);
			}

			foreach (var i in added)
			{
				// ri is passed by reference and advanced after each unsorted insert, so several
				// added ingredients keep their order behind one another instead of each landing
				// directly after the selection.
				AddIngredient(i, ref ri);
			}

			activeRecipe.NeedSave = true;
			// The undo snapshot is taken after all inserts, so the whole batch is undone as one
			// step.
			activeRecipe.AddUndo();
			LoadRecipe();
			gridRecipe.ClearSelection();
			// After the grid is rebuilt, ri points at the last inserted ingredient. Column 1 is
			// the weight column in the order InitRecipeTable creates, so editing starts on the new
			// ingredient's weight.
			gridRecipe.Rows[ri].Cells[1].Selected = true;
			gridRecipe.BeginEdit(true);
		}

		private void AddIngredient(Ingredient ingr, ref int idx)
		{
			// A negative sort order means the ingredient has no fixed place and follows the
			// anchor. Otherwise its place comes from the sort orders already in the list, and idx
			// is reset to that slot.
			if (ingr.SortOrder < 0)
			{
				if (idx >= 0)
				{
					activeRecipe.Ingredients.Insert(idx + 1, new Ingredient(ingr));
					idx++;
				}
				else
				{
					activeRecipe.Ingredients.Add(new Ingredient(ingr));
					idx = activeRecipe.Ingredients.Count - 1;
				}
			}
			else
			{
				idx = AddIngredient(ingr.SortOrder, activeRecipe.Ingredients);
				activeRecipe.Ingredients.Insert(idx, new Ingredient(ingr));
			}
		}

		/// <summary>
		/// Returns the index just past the last ingredient whose sort order is the highest one not
		/// above sortOrderStart. Ingredients with a negative sort order are ignored. For example,
		/// with sort orders [1, 3, -1, 3, 5] and a start of 3, the index moves to 1, then 2, then
		/// 4, and stays at 4 because 5 is too high. The new item therefore goes before the 5.
		/// </summary>
		private int AddIngredient(int sortOrderStart, List<Ingredient> lst)
		{
			int maxsortOrder = -1;
			int maxSortOrderIdx = 0;

			for (int i = 0; i < lst.Count; i++)
			{
				int sortOrder = lst[i].SortOrder;

				if (sortOrder >= 0)
				{
					if (sortOrder <= sortOrderStart)
					{
						// Using >= rather than > makes equal sort orders move the result to the
						// later match, so new items follow existing ones of the same order. When
						// nothing qualifies, the result stays 0 and the item goes first.
						if (sortOrder >= maxsortOrder)
						{
							maxsortOrder = sortOrder;
							maxSortOrderIdx = i + 1;
						}
					}
				}
			}

			return maxSortOrderIdx;
		}

		private void AddIngredient(Ingredient ingr)
		{
			ingr.UsedCnt++;
			ingr.SaveToDB();
		}

		private void AddNewIngredientRow(Ingredient ingr)
		{
			int row = gridRecipe.Rows.Add();
			AddNewIngredientRow(ingr, row);
		}

		private void AddNewIngredientRow(Ingredient ingr, int row)
		{
			// Unlike add-in rows, these rows carry the Ingredient itself in the tag.
			gridRecipe.Rows[row].Tag = ingr;
			gridRecipe.Rows[row].Cells[Constants.IngredientColumn].Value = ingr.NameMilkFat;
			gridRecipe.Rows[row].Cells[Constants.IngredientColumn].ToolTipText = Constants.IngredientToolTip;
			// The tooltip is built in three parts: the base text, the ingredient's min/max range
			// in the min/max hint markers, and the link hint.
			gridRecipe.Rows[row].Cells[Constants.IngredientColumn].ToolTipText += Constants.MinMaxHint + ingr.MinValStr + Constants.Slash + ingr.MaxValStr + Constants.MinMaxClose;
			gridRecipe.Rows[row].Cells[Constants.IngredientColumn].ToolTipText += Constants.LinkHint;

			// A non-negative RecipeID gives the name cell the standard-recipe style.
			if (ingr.RecipeID >= 0)
			{
				gridRecipe.Rows[row].Cells[Constants.IngredientColumn].Style = cellStyleStdRecipe;
			}

			gridRecipe.Rows[row].Cells[Constants.WeightColumn].Value = ingr.WeightStr;
			// The weight text box is overwritten on every row, so after a full load it shows the
			// last row's weight.
			textWeight.Text = ingr.WeightStr;

			// A non-empty Calc gives the weight cell a different green and puts Calc in its
			// tooltip. Otherwise the tooltip is cleared, because styles and tooltips may remain on
			// a reused row.
			if (ingr.Calc != Constants.EmptyString)
			{
				gridRecipe.Rows[row].Cells[Constants.WeightColumn].Style.BackColor = Color.FromArgb(192, 235, 210);
				gridRecipe.Rows[row].Cells[Constants.WeightColumn].ToolTipText = ingr.Calc;
			}
			else
			{
				gridRecipe.Rows[row].Cells[Constants.WeightColumn].Style.BackColor = Color.FromArgb(192, 255, 192);
				gridRecipe.Rows[row].Cells[Constants.WeightColumn].ToolTipText = Constants.EmptyString;
			}

			gridRecipe.Rows[row].Cells[Constants.WeightPrColumn].Style.BackColor = Color.FromArgb(192, 255, 192);
			gridRecipe.Rows[row].Cells[Constants.CategoryColumn].Value = Translator.GetString(ingr.Category.Name);
			gridRecipe.Rows[row].Cells[Constants.CostColumn].Value = ingr.CostStr;
			gridRecipe.Rows[row].Cells[Constants.CostPerKgColumn].Value = ingr.CostPerKgStr;

			// The ingredient's cached items are cleared before the loop so the nutrient values are
			// read after the reset. Each nutrient is written to the column named after it,
			// matching the columns InitRecipeTable creates from a default Ingredient.
			ingr.ClearIngredientItemsCache();

			foreach (IngredientItem item in ingr.Nutrients)
			{
				gridRecipe.Rows[row].Cells[item.Name].Value = item.Str;
			}

			gridRecipe.Rows[row].Cells[Constants.MinColumn].Value = ingr.MinValStr;
			gridRecipe.Rows[row].Cells[Constants.MaxColumn].Value = ingr.MaxValStr;
		}

		private void LocateJddButtons()
		{
			// The button panel is placed 100 pixels below the bottom edge of the grid, so it has
			// to be moved again whenever the grid's height changes.
			panel5.Location = new Point(0, gridRecipe.Location.Y + gridRecipe.Size.Height + 100);
		}

		/// <summary>
		/// Updates the label of the selected recipe tab.
		/// </summary>
		/// <value>The recipe label.</value>
		public string RecipeLabel
		{
			set
			{
				// The assigned value is not used. Setting the property redraws the selected tab
				// from its Recipe.
				UpdateTab(recipeTabs.SelectedTab);
			}
		}

		private void UpdateTab(TabPage tabButton)
		{
			// Tabs whose tag is not a Recipe are left as they are.
			var recipe = tabButton?.Tag as Recipe;

			if (tabButton != null && recipe != null)
			{
				if (recipe.Name == Constants.EmptyString)
				{
					tabButton.Text = LTF.Noname;
				}
				else
				{
					tabButton.Text = recipe.Name;
				}

				// A negative RevisionID is set to the recipe's own ID. This modifies the recipe,
				// not only the caption.
				if (recipe.RevisionID < 0)
				{
					recipe.RevisionID = recipe.ID;
				}

				// Saved recipes get a revision suffix when they are a revision of another recipe,
				// or when they are the base recipe past revision 1. For example, a recipe named
				// Vanilla at revision 2 reads Vanilla, the separator, then 2.
				if (recipe.ID >= 0)
				{
					if (recipe.ID != recipe.RevisionID)
					{
						tabButton.Text = tabButton.Text + Constants.NameSeparator + recipe.Revision.ToString();
					}

					if (recipe.ID == recipe.RevisionID && recipe.Revision > 1)
					{
						tabButton.Text = tabButton.Text + Constants.NameSeparator + recipe.Revision.ToString();
					}
				}

				// An unsaved recipe (negative ID) that holds any ingredient or add-in is marked as
				// needing a save, so a new, filled recipe always shows the asterisk.
				if (recipe.ID < 0 && (recipe.Ingredients.Count + recipe.AddIns.Count) > 0)
				{
					recipe.needsave = true;
				}

				if (recipe.NeedSave)
				{
					tabButton.Text += Constants.Asterisk;
					buttonSaveRecipe.Image = Resources.SaveNeed;
					btnDB.Image = Resources.NeedAdd;
				}
				else
				{
					buttonSaveRecipe.Image = Resources.Save;

					// Even when this recipe is saved, the database button still signals pending
					// work if any other open tab needs saving.
					if (IsDbNeedToSave())
					{
						btnDB.Image = Resources.NeedAdd;
					}
					else
					{
						btnDB.Image = Resources.AddToDB;
					}
				}

				// The tooltip gathers the database ID, the revision, and the created and changed
				// dates with their times.
				tabButton.ToolTipText = LTF.DBID + Constants.DbIdSeparator + recipe.ID.ToString();
				tabButton.ToolTipText += Constants.CommandSp + LTF.Revision + Constants.VB + recipe.Revision.ToString();
				tabButton.ToolTipText += Constants.CommandSp + LTF.Created + Constants.VB + recipe.CreatedDate.ToShortDateString() + Constants.Space + recipe.CreatedDate.ToShortTimeString();
				tabButton.ToolTipText += Constants.CommandSp + LTF.Changed + Constants.VB + recipe.ChangedDate.ToShortDateString() + Constants.Space + recipe.ChangedDate.ToShortTimeString();

				recipeTabs.Refresh();
			}
		}

		/// <summary>
		/// Returns true as soon as any tab holds a recipe with unsaved changes. Tabs without a
		/// Recipe tag are skipped.
		/// </summary>
		private bool IsDbNeedToSave()
		{
			for (int i = 0; i < recipeTabs.TabPages.Count; i++)
			{
				var recipe = recipeTabs.TabPages[i].Tag as Recipe;

				if (recipe != null && recipe.NeedSave)
				{
					return true;
				}
			}

			return false;
		}

		private void InitRecipeTable()
		{
			DataGridView recipeTable = gridRecipe;
			// The columns are rebuilt from scratch, so this can be called again, for example after
			// a language change, to refresh the headers.
			recipeTable.Columns.Clear();

			AddColumn(recipeTable, Constants.IngredientColumn, LTF.Ingredient, 200, true);
			AddColumn(recipeTable, Constants.WeightColumn, LTF.Weight + Constants.EditableMark, 100, false);
			AddColumn(recipeTable, Constants.WeightPrColumn, LTF.Wpr, 50, false, LTF.WeightP);
			AddColumn(recipeTable, Constants.FatColumn, Constants.FatColumn, 50, true);
			AddColumn(recipeTable, Constants.WaterColumn, LTF.WWater, 70, true);
			AddColumn(recipeTable, Constants.CategoryColumn, LTF.Category, 100, true);
			AddColumn(recipeTable, Constants.HfLinkColumn, LTF.HF + Constants.Asterisk, 50, true);
			AddColumn(recipeTable, Constants.SortOrderColumn, LTF.SortOrder, 50, true);
			AddColumn(recipeTable, Constants.PacColumn, LTF.PAC + Constants.Asterisk, 50, true);
			AddColumn(recipeTable, Constants.PodColumn, LTF.POD + Constants.Asterisk, 50, true);
			AddColumn(recipeTable, Constants.CostColumn, LTF.Cost, 50, true);
			AddColumn(recipeTable, Constants.CostPerKgColumn, LTF.CostKg, 50, true);
			// The volume header includes the key of the currently selected volume unit, so a
			// change of unit needs this table rebuilt.
			AddColumn(recipeTable, Constants.VolumeColumn, LTF.Volume + Constants.OpenBracket + VolumeUnits[VolumeIdx].Key + Constants.CsClose, 75, true);
			AddColumn(recipeTable, Constants.FWaterColumn, LTF.FWater, 70, true);
			AddColumn(recipeTable, Constants.ScaleColumn, LTF.Scale, 50, true);
			AddColumn(recipeTable, Constants.ScaledWeightColumn, LTF.ScaledWeight, 100, true);

			// A default Ingredient supplies the nutrient column set, and the row code later
			// addresses these columns by item name.
			Ingredient dummy = new Ingredient();

			foreach (IngredientItem item in dummy.Nutrients)
			{
				AddColumn(recipeTable, item.Name, item.HeaderName, item.ColumnWidth, true, item.Description);
			}

			((DataGridViewBand)recipeTable.Columns[Constants.MinColumn]).ReadOnly = false;
			((DataGridViewBand)recipeTable.Columns[Constants.MaxColumn]).ReadOnly = false;

			// The default and simple column layouts are created and saved only when
			// Globals.Columns holds none for that layout name.
			if (Globals.Columns.Values.Where(p => p.Layout == TableLayout.LayoutName.Default).ToList().Count <= 0)
			{
				TableLayout.DefaultTable().Save();
			}

			if (Globals.Columns.Values.Where(p => p.Layout == TableLayout.LayoutName.Simple).ToList().Count <= 0)
			{
				TableLayout.SimpleTable().Save();
			}
		}

		/// <summary>
		/// Adds the column.
		/// </summary>
		/// <param name="grid">Grid.</param>
		/// <param name="name">Name.</param>
		/// <param name="header">Header.</param>
		/// <param name="width">Width.</param>
		/// <param name="readOnly">Readonly state</param>
		/// <param name="toolTipText">Text displayed when hovering over the header text.</param>
		private void AddColumn(DataGridView grid, string name, string header, int width, bool readOnly = true, string toolTipText = Constants.EmptyString)
		{
			int colIndex = grid.Columns.Add(name, header);
			grid.Columns[colIndex].ToolTipText = toolTipText;
			grid.Columns[colIndex].SortMode = DataGridViewColumnSortMode.Automatic;

			// Each column is at least as wide as its header plus the extra X string. For example,
			// a header measuring 80 pixels widens a 50-pixel request to 80.
			int headerTextWidth = TextRenderer.MeasureText(header + Constants.XString, gridRecipe.ColumnHeadersDefaultCellStyle.Font).Width;

			if (headerTextWidth > width)
			{
				width = headerTextWidth;
			}

			// Header-based auto-size is used only when both the requested and the measured widths
			// are zero or less.
			if (width > 0)
			{
				grid.Columns[colIndex].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
				grid.Columns[colIndex].Width = width;
			}
			else
			{
				grid.Columns[colIndex].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
			}

			((DataGridViewBand)grid.Columns[colIndex]).ReadOnly = readOnly;
		}

		private void InitButtons()
		{
			// btnWeightGrid.Visible = ShowBtnWeightGrid; (no such button in the window)
			// btnBakers.Visible = ShowBtnBakers;
			btnOverrun.Visible = ShowBtnOverrun;
			// Each button's visibility comes from its Show setting, so InitButtons is rerun after
			// settings change.
			btnPlanning.Visible = ShowBtnPlanning;
			btnProduce.Visible = ShowBtnProduce;
			btnMilkCream.Visible = ShowBtnMilkCream;
			// btnAsIngredient.Visible = ShowBtnAsIngredient;
			btnRating.Visible = ShowBtnRating;

			List<Control> dockedControls = new List<Control>();
			List<Control> tagedControls = new List<Control>();

			// Controls not docked right are collected for re-docking on the left. Right-docked
			// controls are kept only if they are untagged buttons.
			foreach (Control control in panelButtons.Controls)
			{
				if (control.Dock != DockStyle.Right)
				{
					dockedControls.Add(control);
				}
				else
				{
					if (control is Button && control.Tag == null)
					{
						tagedControls.Add(control);
					}
				}
			}

			// The original Left positions are recorded only on the first call, because later calls
			// see the controls already re-docked. The descending sort then uses the recorded
			// positions.
			if (buttonPosition.Count <= 0)
			{
				foreach (Control control in dockedControls)
				{
					buttonPosition[control] = control.Left;
				}
			}

			dockedControls.Sort(CompareControlOrderDescending);
			panelButtons.Controls.Clear();

			// The panel is refilled in a fixed order: the kept right-docked buttons, then one link
			// button per read-more URL, then the re-docked controls.
			foreach (Control control in tagedControls)
			{
				panelButtons.Controls.Add(control);
			}

			foreach (var url in Globals.ReadMoreUrls)
			{
				AddLinkButton(url.Value, url.Key);
			}

			foreach (Control control in dockedControls)
			{
				if (control is Button)
				{
					var btn = control as Button;
					Size size = TextRenderer.MeasureText(btn.Text, btn.Font);
					// Buttons are sized to their text plus 12 pixels, with a minimum of 49. For
					// example, text measuring 60 gives 72, and text measuring 30 gives 49.
					btn.Width = Math.Max(49, size.Width + 12);
				}

				control.Dock = DockStyle.Left;
				panelButtons.Controls.Add(control);
			}
		}

		private void PanelHSplitter3MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			// The drag start is recorded only for the left button. The move handler resizes while
			// the flag is set, and mouse up clears it.
			panelResizeStartY = e.Location.Y;
			panelResize = true;
		}

		private void PanelHSplitter3MouseUp(object sender, MouseEventArgs e)
		{
			panelResize = false;
		}

		private void HSplitter3MouseMove(object sender, MouseEventArgs e)
		{
			if (panelResize)
			{
				// The change is measured from the point where the press started, and the new
				// height is stored in the recipe as its table size.
				int delta = e.Location.Y - panelResizeStartY;
				int newHeight = gridRecipe.Height + delta;

				gridRecipe.Size = new Size(gridRecipe.Width, newHeight);
				activeRecipe.AutoSizeTable = newHeight;

				HSplitter3FirstMost();
			}
		}

		private void PanelIngredientsMouseDown(object sender, MouseEventArgs e)
		{
			// Focus moves to the hidden panel before anything else, even for clicks with other
			// buttons.
			pnlHidden.Focus();

			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			// The whole menu is built again on each click and opened just below the menu button.
			ContextMenuStrip menu = new ContextMenuStrip();
			menu.ShowCheckMargin = false;
			menu.ShowImageMargin = true;

			menu.Items.Add(new ToolStripMenuItem(LTF.New, null, NewButtonClick));
			menu.Items.Add(new ToolStripMenuItem(LTF.OpenFile, null, FormOpenFileClick));
			menu.Items.Add(new ToolStripMenuItem(LTF.SaveFile, null, FormSaveToFileClick));
			menu.Items.Add(new ToolStripMenuItem(LTF.Settings, null, OnSettingsFormClick));
			menu.Items.Add(new ToolStripMenuItem(LTF.CheckForUpdates, null, OncheckForUpdatesClick));
			menu.Items.Add(new ToolStripMenuItem(LTF.Help, null, HelpFormClick));

			menu.Items.Add(new ToolStripSeparator());
			menu.Items.Add(new ToolStripMenuItem(LTF.MakeADonation, null, OnMakeADonationClick));

			menu.Items.Add(new ToolStripSeparator());
			ToolStripMenuItem printMenuItem = new ToolStripMenuItem(LTF.Print);
			printMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.PrintSetup, Resources.Printer, toolStripButtonBrowserD_Click));
			printMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.Print, Resources.Printer, toolStripButtonBrowser_Click));
			printMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.Quick, Resources.Printer, toolStripButtonPDFexp_Click));
			menu.Items.Add(printMenuItem);

			ToolStripMenuItem recipeMenuItem = new ToolStripMenuItem(LTF.Recipe);
			recipeMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.ReplaceMilkCream, null, toolStripButtonSquare_Click));
			recipeMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.SaveAsIngredient, null, toolStripButtonSubStandard_Click));
			// recipeMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.AddBaseRecipe, null, OnAddBaseRecipeClick)); (no handler under any name)
			// recipeMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.AddToPlanning, null, OnAddToPlanningClick)); (no handler under any name)
			recipeMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.Produce, null, toolStripButtonPP_Click));
			recipeMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.Overrun, null, toolStripButtonOr_Click));
			recipeMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.BakersPercentage, null, toolStripButtonBakers_Click));
			recipeMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.AppendRecipe, null, toolStripButtonAdd_Click));
			recipeMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.WeightGrid, null, toolStripButton1_Click));
			recipeMenuItem.DropDownItems.Add(new ToolStripMenuItem(Constants.SecondTabTitle, null, OnGraphClick));
			// This item opens the heat transfer form for the active recipe through
			// AfterVolumeChanged.
			recipeMenuItem.DropDownItems.Add(new ToolStripMenuItem(Constants.AddBaseRecipeTitle, null, AfterVolumeChanged));
			menu.Items.Add(recipeMenuItem);

			ToolStripMenuItem exportMenuItem = new ToolStripMenuItem(LTF.Export);
			exportMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.PDF, Resources.PDF, toolStripButtonExportPDF_Click));
			exportMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.Excel, Resources.XLS, toolStripButtonExportXLSX_Click));
			exportMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.CSV, Resources.CSV, toolStripButtonExportCSV_Click));
			exportMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.YAML, Resources.YAML, toolStripButtonExportHTML_Click));
			exportMenuItem.DropDownItems.Add(new ToolStripMenuItem(LTF.Chart, null, OnWindChartToolClick));
			menu.Items.Add(exportMenuItem);

			// the tools nothing else opens
			ToolStripMenuItem toolsMenuItem = new ToolStripMenuItem(LTF.Tools);
			// The result is opened only when the interpolation dialog returns a Recipe2.
			toolsMenuItem.DropDownItems.Add(LTF.Interpolate, null, (s, a) => { if (InterpolateForm.Apply() is Recipe2 r) OpenRecipe(r); });
			toolsMenuItem.DropDownItems.Add(LTF.BatchNumbers, null, (s, a) => BatchnrForm.Apply());
			// A null result from the machine dialog keeps the current machine.
			toolsMenuItem.DropDownItems.Add(Constants.MachinesTitle, null, (s, a) => CurrentMachine = MachineForm.Apply(CurrentMachine) ?? CurrentMachine);
			toolsMenuItem.DropDownItems.Add(productionListButton.Text, null, ProductionListButton_Click);
			// A new map is started with fixed default values and saved only when the editor
			// returns true.
			toolsMenuItem.DropDownItems.Add(Constants.MapTitle, null, (s, a) => { var m = new MapData("", "", "", "", 0, 100, "", "", "", 0, 100); if (EditMapForm.Apply(m, activeRecipe)) m.Save(); });
			toolsMenuItem.DropDownItems.Add(Constants.GPTCreateTitle, null, (s, a) => { if (GPTCreateRecipe.Apply() is Recipe r) OpenRecipe(r); });
			toolsMenuItem.DropDownItems.Add(Constants.GPTOnlineTitle, null, (s, a) => { if (GPTOnlineRecipe.Apply() is Recipe r) OpenRecipe(r); });
			toolsMenuItem.DropDownItems.Add(Constants.GPTPromptsTitle, null, (s, a) => ManageGPTPromptsForm.Apply());
			// mix temperature: the selected rows (mix 1) poured into the others (mix 2)
			toolsMenuItem.DropDownItems.Add("Mix temperature", null, (s, a) => { var sel = recipeIngredientGrid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).ToList(); MixTemperatureForm.Apply(activeRecipe.Ingredients.Where((g, i) => sel.Contains(i)).ToList(), activeRecipe.Ingredients.Where((g, i) => !sel.Contains(i)).ToList()); });
			// The evaporation item reuses the evaporation toolbar handler.
			toolsMenuItem.DropDownItems.Add(LTF.EvaporateIngredient, null, toolStripButtonEvap_Click);
			menu.Items.Add(toolsMenuItem);

			menu.Items.Add(new ToolStripSeparator());

			menu.Items.Add(new ToolStripMenuItem(LTF.Exit, null, OnClickExit));
			menu.Show(btnMenu, new Point(0, btnMenu.Height), ToolStripDropDownDirection.Default);
		}

		private void OnWindChartToolClick(object sender, EventArgs e)
		{
			ExportChartsForm.Apply();
		}

		private void AfterVolumeChanged(object sender, EventArgs e)
		{
			HeatTransferForm.Apply(activeRecipe);
		}

		private void OnMakeADonationClick(object sender, EventArgs e)
		{
			// The donation link opens only when the user confirms with OK.
			if (MessageBox.Show(Constants.ThankYouForSupport, LTF.MakeADonation, MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				ICEAPI.ProcessStart(Constants.DonationLink, Constants.EmptyString);
			}
		}

		private void OnPerceptualChartToolClick(object sender, EventArgs e)
		{
			List<Recipe> list = new List<Recipe>();

			foreach (TabPage button in recipeTabs.TabPages)
			{
				list.Add(button.Tag as Recipe);
			}

			if (list.Count <= 0)
			{
				MessageBox.Show(Constants.NoRecipes);
				return;
			}

			PerceptualChartForm.Apply(list);
		}

		private void FormSaveToFileClick(object sender, EventArgs e)
		{
			SaveFileDialog sfDialog = new SaveFileDialog();
			// The suggested file name is the recipe name with the .ice.json extension.
			sfDialog.FileName = activeRecipe.Name + ".ice.json";
			sfDialog.Filter = Constants.RecipeFileFilter;
			sfDialog.AddExtension = true;

			if (sfDialog.ShowDialog() == DialogResult.OK)
			{
				activeRecipe.SaveToFile(sfDialog.FileName);
			}
		}

		private void FormOpenFileClick(object sender, EventArgs e)
		{
			using (var dlg = new OpenFileDialog())
			{
				string filter = Constants.EmptyString;

				filter += "ICCRecipeFile|*.ice.json|ICC V1|*.V1.LZ4";

				dlg.Filter = filter;
				dlg.DefaultExt = ".json";
				dlg.Multiselect = true;

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					foreach (var f in dlg.FileNames)
					{
						// Extensions are compared in upper case, so the match ignores case. Files
						// that match neither format are skipped without a message.
						if (f.ToUpperInvariant().EndsWith(".V1.LZ4"))
						{
							var recipe2 = Recipe2.Load(f, true);
							var recipe = new Recipe(recipe2);

							// Tags from the V1 file are matched by name against the known tags,
							// taking the first match. Names with no match are inserted into the
							// database as new tags before being attached.
							foreach (var tag in recipe2.Tag)
							{
								bool found = false;

								foreach (var tg in Globals.Tags.Values)
								{
									if (tag == tg.Name)
									{
										recipe.Tags.Add(tg);

										found = true;
										break;
									}
								}

								if (!found)
								{
									Tag newTag = new Tag(tag);
									newTag.InsertSQL();
									recipe.Tags.Add(newTag);
								}
							}

							foreach (var ingr2 in recipe2.ingredients)
							{
								// Each V1 ingredient and add-in is resolved to an existing or
								// newly added ingredient in its category, then given the weight
								// stored in the file.
								var ingr = Ingredient.FindOrAdd(new Ingredient(ingr2), ingr2.Category);
								ingr.Weight = ingr2.Weight;
								recipe.Ingredients.Add(ingr);
							}

							foreach (var ingr2 in recipe2.addins)
							{
								var ingr = Ingredient.FindOrAdd(new Ingredient(ingr2), ingr2.Category);
								ingr.Weight = ingr2.Weight;
								recipe.AddIns.Add(ingr);
							}

							Program.MainForm.OpenRecipe(recipe);
						}
						else if (f.ToUpperInvariant().EndsWith(Constants.JsonExtension))
						{
							var recipe = Recipe.Open(f);
							OpenRecipe(recipe);
						}
					}
				}
			}
		}

		private void OnClickExit(object sender, EventArgs e)
		{
			Close();
		}

		private void OnGraphClick(object sender, EventArgs e)
		{
			GraphForm.Apply(activeRecipe);
		}

		private void OncheckForUpdatesClick(object sender, EventArgs e)
		{
			AutoUpdateForm.Apply(true, activeRecipe);
		}

		private void OnSettingsFormClick(object sender, EventArgs e)
		{
			// The language is saved before the dialog so a change can be detected and the restart
			// notice shown.
			var prevLanguage = Language;

			SettingsForm.Apply(activeRecipe);
			// The window title is rebuilt from the program name and version, the beta mark when
			// set, and the database file.
			Text = Constants.PrgName + PrgVersion;

			if (BetaVersion)
			{
				Text = Text + Constants.BetaVer;
			}

			Text = Text + " (DB = " + DatabaseFile + Constants.CloseBracket;

			if (Language != prevLanguage)
			{
				MessageBox.Show(LTF.SystemNeedsRestart, LTF.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			// After the settings change, translation, tables, buttons, button layout and the
			// calculation are all refreshed.
			Translator.InitLanguage(Language);
			Translator.TranslateControl(this);
			InitTables();

			InitButtons();

			LocateJddButtons();
			ForceCalc();
		}

		private void HSplitter3FirstMost()
		{
			// The resize handle turns red when the grid's vertical scrollbar is showing, meaning
			// the table is too short for its rows. Otherwise it is green under AutoSizeT and blue
			// when neither applies.
			if (gridRecipe.Controls.OfType<VScrollBar>().First().Visible)
			{
				pnlResize.BackColor = Color.Red;
			}
			else if (AutoSizeT)
			{
				pnlResize.BackColor = Color.MediumSeaGreen;
			}
			else
			{
				pnlResize.BackColor = Color.SteelBlue;
			}
			pnlResize.Refresh();
		}

		private void HelpFormClick(object sender, EventArgs e)
		{
			pnlHidden.Focus();
			ICEAPI.ProcessStart(Constants.HelpUrl, Constants.EmptyString);
		}

		private void NewButtonClick(object sender, EventArgs e)
		{
			pnlHidden.Focus();
			var r = StandardRecipesForm.Apply();

			// A null result means no standard recipe was chosen, and nothing is inserted.
			if (r == null)
			{
				return;
			}

			InsertRecipeInput(r);
		}
	}
}

/*
 * Handles the recipe form's user events: ingredient and string grid clicks, custom cell and row
 * painting, the firmness bar, trackbar and range-slider changes, context menus and toolbar
 * buttons. It also has a helper that scores how far recipe values fall from a chart's ranges. Many
 * handlers first move focus to recipeToolbar, then change activeRecipe or legacyRecipe, and end
 * with ShowResults, Recalculate or RefreshCalculation so the shown results follow the change.
 * Several handlers set the recipe's NeedSave flag, and both weight-dialog paths also call AddUndo
 * before recalculating. Grid row indexes are used directly as indexes into the recipe's ingredient
 * list, so row order and list order must match.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IceCreamCalculator
{
	public partial class ICCForm : Form
	{
		// [DllImport("user32.dll", EntryPoint = "SendMessage")]
		// private static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit dispose; the base form is
			// disposed in both cases.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns the scaled distance of out-of-range values from their bounds, and reports
		/// through centerDeviation how far in-range values sit from the middle of their range. A
		/// chart item with no recipe entry adds 2.0 to both totals. Example: Min 10, Max 20, Scale
		/// 0.5, value 24 adds (24 - 20) * 0.5 = 2 to the range total; value 18 adds |18 - 15| * 0.5
		/// = 1.5 to the center total. An empty chart.Data gives 0 for both.
		/// </summary>
		private double CalculateChartDeviation(Dictionary<string, RecipeData> recipeData, ICCChart chart, out double centerDeviation)
		{
			// An out parameter must be assigned before it can be added to in the loop.
			centerDeviation = 0.0;
			double rangeDeviation = 0.0;
			foreach (DataItem item in chart.Data)
			{
				if (!recipeData.ContainsKey(item.DataName))
				{
					rangeDeviation += 2.0;
					centerDeviation += 2.0;
				}
				else
				{
					double value = recipeData[item.DataName].V;
					// A negative result counts as out of range, a positive one as inside. A result
					// of 0 adds nothing to either total.
					int range = item.CheckRange(value, 1);
					if (range < 0)
					{
						// If CheckRange reports out of range but the value is not past either
						// bound, outside stays 0 and adds nothing.
						double outside = 0.0;
						if (value > item.Max)
						{
							outside = value - item.Max;
						}
						else if (value < item.Min)
						{
							outside = item.Min - value;
						}
						outside *= item.Scale;
						// Abs keeps the contribution non-negative even when Scale is negative.
						rangeDeviation += Math.Abs(outside);
					}
					else if (range > 0 && item.UseMin && item.UseMax)
					{
						double offCenter = value - (item.Min + item.Max) * 0.5;
						offCenter *= item.Scale;
						centerDeviation += Math.Abs(offCenter);
					}
				}
			}
			return rangeDeviation;
		}

		private void ResetTableSize_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			legacyRecipe.AutoSizeTable = -1;
			RefreshCalculation();
		}

		/// <summary>
		/// Fills the panel with a horizontal red-to-green gradient whose blend places a green band.
		/// It then marks the span between the two water-point positions, adds a faint shadow, and
		/// writes the two end labels.
		/// </summary>
		private void FirmnessPanel_Paint(object sender, PaintEventArgs e)
		{
			using LinearGradientBrush linearGradientBrush = new LinearGradientBrush(firmnessPanel.ClientRectangle, Color.FromArgb(255, 255, 100, 100), Color.FromArgb(255, 100, 255, 100), 0f);
			Blend blend = new Blend();
			float[] factors;
			float[] positions;
			// A blend factor of 0 gives the red start color and 1 gives the green end color. Here
			// green is full only from 0.6 to 0.7 of the width, fading in from 0.55 and out by
			// 0.75.
			if (!FreezeCurveStandard)
			{
				factors = new float[6] { 0f, 0f, 1f, 1f, 0f, 0f };
				positions = new float[6] { 0f, 0.55f, 0.6f, 0.7f, 0.75f, 1f };
				blend.Factors = factors;
				blend.Positions = positions;
				linearGradientBrush.Blend = blend;
			}
			else
			{
				// In this case the green band is wider: full from 0.45 to 0.625 of the width,
				// fading in from 0.3 and out by 0.825.
				factors = new float[7] { 0f, 0f, 1f, 1f, 1f, 0f, 0f };
				positions = new float[7] { 0f, 0.3f, 0.45f, 0.5f, 0.625f, 0.825f, 1f };
				blend.Factors = factors;
				blend.Positions = positions;
				linearGradientBrush.Blend = blend;
			}
			e.Graphics.FillRectangle(linearGradientBrush, firmnessPanel.ClientRectangle);
			e.Graphics.DrawRectangle(Pens.DarkGray, 0, 0, e.ClipRectangle.Width - 1, e.ClipRectangle.Height - 1);
			// Values above 90 clamp to the right edge and values below 50 to the left edge. Values
			// in between go through ICEAPI.Map onto 0..1. For example, 95 gives 1.0, so the marker
			// sits at the full panel width.
			double softPosition = 0.0;
			if (waterPoint16 > 90.0)
			{
				softPosition = 1.0;
			}
			else if (waterPoint16 < 50.0)
			{
				softPosition = 0.0;
			}
			else
			{
				softPosition = ICEAPI.Map(waterPoint16, 50.0, 90.0, 0.0, 1.0);
			}
			double hardPosition = 0.0;
			if (waterPoint13 > 90.0)
			{
				hardPosition = 1.0;
			}
			else if (waterPoint13 < 50.0)
			{
				hardPosition = 0.0;
			}
			else
			{
				hardPosition = ICEAPI.Map(waterPoint13, 50.0, 90.0, 0.0, 1.0);
			}
			int x1 = (int)Math.Round(firmnessPanel.ClientRectangle.Width * softPosition);
			int x2 = (int)Math.Round(firmnessPanel.ClientRectangle.Width * hardPosition);
			int middleY = firmnessPanel.ClientRectangle.Height / 2;
			int shadowOffset = 2;
			// A black pen at alpha 40 draws the shadow, offset 2 px right and down. It is drawn
			// before the solid black lines so they sit on top of it.
			Pen pen = new Pen(Color.FromArgb(40, Color.Black));
			// When both markers are within 3 px of the right edge, a span would be invisible, so a
			// 3 px full-height bar is drawn in columns Width-3 to Width-1 instead.
			if (Math.Min(x1, x2) > firmnessPanel.ClientRectangle.Width - 3)
			{
				x1 = firmnessPanel.ClientRectangle.Width;
				e.Graphics.DrawLine(pen, shadowOffset + x1 - 3, shadowOffset, shadowOffset + x1 - 3, shadowOffset + firmnessPanel.ClientRectangle.Height);
				e.Graphics.DrawLine(pen, shadowOffset + x1 - 2, shadowOffset, shadowOffset + x1 - 2, shadowOffset + firmnessPanel.ClientRectangle.Height);
				e.Graphics.DrawLine(pen, shadowOffset + x1 - 1, shadowOffset, shadowOffset + x1 - 1, shadowOffset + firmnessPanel.ClientRectangle.Height);
				e.Graphics.DrawLine(Pens.Black, x1 - 3, 0, x1 - 3, firmnessPanel.ClientRectangle.Height);
				e.Graphics.DrawLine(Pens.Black, x1 - 2, 0, x1 - 2, firmnessPanel.ClientRectangle.Height);
				e.Graphics.DrawLine(Pens.Black, x1 - 1, 0, x1 - 1, firmnessPanel.ClientRectangle.Height);
			}
			else if (Math.Max(x1, x2) < 3)
			{
				x1 = 4;
				e.Graphics.DrawLine(pen, shadowOffset + x1 - 3, shadowOffset, shadowOffset + x1 - 3, shadowOffset + firmnessPanel.ClientRectangle.Height);
				e.Graphics.DrawLine(pen, shadowOffset + x1 - 2, shadowOffset, shadowOffset + x1 - 2, shadowOffset + firmnessPanel.ClientRectangle.Height);
				e.Graphics.DrawLine(pen, shadowOffset + x1 - 1, shadowOffset, shadowOffset + x1 - 1, shadowOffset + firmnessPanel.ClientRectangle.Height);
				e.Graphics.DrawLine(Pens.Black, x1 - 3, 0, x1 - 3, firmnessPanel.ClientRectangle.Height);
				e.Graphics.DrawLine(Pens.Black, x1 - 2, 0, x1 - 2, firmnessPanel.ClientRectangle.Height);
				e.Graphics.DrawLine(Pens.Black, x1 - 1, 0, x1 - 1, firmnessPanel.ClientRectangle.Height);
			}
			else
			{
				e.Graphics.DrawLine(pen, shadowOffset + x1, shadowOffset + middleY - 1, shadowOffset + x2, shadowOffset + middleY - 1);
				e.Graphics.DrawLine(pen, shadowOffset + x1, shadowOffset + middleY, shadowOffset + x2, shadowOffset + middleY);
				e.Graphics.DrawLine(pen, shadowOffset + x1, shadowOffset + middleY + 1, shadowOffset + x2, shadowOffset + middleY + 1);
				e.Graphics.DrawLine(pen, shadowOffset + x1, shadowOffset + middleY - 4, shadowOffset + x1, shadowOffset + middleY + 4);
				e.Graphics.DrawLine(pen, shadowOffset + x2, shadowOffset + middleY - 4, shadowOffset + x2, shadowOffset + middleY + 4);
				e.Graphics.DrawLine(Pens.Black, x1, middleY - 1, x2, middleY - 1);
				e.Graphics.DrawLine(Pens.Black, x1, middleY, x2, middleY);
				e.Graphics.DrawLine(Pens.Black, x1, middleY + 1, x2, middleY + 1);
				e.Graphics.DrawLine(Pens.Black, x1, middleY - 4, x1, middleY + 4);
				e.Graphics.DrawLine(Pens.Black, x2, middleY - 4, x2, middleY + 4);
			}
			using Font font = new Font(baa.bgt.Do(), 8f, FontStyle.Bold);
			// The label box is inset 2 px on the left, 3 px on the right and 2 px at the bottom.
			// The same StringFormat is reused, so only Alignment changes between the two labels,
			// putting one at the bottom-left and the other at the bottom-right.
			Rectangle rectangle = new Rectangle(firmnessPanel.ClientRectangle.X + 2, firmnessPanel.ClientRectangle.Y, firmnessPanel.ClientRectangle.Width - 5, firmnessPanel.ClientRectangle.Height - 2);
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Near;
			stringFormat.LineAlignment = StringAlignment.Far;
			e.Graphics.DrawString(LTF.Soft, font, Brushes.White, rectangle, stringFormat);
			stringFormat.Alignment = StringAlignment.Far;
			e.Graphics.DrawString(LTF.Hard, font, Brushes.White, rectangle, stringFormat);
		}

		private void UpdateTableButton_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			RecalculateTable();
		}

		/// <summary>
		/// A right click opens a menu with Add, Rearrange and Default. Delete is added only when a
		/// real row was clicked, and its text includes that row's first cell value.
		/// </summary>
		private void StringsTable_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				if (e.RowIndex >= 0) // below the rows (the grid's MouseDown): no row to select or delete
				{
					dataStringsGrid.ClearSelection();
					// A header-column click reports column -1, so Math.Max clamps it to 0 and the
					// row's first cell is selected.
					dataStringsGrid.Rows[e.RowIndex].Cells[Math.Max(e.ColumnIndex, 0)].Selected = true;
				}
				ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
				contextMenuStrip.ShowCheckMargin = false;
				contextMenuStrip.ShowImageMargin = false;
				_ = ICEAPI.DataFolder;
				contextMenuStrip.Items.Add(new ToolStripMenuItem(LTF.Add, null, new EventHandler(AddData_Click)));
				if (e.RowIndex >= 0)
					contextMenuStrip.Items.Add(new ToolStripMenuItem(LTF.Delete + baa.bgt.lL() + dataStringsGrid.Rows[e.RowIndex].Cells[0].Value.ToString() + baa.bgt.bY(), null, new EventHandler(RemoveSelectedData_Click)));
				contextMenuStrip.Items.Add(new ToolStripMenuItem(LTF.Rearrange, null, new EventHandler(RearrangeStringsMenuItem_Click)));
				contextMenuStrip.Items.Add(new ToolStripMenuItem(LTF.Default, null, new EventHandler(Reload_Click)));
				contextMenuStrip.Show(Cursor.Position);
			}
		}

		private void RearrangeStringsMenuItem_Click(object sender, EventArgs e)
		{
			// Results are redrawn only when the rearrange dialog reports a change to
			// dataStringKeys.
			if (RearrangeStringsForm.Apply(dataStringKeys))
			{
				ShowResults();
			}
		}

		/// <summary>
		/// Custom painting skips the last two grid rows. Setting Handled stops the grid from
		/// repainting over the extra marks after the default background and content are drawn.
		/// </summary>
		private void IngredientsTable_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex >= 0 && e.ColumnIndex == 0 && e.RowIndex < ingredientGrid.Rows.Count - 2 && !ingredientGrid.Rows[e.RowIndex].ReadOnly)
			{
				if (ingredientGrid.Rows[e.RowIndex].Tag is Ingredient2 ingredient)
				{
					// A 10 px wide box sits 5 px in from the cell's right edge. It is green when
					// the ingredient is balanced and red when it is not.
					Rectangle rect = new Rectangle(e.CellBounds.X + e.CellBounds.Width - 15, e.CellBounds.Y + 1, 10, e.CellBounds.Height - 4);
					e.PaintBackground(e.ClipBounds, cellsPaintSelectionBackground: true);
					e.PaintContent(e.ClipBounds);
					e.Graphics.FillRectangle(ingredient.Balance ? Brushes.Green : Brushes.Red, rect);
					e.Graphics.DrawRectangle(Pens.DarkGray, rect);
					e.Handled = true;
				}
			}
			else if (e.RowIndex >= 0 && e.ColumnIndex == 1 && e.RowIndex < ingredientGrid.Rows.Count - 2 && ingredientGrid.Rows[e.RowIndex].Tag is Ingredient2 ingredient2 && ingredient2.Calc != baa.bgt.E())
			{
				e.PaintBackground(e.ClipBounds, cellsPaintSelectionBackground: true);
				e.PaintContent(e.ClipBounds);
				Rectangle cellBounds = e.CellBounds;
				StringFormat stringFormat = new StringFormat();
				stringFormat.Alignment = StringAlignment.Far;
				stringFormat.LineAlignment = StringAlignment.Center;
				e.Graphics.DrawString(baa.bgt.RY(), Font, Brushes.Black, cellBounds, stringFormat);
				e.Handled = true;
			}
		}

		private void IngredientsTable_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Ignores header clicks and every row after index Count-2.
			if (e.RowIndex < 0 || e.RowIndex > ingredientGrid.Rows.Count - 2)
			{
				return;
			}
			if (e.ColumnIndex == 0)
			{
				// The rightmost 17 px of column 0 hold the balance box painted above, so clicks
				// there do nothing here.
				if (e.X > ingredientGrid.Rows[e.RowIndex].Cells[0].Size.Width - 17)
				{
					return;
				}
				// A Ctrl+click opens the weight dialog on legacyRecipe's ingredient for this row.
				// NeedSave, AddUndo and Recalculate run only if the dialog applies a change. A
				// plain click opens the ingredient editor instead.
				if (ICEAPI.IsControlDown())
				{
					if (ModifyIngredientWeightForm.Apply(legacyRecipe, legacyRecipe.ingredients[e.RowIndex]))
					{
						legacyRecipe.NeedSave = true;
						legacyRecipe.AddUndo();
						Recalculate();
					}
				}
				else
				{
					EditIngredient();
				}
			}
			else if (e.ColumnIndex == ingredientGrid.Columns[baa.bgt.IP()].Index)
			{
				ConvertSelectedIngredient_Click(null, null);
			}
		}

		private void IngredientsTable_CurrentCellChanged(object sender, EventArgs e)
		{
			if (ingredientGrid.CurrentCell == null)
			{
				return;
			}
			int rowIndex = ingredientGrid.CurrentCell.RowIndex;
			int columnIndex = ingredientGrid.CurrentCell.ColumnIndex;
			// When the current cell lands on column 1, column 2 or either of the two named
			// columns, any edit is committed and the selection moves to column 0 of the same row.
			if (columnIndex == 1 || columnIndex == 2 || columnIndex == ingredientGrid.Columns[baa.bgt.pl()].Index || columnIndex == ingredientGrid.Columns[baa.bgt.pM()].Index)
			{
				ingredientGrid.EndEdit();
				ingredientGrid.Rows[rowIndex].Cells[0].Selected = true;
			}
		}

		private void ChartComboBox_ListItemSelectionChanged(object sender, ComboBoxListEx.ListItemSelectionChangedEventArgs e)
		{
		}

		/// <summary>
		/// The whole recipe is wrapped as one ingredient for the dialog. A non-null dialog result
		/// turns the returned chart into a new combo entry, selects it and shows results before
		/// balancing to it.
		/// </summary>
		private void NutrientBalanceButton_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			Ingredient mix = activeRecipe.AsIngredient();
			mix.Name = activeRecipe.Name + baa.bgt.Ry();
			if (NutrientBalanceForm.Apply(mix, out Chart c) != null)
			{
				ICCChart chart = new ICCChart { Name = c.Name, BalanceOrder = c.BalanceOrder, Data = c.Items };
				ChartName = chart.Name;
				int index = chartComboBox.Items.Add(chart);
				((ListControl)chartComboBox).SelectedIndex = index;
				ShowResults();
				BalanceToChart(chart); // the recipe balanced to the nutrition asked for
			}
		}

		/// <summary>
		/// Turns the slider position into a weight share for the selected ingredient and solves
		/// newWeight / (newWeight + otherWeight) = ratio. Example: Max 1000 and Value 250 give a
		/// ratio of 0.25, and with otherWeight 300 the new weight is 100. A Value of 0 gives weight
		/// 0.
		/// </summary>
		private void AmountRange_ValueChanged(object sender, EventArgs e)
		{
			int rowIndex = ingredientGrid.SelectedCells[0].RowIndex;
			Ingredient ingredient = activeRecipe.Ingredients[rowIndex];
			double ratio = (double)amountRangeControl.Value / (double)amountRangeControl.Max;
			// A ratio of 1 would divide by zero in the weight formula, so it is capped just below
			// 1.
			if (ratio >= 1.0)
			{
				ratio = 0.9999;
			}
			double amountMin = (double)amountRangeControl.SelectedMin / (double)amountRangeControl.Max;
			double amountMax = (double)amountRangeControl.SelectedMax / (double)amountRangeControl.Max;
			double otherWeight = activeRecipe.Weight(rowIndex);
			double newWeight = ratio * otherWeight / (1.0 - ratio);
			ingredient.Weight = newWeight;
			// Formulas and grid are updated with the new weight before AmountMin and AmountMax
			// take the selected slider ends as 0..1 fractions.
			UpdateFormulasAndGrid();
			ingredient.AmountMin.Val = amountMin;
			ingredient.AmountMax.Val = amountMax;
			// Message 11 is sent with false before the row refresh and with true after the form
			// refresh, bracketing those updates.
			SendMessage(recipeTabs.SelectedTab.Handle, 11, false, 0);
			this.RefreshIngredientRow(rowIndex);
			// The new weight becomes the start point for the weight trackbar, which is reset to
			// 500.
			trackBarStartWeight = newWeight;
			ingredientWeightTrackBar.Value = 500;
			Refresh();
			SendMessage(recipeTabs.SelectedTab.Handle, 11, true, 0);
		}

		private void OverrunTrackBar_Scroll(object sender, EventArgs e)
		{
			// A recipe using its own overrun stores the trackbar value and is marked unsaved only
			// if the value changed. Otherwise the value goes to GlobalOverrun.
			if (activeRecipe != null && activeRecipe.UseOverrun)
			{
				double overrun = activeRecipe.Overrun;
				activeRecipe.Overrun = overrunTrackBar.Value;
				if (overrun != activeRecipe.Overrun)
				{
					activeRecipe.NeedSave = true;
				}
			}
			else
			{
				GlobalOverrun = overrunTrackBar.Value;
			}
			ShowResults();
		}

		private void IgnoredEvent_Handler(object sender, EventArgs e)
		{
		}

		private void PanelsButton_MouseDown(object sender, MouseEventArgs e)
		{
			// Lists Default followed by each panel file name. The item matching PanelName is shown
			// in red, and Default is red when PanelName equals baa.bgt.E().
			ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
			List<string> panelFiles = ICEAPI.GetPanelFiles();
			contextMenuStrip.ShowCheckMargin = false;
			contextMenuStrip.ShowImageMargin = false;
			ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(LTF.Default, null, new EventHandler(DefaultPanel_Click));
			if (PanelName == baa.bgt.E())
			{
				toolStripMenuItem.ForeColor = Color.Red;
			}
			contextMenuStrip.Items.Add(toolStripMenuItem);
			if (panelFiles.Count > 0)
			{
				foreach (string current in panelFiles)
				{
					ToolStripMenuItem toolStripMenuItem2 = new ToolStripMenuItem(current, null, new EventHandler(LoadPanelFile_Click));
					if (current == PanelName)
					{
						toolStripMenuItem2.ForeColor = Color.Red;
					}
					contextMenuStrip.Items.Add(toolStripMenuItem2);
				}
			}
			contextMenuStrip.Show(Cursor.Position);
		}

		private void RecipeButton_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			CreateChartFromRecipe(legacyRecipe);
		}

		private void ResetAmountRangeButton_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			int rowIndex = ingredientGrid.SelectedCells[0].RowIndex;
			// Resets the ingredient's range to the full 0..1 and the slider selection to 0..1000.
			activeRecipe.Ingredients[rowIndex].MinVal = 0.0;
			activeRecipe.Ingredients[rowIndex].MaxVal = 1.0;
			amountRangeControl.SelectedMin = 0;
			amountRangeControl.SelectedMax = 1000;
			this.RefreshIngredientRow(rowIndex);
			ShowResults();
		}

		private void FocusMainPanel_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
		}

		private void Splitter_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// The splitter position is stored only while ignoreSplitterMove is not set.
			if (!ignoreSplitterMove)
			{
				StoreSplitterDistance();
			}
			recipeToolbar.Focus();
		}

		private void SummaryTextBox_TextChanged(object sender, EventArgs e)
		{
			// The notes RTF is always copied, but the recipe is marked unsaved only when inSetting
			// is false.
			activeRecipe.Rtf = notesBox.Rtf;
			if (!inSetting)
			{
				activeRecipe.NeedSave = true;
			}
		}

		private void InventoryMenuItem_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			InventoryForm.Apply(false);
		}

		private void StepFourUp_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			this.StepPacOrPod(4, true);
		}

		private void StepFourDown_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			this.StepPacOrPod(4, false);
		}

		private void StepTwoUp_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			this.StepPacOrPod(2, true);
		}

		private void StepTwoDown_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			this.StepPacOrPod(2, false);
		}

		private void ActionMenuItem_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			SelectBestMatchingChart();
		}

		private void SummaryTextBox_ContentsChanged(object sender, EventArgs e)
		{
			// Same copy as the TextChanged handler, but for legacyRecipe and guarded by
			// suppressNotesChange.
			legacyRecipe.Rtf = notesBox.Rtf;
			if (!suppressNotesChange)
			{
				legacyRecipe.NeedSave = true;
			}
		}

		private void ModifyWeightMenuItem_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			int rowIndex = ingredientGrid.SelectedCells[0].RowIndex;
			Ingredient ingredient = activeRecipe.Ingredients[rowIndex];
			if (ModifyIngredientWeightForm.Apply(activeRecipe, ingredient))
			{
				activeRecipe.NeedSave = true;
				activeRecipe.AddUndo();
				Recalculate();
			}
		}

		private void Recalculate_Changed(object sender, EventArgs e)
		{
			ShowResults();
		}

		private void IngredientsTable_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				ingredientGrid.Rows[e.RowIndex].Cells[0].Selected = true;
				ShowResults();
			}
		}

		private void IngredientsTable_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
			// Runs after the row is painted and lays a translucent blue fill (alpha 25) over the
			// row holding the first selected cell.
			if (e.RowIndex >= 0 && ingredientGrid.SelectedCells != null && ingredientGrid.SelectedCells.Count > 0)
			{
				Rectangle rowBounds = e.RowBounds;
				if (ingredientGrid.SelectedCells[0].RowIndex == e.RowIndex)
				{
					using SolidBrush brush = new SolidBrush(Color.FromArgb(25, Color.Blue));
					e.Graphics.FillRectangle(brush, rowBounds.Left, rowBounds.Top, rowBounds.Width - 1, rowBounds.Height - 1);
				}
			}
		}

		private void EvaporationButton_Click(object sender, EventArgs e)
		{
			if (EvaporationForm.Apply(activeRecipe))
			{
				// Evaporation is stored as a fraction and shown as a percent, so 0.05 appears as
				// 5.
				evaporationBox.Value = (decimal)(activeRecipe.Evaporation * 100.0);
				ShowResults();
			}
		}

		private void SummaryTextBox_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
				contextMenuStrip.ShowCheckMargin = false;
				contextMenuStrip.ShowImageMargin = false;
				contextMenuStrip.Items.Add(new ToolStripMenuItem(baa.bgt.RZ(), null, new EventHandler(SummaryFontMenuItem_Click)));
				contextMenuStrip.Show(notesBox, e.Location, ToolStripDropDownDirection.Default);
			}
		}

		private void SummaryFontMenuItem_Click(object sender, EventArgs e)
		{
			FontDialog fontDialog = new FontDialog();
			// The dialog starts from DefFont, and both DefFont and the notes font change only when
			// the user confirms with OK.
			fontDialog.Font = DefFont;
			if (fontDialog.ShowDialog() == DialogResult.OK)
			{
				DefFont = fontDialog.Font;
				notesBox.Font = DefFont;
			}
		}

		private void ShowRecipeHtmlMenuItem_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			// Any exception from building or showing the HTML is shown in a message box instead of
			// escaping the click handler.
			try
			{
				WebBrowserForm.Apply(CreateHtmlFromRecipe(legacyRecipe));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void Splitter_SplitterMoving(object sender, SplitterCancelEventArgs e)
		{
		}
	}
}

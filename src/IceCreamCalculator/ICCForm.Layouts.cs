using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FuzzySharp;
using SkiaSharp;

namespace IceCreamCalculator
{
	/// <summary>
	/// Main form for the application.
	/// </summary>
	public partial class ICCForm : Form
	{
		private void AddIngredientsButton_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			int cell = ingredientGrid.SelectedCells[0].RowIndex;

			if (cell >= ingredientGrid.Rows.Count - 2) { cell = -1; }

			List<Ingredient2> ingredients = SelectIngredientForm.Apply(legacyRecipe.ingredients, cell);

			if ((ingredients != null) && ingredients.Count > 0)
			{
				legacyRecipe.AddUndo();

				Recipe2 dataBackup = new Recipe2(legacyRecipe);
				dataBackup.U = new UndoRedo(legacyRecipe.U);

				if (!RatioForm.Apply(ingredients, AddIngredients, false))
				{
					legacyRecipe = dataBackup;
				}
				else
				{
					legacyRecipe.NeedSave = true;
				}

				UpdateIngredients();
			}
		}

		private void Unused1_Click(object sender, EventArgs e)
		{

		}

		private void Unused2_Click(object sender, EventArgs e)
		{

		}

		private void SavePanelsButton_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			if ((PanelName == baa.bgt.E()) || (PanelName == baa.bgt.RR()))
			{
				SavePanelsAs();
				return;
			}

			SavePanels(panelControls);

			SetModified(false);
		}

		private void SavePanelsAsButton_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			SavePanelsAs();
		}

		private void SavePanelsAs()
		{
			string name = PanelName;
			if (InputStringForm.Apply(LTF.Save, ref name, false))
			{
				name = name.Trim();

				if (name == baa.bgt.E())
				{
					return;
				}

				string path = ICEAPI.PanelsFileName(name);
				if (File.Exists(path))
				{
					if (MessageBox.Show(name + baa.bgt.ad() + LTF.AlreadyExists + baa.bgt.v() + LTF.DoYouWantToReplaceItQ, LTF.Replace, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
					{ return; }
				}

				Form f = ICEAPI.ShowInfoMessage(LTF.Saving + baa.bgt.Cr(), false);
				PanelName = name;
				SavePanels(path, panelControls);
				SetModified(false);
				Thread.Sleep(300);
				f.Dispose();
			}
		}

		private void PanelsMenuButton_MouseDown(object sender, MouseEventArgs e)
		{
			recipeToolbar.Focus();

			List<string> res = new List<string>();
			string[] files = Directory.GetFiles(ICEAPI.DataFolder, baa.bgt.Rr());
			foreach (string s in files)
			{
				res.Add(Path.GetFileNameWithoutExtension(s));
			}

			ContextMenuStrip men = new ContextMenuStrip();
			men.ShowCheckMargin = false;
			men.ShowImageMargin = false;
			men.Items.Add(new ToolStripMenuItem(baa.bgt.ea(), null, plusToolStripMenuItem2_Click));

			if (res.Count > 0)
			{
				ToolStripMenuItem str = new ToolStripMenuItem(LTF.Delete);
				foreach (string s in res)
				{
					str.DropDownItems.Add(new ToolStripMenuItem(s, null, DeletePanelsToolStripMenuItem_Click));
				}
				men.Items.Add(str);
			}

			men.Items.Add(new ToolStripSeparator());

			men.Items.Add(new ToolStripMenuItem(baa.bgt.RR(), null, defaultPanelToolStripMenuItem2_Click));
			men.Items.Add(new ToolStripMenuItem(baa.bgt.gR(), null, preferPanelToolStripMenuItem_Click));
			if (res.Count > 0)
			{
				men.Items.Add(new ToolStripSeparator());
				foreach (string s in res)
				{
					men.Items.Add(new ToolStripMenuItem(s, null, PanelToolStripMenuItem1_Click));
				}
			}
			men.Show(panelLayoutsButton, new System.Drawing.Point(0, panelLayoutsButton.Height), ToolStripDropDownDirection.Default);
		}

		private void PanelToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;

			string path = ICEAPI.DataFolder + baa.bgt.Ng() + item.Text + baa.bgt.RS();

			if (!File.Exists(path))
			{
				return;
			}

			LoadPanels(path);
		}

		private void DeletePanelsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;

			string path = ICEAPI.DataFolder + baa.bgt.Ng() + item.Text + baa.bgt.RS();

			if (!File.Exists(path))
			{
				return;
			}

			File.Delete(path);
		}

		private void plusToolStripMenuItem2_Click(object sender, EventArgs e)
		{
			string name = baa.bgt.E();
			string path = ICEAPI.DataFolder;

			if (InputStringForm.Apply(LTF.Name, ref name, false))
			{
				name = name.Trim();

				if (name == baa.bgt.E())
				{
					return;
				}

				path = path + baa.bgt.dY() + name + baa.bgt.RS();
				if (File.Exists(path))
				{
					if (MessageBox.Show(name + baa.bgt.ad() + LTF.AlreadyExists +
						baa.bgt.v() + LTF.DoYouWantToReplaceItQ, LTF.Replace, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
					{
						return;
					}
				}

				SaveToFile(path);
			}
		}

		private void LoadPanels(string fn)
		{
			if (!File.Exists(fn))
			{
				preferPanelToolStripMenuItem_Click(null, null);
				return;
			}

			SetModified(false);

			panelsArea.Controls.Clear();
			panelControls.Clear();
			panelChildOwners.Clear();

			using (IniFile config = new IniFile(fn))
			{
				IngredientGridName = config.ReadString(baa.bgt.Rs(), baa.bgt.RT(), baa.bgt.E());
				GridName = config.ReadString(baa.bgt.Rs(), baa.bgt.Pb(), baa.bgt.E());
				PanelName = config.ReadString(baa.bgt.Rs(), baa.bgt.Rt(), baa.bgt.E());
				ChartName = config.ReadString(baa.bgt.Rs(), baa.bgt.lK(), baa.bgt.E());
				ServingTempIceCream = config.ReadFloat(baa.bgt.Rs(), baa.bgt.RU(), 75);
				ServingTempGelato = config.ReadFloat(baa.bgt.Rs(), baa.bgt.Ru(), 69);
				GlobalOverrun = config.ReadFloat(baa.bgt.Rs(), baa.bgt.NL(), 25);
				NutrientsPer = config.ReadFloat(baa.bgt.Rs(), baa.bgt.Pp(), 100);
				ShowNutrients = config.ReadBool(baa.bgt.Rs(), baa.bgt.Pj(), true);
				ShowFreezeCurve = config.ReadBool(baa.bgt.Rs(), baa.bgt.PH(), true);
				ShowAllergy = config.ReadBool(baa.bgt.Rs(), baa.bgt.PJ(), false);

				foreach (string section in config.Sections)
				{
					if (section.StartsWith(baa.bgt.RV()))
					{
						string id = section.Substring(5);

						try
						{
							ingredientGrid.Columns[id].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
							ingredientGrid.Columns[id].Width = config.ReadInt(section, baa.bgt.dH(), 100);
							ingredientGrid.Columns[id].DisplayIndex = config.ReadInt(section, baa.bgt.ot(), 1);
							ingredientGrid.Columns[id].Visible = config.ReadBool(section, baa.bgt.Rv(), false);
							ingredientGrid.Columns[id].FillWeight = 100;
						}
						catch
						{

						}
					}
					else if (section.StartsWith(baa.bgt.RW()))
					{
						IniFile c = config;

						if (c.ReadBool(section, baa.bgt.oT(), false))
						{
							ChartPanel p = new ChartPanel();

							p.Pos = c.ReadInt(section, baa.bgt.ot(), 1);
							p.Left = c.ReadInt(section, baa.bgt.dl(), -1);
							p.Top = c.ReadInt(section, baa.bgt.dK(), -1);
							p.PanelSize = c.ReadInt(section, baa.bgt.oU(), 0);

							int count = c.ReadInt(section, baa.bgt.ou(), 0);

							List<ChartPanelData> res = new List<ChartPanelData>();

							for (int i = 0; i < count; i++)
							{
								res.Add(new ChartPanelData(
									c.ReadString(section, baa.bgt.iX() + i.ToString(), baa.bgt.E()),
									c.ReadString(section, baa.bgt.oV() + i.ToString(), baa.bgt.E()),
									baa.bgt.E(), 0));
							}

							p.SetData(res);

							AddPanel(p);
						}
						else
						{
							DataPanel p = new DataPanel();

							p.DataName = c.ReadString(section, baa.bgt.oV(), baa.bgt.E());
							p.Caption = c.ReadString(section, baa.bgt.iX(), baa.bgt.E());
							p.Pos = c.ReadInt(section, baa.bgt.ot(), 1);
							p.EnableMin = c.ReadBool(section, baa.bgt.ov(), false);
							p.EnableMax = c.ReadBool(section, baa.bgt.oW(), false);
							p.MinValue = c.ReadFloat(section, baa.bgt.ow(), 0);
							p.MaxValue = c.ReadFloat(section, baa.bgt.oX(), 100);
							p.UseFormula = c.ReadBool(section, baa.bgt.ox(), false);
							p.Formula = c.ReadString(section, baa.bgt.MB(), baa.bgt.E());
							p.Left = c.ReadInt(section, baa.bgt.dl(), -1);
							p.Top = c.ReadInt(section, baa.bgt.dK(), -1);

							AddPanel(p);
						}
					}
				}
			}

			ArrangePanels();
		}

		private void SaveToFile(string fn)
		{
			using (IniFile config = new IniFile(fn))
			{
				config.Clear();

				config.Write(baa.bgt.Rs(), baa.bgt.Pb(), GridName);
				config.Write(baa.bgt.Rs(), baa.bgt.RT(), IngredientGridName);
				config.Write(baa.bgt.Rs(), baa.bgt.Rt(), PanelName);
				config.Write(baa.bgt.Rs(), baa.bgt.lK(), ChartName);
				config.Write(baa.bgt.Rs(), baa.bgt.RU(), ServingTempIceCream);
				config.Write(baa.bgt.Rs(), baa.bgt.Ru(), ServingTempGelato);
				config.Write(baa.bgt.Rs(), baa.bgt.NL(), GlobalOverrun);
				config.Write(baa.bgt.Rs(), baa.bgt.Pp(), NutrientsPer);
				config.Write(baa.bgt.Rs(), baa.bgt.Pj(), ShowNutrients);
				config.Write(baa.bgt.Rs(), baa.bgt.PH(), ShowFreezeCurve);
				config.Write(baa.bgt.Rs(), baa.bgt.PJ(), ShowAllergy);

				foreach (DataGridViewColumn column in ingredientGrid.Columns)
				{
					config.Write(baa.bgt.RV() + column.Name, baa.bgt.dH(), column.Width);
					config.Write(baa.bgt.RV() + column.Name, baa.bgt.ot(), column.DisplayIndex);
					config.Write(baa.bgt.RV() + column.Name, baa.bgt.Rv(), column.Visible);
				}

				IniFile c = config;

				foreach (Control ctrl in panelControls)
				{
					if (ctrl is DataPanel)
					{
						DataPanel p = ctrl as DataPanel;

						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.oV(), p.DataName);
						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.iX(), p.Caption);
						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.ot(), p.Pos);
						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.ov(), p.EnableMin);
						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.oW(), p.EnableMax);
						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.ow(), p.MinValue);
						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.oX(), p.MaxValue);
						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.ox(), p.UseFormula);
						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.MB(), p.Formula);
						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.dl(), p.Left);
						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.dK(), p.Top);
					}
					else if (ctrl is ChartPanel)
					{
						ChartPanel p = ctrl as ChartPanel;

						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.oT(), true);
						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.ot(), p.Pos);
						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.oU(), p.PanelSize);
						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.dl(), p.Left);
						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.dK(), p.Top);
						c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.ou(), p.data.Count);

						for (int i = 0; i < p.data.Count; i++)
						{
							c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.oV() + i.ToString(), p.data[i].DataName);
							c.Write(baa.bgt.RW() + p.Pos.ToString(), baa.bgt.iX() + i.ToString(), p.data[i].Caption);
						}
					}
				}
			}

			Form f = ICEAPI.ShowInfoMessage(LTF.Saved, true);
			Thread.Sleep(700);
			f.Dispose();
		}

		private void defaultPanelToolStripMenuItem2_Click(object sender, EventArgs e)
		{
			IngredientGridName = baa.bgt.RR();

			ServingTempIceCream = 75;
			ServingTempGelato = 69;
			GlobalOverrun = 25;
			NutrientsPer = 100;
			ShowNutrients = false;
			ShowFreezeCurve = false;
			ShowAllergy = false;

			LoadGrid(baa.bgt.RR());
			PanelName = baa.bgt.E();

			ResetDisplay();
			ArrangePanels();

			// vScrollBar1_Scroll(null, null); exists nowhere
		}

		private void preferPanelToolStripMenuItem_Click(object sender, EventArgs e)
		{
			IngredientGridName = baa.bgt.E();

			ServingTempIceCream = 75;
			ServingTempGelato = 69;
			GlobalOverrun = 25;
			NutrientsPer = 100;
			ShowNutrients = true;
			ShowFreezeCurve = true;
			ShowAllergy = false;

			LoadGrid(baa.bgt.E());
			PanelName = baa.bgt.E();

			ResetDisplay();
			ArrangePanels();

			// vScrollBar1_Scroll(null, null); exists nowhere
		}

		private void Unused_MouseHandler(object sender, MouseEventArgs e)
		{

		}

		private void SavedPanelToolStripMenuItem2_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;

			LoadGrid(item.Text);
		}

		private void DeleteGridToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;

			string file = ICEAPI.DataFolder + baa.bgt.Ng() + item.Text + baa.bgt.Rw();

			if (!File.Exists(file))
			{
				return;
			}

			File.Delete(file);

			if (item.Text == GridName)
			{
				LoadGrid(baa.bgt.E());
			}
		}

		private void LoadGrid(string fn)
		{
			GridName = fn;

			if (fn == baa.bgt.RR())
			{
				defGridToolStripMenuItem_Click(null, null);
				return;
			}

			if ((fn == baa.bgt.E()) || (fn == baa.bgt.gR()))
			{
				prefferredGridToolStripMenuItem_Click(null, null);
				return;
			}

			string file = ICEAPI.DataFolder + baa.bgt.Ng() + fn + baa.bgt.Rw();

			if (!File.Exists(file))
			{
				prefferredGridToolStripMenuItem_Click(null, null);
				return;
			}

			using (IniFile cfg = new IniFile(file))
			{
				foreach (string section in cfg.Sections)
				{
					ingredientGrid.Columns[section].Width = cfg.ReadInt(section, baa.bgt.dH(), 100);
					ingredientGrid.Columns[section].DisplayIndex = cfg.ReadInt(section, baa.bgt.ot(), 1);
					ingredientGrid.Columns[section].Visible = cfg.ReadBool(section, baa.bgt.Rv(), false);
				}
			}
		}

		private void SaveGridTo(string fn)
		{
			if ((fn == baa.bgt.RR()) || (fn == baa.bgt.E()) || (fn == baa.bgt.gR()))
			{
				return;
			}

			string file = ICEAPI.DataFolder + baa.bgt.Ng() + fn + baa.bgt.Rw();

			if ((fn != GridName) && File.Exists(file))
			{
				if (MessageBox.Show(fn + baa.bgt.ad() + LTF.AlreadyExists +
			baa.bgt.v() + LTF.DoYouWantToReplaceItQ, LTF.Replace, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
			MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
				{ return; }
			}

			using (IniFile cfg = new IniFile(file))
			{
				cfg.Clear();

				foreach (DataGridViewColumn column in ingredientGrid.Columns)
				{
					cfg.Write(column.Name, baa.bgt.dH(), column.Width);
					cfg.Write(column.Name, baa.bgt.ot(), column.DisplayIndex);
					cfg.Write(column.Name, baa.bgt.Rv(), column.Visible);
				}
			}
		}

		private void prefferredGridToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GridName = baa.bgt.E();

			List<GridCache> gc = GridPrimary();

			int p = 0;
			foreach (GridCache c in gc)
			{
				ingredientGrid.Columns[c.Name].Visible = c.Visible;
				ingredientGrid.Columns[c.Name].DisplayIndex = p++;
			}

			ApplyGridSettings();
		}

		private void defGridToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GridName = baa.bgt.RR();

			foreach (GridCache ch in GridSecondary())
			{
				ingredientGrid.Columns[ch.Name].Visible = ch.Visible;
				ingredientGrid.Columns[ch.Name].DisplayIndex = ch.Pos;
			}

			ApplyGridSettings();
		}

		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string name = baa.bgt.E();
			if (GridName != baa.bgt.RR()) { name = GridName; }

			if (InputStringForm.Apply(LTF.Name, ref name, false))
			{
				name = name.Trim();
				if (name == baa.bgt.E()) { return; }

				SaveGridTo(name);
				GridName = name;
			}
		}

		private void tableMenuItem_Click(object sender, EventArgs e)
		{
			GridSelectForm.Apply(ingredientGrid);

			if (autoApplyGridSettings)
			{
				ApplyGridSettings();
			}
		}

		private void GridSizer_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				gridSizerStartY = e.Location.Y;
				gridSizerDragging = true;
			}
		}

		private void GridSizer_MouseMove(object sender, MouseEventArgs e)
		{
			if (gridSizerDragging)
			{
				int dy = e.Location.Y - gridSizerStartY;

				int totalHeight = ingredientGrid.Height + dy;

				ingredientGrid.Size = new Size(ingredientGrid.Width, totalHeight);
				legacyRecipe.AutoSizeTable = totalHeight;

				UpdateAutoButton();
			}
		}

		private void UpdateAutoButton()
		{
			if (ingredientGrid.Controls.OfType<VScrollBar>().First().Visible == true)
			{
				gridSizer.BackColor = Color.Red;
			}
			else if (AutoSizeT == true)
			{
				gridSizer.BackColor = Color.MediumSeaGreen;
			}
			else
			{
				gridSizer.BackColor = Color.SteelBlue;
			}

			gridSizer.Refresh();
		}

		private void GridSizer_MouseUp(object sender, MouseEventArgs e)
		{
			gridSizerDragging = false;
		}

#if false // built from ICCForm.Events.cs
		private void ResetTableSize_Click(object sender, EventArgs e)
		{
			legacyRecipe.AutoSizeTable = -1;
			UpdateDBSizing();
		}
#endif

		private void OptionsPanel_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.DrawLine(Pens.Gray, 0, recipeToolbar.Height - 1, recipeToolbar.Width, recipeToolbar.Height - 1);
		}

		private void AutoSizeButton_Click(object sender, EventArgs e)
		{
			AutoSizeT = !AutoSizeT;
			UpdateDBSizing();
		}

		private void PanelContainer_Resize(object sender, EventArgs e)
		{
			if(AutoArrangePanels) { DoArrangePanels(); }
		}

		private void newRecipeToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();

			List<Recipe2> recs = new List<Recipe2>();
			for (int i = 0; i < recipeTabs.TabPages.Count - 1; i++)
			{
				Recipe2 rec2 = recipeTabs.TabPages[i].Tag as Recipe2;
				if ((rec2 != null) && (rec2 != legacyRecipe))
				{
					recs.Add(rec2);
				}
			}
		}

		private void Unused3_Click(object sender, EventArgs e)
		{

		}

		private void Grid_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if ((e.ColumnIndex == 1) && (e.RowIndex == ingredientGrid.Rows.Count - 1) && activeRecipe.Ingredients.Count > 0)
			{
				recipeToolbar.Focus();

				if (RescaleForm.Apply(activeRecipe))
				{
					UpdateIngredients();
				}
			}
		}

		private void BatchButton_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			if (compareRecipeInfo == null)
			{
				compareCheckBox.Checked = true;
			}
			legacyRecipe.A(true);
			legacyRecipe.AddUndo();

			legacyRecipe.NeedSave = true;
			UpdateIngredients();
		}

		private void StabilizersButton_Click(object sender, EventArgs e)
		{
			recipeToolbar.Focus();
			int count = 0;
			foreach (Ingredient2 r in legacyRecipe.ingredients)
			{
				if (r.Stabilizers.Val > 0)
				{
					count += 1;
				}
			}

			if (count <= 0)
			{
				return;
			}

			if (StabilizerRatioForm.Apply(legacyRecipe))
			{
				legacyRecipe.AddUndo();
				legacyRecipe.NeedSave = true;
				UpdateIngredients();
			}
		}
	}
}

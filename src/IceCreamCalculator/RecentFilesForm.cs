/*
 * Lets the user pick recipes from a recent list in a modal dialog and returns the picked ones. The
 * constructor fills the list with copies of entries looked up in ICCForm.Recipes by the given ids,
 * in id order, and skips ids with no entry. Picks gather in SelectedRecipes in one of two ways: a
 * double-click adds one entry, or OK adds every selected entry while the recent tab is active.
 * Apply then returns that list, or null if the dialog is cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace IceCreamCalculator
{
	public class RecentFilesForm : Form
	{
		List<Recipe> _recipes;
		IContainer components = null;
		Panel panelButtons;
		ListBox listRecent;
		Button buttonCancel;
		Button buttonOK;
		TabControl tabControl1;
		TabPage tabPageRecent;
		TabPage tabPageFavourites;
		ListBox listFavourites;
		Panel panelTools;
		Button buttonRemove;
		Button buttonFavourites;
		public List<Recipe> SelectedRecipes = new List<Recipe>();

		public RecentFilesForm(List<int> ids, List<Recipe> allrecipes)
		{
			InitializeComponent();

			Translator.TranslateControl(this);

			_recipes = allrecipes;

			foreach(var id in ids)
			{
				if (ICCForm.Recipes.ContainsKey(id))
				{
					listRecent.Items.Add(new Recipe(ICCForm.Recipes[id]));
				}
			}

			if(listRecent.Items.Count > 0)
				listRecent.SelectedIndex = 0;
		}

		[Obsolete]
		public static List<Recipe2> Apply(List<int> ids, List<Recipe2> allrecipes)
		{
			List<Recipe2> result = new List<Recipe2>();
			return result;
		}

		public static List<Recipe> Apply(List<int> ids, List<Recipe> allrecipes)
		{
			using (var dlg = new RecentFilesForm(ids, allrecipes))
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					return dlg.SelectedRecipes;
				}
			}

			return null;
		}

		void doLoad(object sender, MouseEventArgs e)
		{
			if(listRecent.SelectedItem != null)
			{
				// Adds only SelectedItem, the first selected entry, and closes the dialog with OK.
				SelectedRecipes.Add(listRecent.SelectedItem as Recipe);
				DialogResult = DialogResult.OK;
			}
		}

		void LoadRecentFile(object sender, EventArgs e)
		{
			// On the favourites tab nothing is added, so Apply returns an empty list rather than
			// null.
			if (tabControl1.SelectedTab == tabPageRecent)
			{
				foreach(var item in listRecent.SelectedItems)
				{
					SelectedRecipes.Add(item as Recipe);
				}
			}
		}

		void doRemove(object sender, EventArgs e)
		{

		}

		void RecentFilesForm_Load(object sender, EventArgs e)
		{

		}

		void doFavo(object sender, MouseEventArgs e)
		{

		}

		void Favourites_Click(object sender, EventArgs e)
		{

		}

		void RecipeForm_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			e.Cancel = true;
			ICEAPI.ProcessStart(ICEAPI.BaseURL() + "loadrecipes.html", string.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(RecentFilesForm));
			panelButtons = new Panel();
			buttonCancel = new Button();
			buttonOK = new Button();
			listRecent = new ListBox();
			tabControl1 = new TabControl();
			tabPageRecent = new TabPage();
			tabPageFavourites = new TabPage();
			listFavourites = new ListBox();
			panelTools = new Panel();
			buttonRemove = new Button();
			buttonFavourites = new Button();
			panelButtons.SuspendLayout();
			tabControl1.SuspendLayout();
			tabPageRecent.SuspendLayout();
			tabPageFavourites.SuspendLayout();
			panelTools.SuspendLayout();
			SuspendLayout();

			panelButtons.Controls.Add(buttonCancel);
			panelButtons.Controls.Add(buttonOK);
			resources.ApplyResources(panelButtons, "panelButtons");
			panelButtons.Name = "panelButtons";

			resources.ApplyResources(buttonCancel, "buttonCancel");
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Name = "buttonCancel";
			buttonCancel.UseVisualStyleBackColor = true;

			resources.ApplyResources(buttonOK, "buttonOK");
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Name = "buttonOK";
			buttonOK.UseVisualStyleBackColor = true;
			buttonOK.Click += new EventHandler(LoadRecentFile);

			resources.ApplyResources(listRecent, "listRecent");
			listRecent.FormattingEnabled = true;
			listRecent.Name = "listRecent";
			listRecent.SelectionMode = SelectionMode.MultiExtended;
			listRecent.MouseDoubleClick += new MouseEventHandler(doLoad);

			tabControl1.Controls.Add(tabPageRecent);
			tabControl1.Controls.Add(tabPageFavourites);
			resources.ApplyResources(tabControl1, "tabControl1");
			tabControl1.Name = "tabControl1";
			tabControl1.SelectedIndex = 0;

			tabPageRecent.Controls.Add(listRecent);
			resources.ApplyResources(tabPageRecent, "tabPageRecent");
			tabPageRecent.Name = "tabPageRecent";
			tabPageRecent.UseVisualStyleBackColor = true;

			tabPageFavourites.Controls.Add(listFavourites);
			tabPageFavourites.Controls.Add(panelTools);
			resources.ApplyResources(tabPageFavourites, "tabPageFavourites");
			tabPageFavourites.Name = "tabPageFavourites";
			tabPageFavourites.UseVisualStyleBackColor = true;

			resources.ApplyResources(listFavourites, "listFavourites");
			listFavourites.FormattingEnabled = true;
			listFavourites.Name = "listFavourites";
			listFavourites.MouseDoubleClick += new MouseEventHandler(doFavo);

			panelTools.Controls.Add(buttonRemove);
			panelTools.Controls.Add(buttonFavourites);
			resources.ApplyResources(panelTools, "panelTools");
			panelTools.Name = "panelTools";

			buttonRemove.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(buttonRemove, "buttonRemove");
			buttonRemove.Name = "buttonRemove";
			buttonRemove.UseVisualStyleBackColor = true;
			buttonRemove.Click += new EventHandler(doRemove);

			buttonFavourites.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(buttonFavourites, "buttonFavourites");
			buttonFavourites.Name = "buttonFavourites";
			buttonFavourites.UseVisualStyleBackColor = true;
			buttonFavourites.Click += new EventHandler(Favourites_Click);

			AcceptButton = buttonOK;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = buttonCancel;
			Controls.Add(tabControl1);
			Controls.Add(panelButtons);
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "RecentFilesForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			HelpButtonClicked += new CancelEventHandler(RecipeForm_HelpButtonClicked);
			Load += new EventHandler(RecentFilesForm_Load);
			panelButtons.ResumeLayout(false);
			tabControl1.ResumeLayout(false);
			tabPageRecent.ResumeLayout(false);
			tabPageFavourites.ResumeLayout(false);
			panelTools.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}

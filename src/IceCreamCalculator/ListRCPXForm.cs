using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace IceCreamCalculator
{
	public class ListRCPXForm : Form
	{
		/// <summary>
		/// Ingredient we're replacing in the recipes.
		/// </summary>
		private Ingredient ingredient;

		private IContainer components = null;
		private ListBox recipeListBox;
		private Button closeButton;
		private Button loadButton;
		private Label recipeNameLabel;
		private Button replaceButton;

		/// <summary>
		/// Open Recipes.
		/// </summary>
		public List<Recipe> OpenRecipes = new List<Recipe>();

		/// <summary>
		/// Coonstructor. Creates an instance of the <see cref="ListRCPXForm"/>.
		/// </summary>
		/// <param name="recipes"><see cref="Recipe"/>s to be loaded.</param>
		/// <param name="ingredient"><see cref="Ingredient"/> we're replacing in recipes.</param>
		public ListRCPXForm(List<Recipe> recipes, Ingredient ingredient)
		{
			InitializeComponent();
			Translator.TranslateControl(this);
			recipeNameLabel.Text = ingredient.Name;
			this.ingredient = ingredient;
			foreach (Recipe r in recipes)
			{
				recipeListBox.Items.Add(r);
			}
		}

		/// <summary>
		/// Open the <see cref="ListRCPXForm"/> and return recipes selected.
		/// </summary>
		/// <param name="recipes">The recipes from which to select.</param>
		/// <param name="ingredient">The ingredient we're replacing.</param>
		/// <returns>The open recipes.</returns>
		public static List<Recipe>? Apply(List<Recipe> recipes, Ingredient ingredient)
		{
			using ListRCPXForm format = new ListRCPXForm(recipes, ingredient);

			if (format.ShowDialog() == DialogResult.OK)
			{
				return format.OpenRecipes;
			}

			// Closing with the Close button, Esc or Enter (all cancel) gives null.
			return null;
		}

		/// <summary>
		/// Handles the Load event of the ListRCPXForm control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void ListRCPXForm_Load(object sender, EventArgs e)
		{
			if (recipeListBox.Items.Count > 0)
			{
				// The first recipe is preselected so Load works without a click.
				recipeListBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Handles loading the selected recipe and closing the <see cref="ListRCPXForm"/>.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void LoadSelectedRecipe_Click(object sender, EventArgs e)
		{
			if (recipeListBox.SelectedItem is Recipe recipe)
			{
				OpenRecipes.Add(recipe);
				// Setting DialogResult closes the modal dialog, so OpenRecipes holds at most one
				// recipe. With no selection the dialog stays open.
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Handles the SelectedIndexChanged event of the recipeListBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void recipeListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Replace an ingredient.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void Replace_Click(object sender, EventArgs e)
		{
			List<Ingredient> ingredients = IngredientDatabaseForm.Apply(true, Strings.Select, null, false);
			// Only a single chosen ingredient is used; cancelling or choosing several does
			// nothing.
			if (ingredients.Count != 1)
			{
				return;
			}
			Ingredient selected = ingredients[0];
			// Button2 makes "No" the default, so pressing Enter does not replace anything.
			if (MessageBox.Show(Strings.ReplacingText + recipeNameLabel.Text + Strings.with + selected.Name + Strings.replaceAll, LTF.Replace, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
			{
				return;
			}
			recipeNameLabel.Text = selected.Name;
			// The old ingredient is kept so matching uses its ID, while later replacements in this
			// dialog start from the newly chosen one.
			Ingredient replaced = ingredient;
			ingredient = selected;

			int changed = 0;
			foreach (var item in recipeListBox.Items)
			{
				if (item is Recipe)
				{
					Recipe recipe = (item as Recipe)!;
					for (int i = 0; i < recipe.Ingredients.Count; i++)
					{
						if (recipe.Ingredients[i].ID == replaced.ID)
						{
							// The weight is read before the slot is overwritten so the recipe
							// keeps its amount and only the ingredient changes.
							double w = recipe.Ingredients[i].Weight;
							recipe.Ingredients[i] = new Ingredient(selected);
							recipe.Ingredients[i].Weight = w;
							// This counts matching entries, so a recipe holding the ingredient
							// twice adds two.
							changed++;
						}
					}
					// Every listed recipe is saved, including those with no match.
					recipe.Save();
				}
			}

			MessageBox.Show(changed.ToString() + Strings.recipesUpdated);
		}

		/// <summary>
		/// Handles the HelpButtonClicked event of the ListRCPXForm control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
		private void ListRCPXForm_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			// Cancelling stops the default help-cursor mode and opens the help page instead.
			e.Cancel = true;
			ICEAPI.ProcessStart(Strings.helpReplaceIngredientsHtm, Strings.E);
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

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ListRCPXForm));
			recipeListBox = new ListBox();
			closeButton = new Button();
			loadButton = new Button();
			recipeNameLabel = new Label();
			replaceButton = new Button();
			SuspendLayout();
			// 
			// recipeListBox
			// 
			recipeListBox.FormattingEnabled = true;
			resources.ApplyResources(recipeListBox, "recipeListBox");
			recipeListBox.Name = "recipeListBox";
			recipeListBox.SelectedIndexChanged += recipeListBox_SelectedIndexChanged;
			// 
			// closeButton
			// 
			closeButton.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(closeButton, "closeButton");
			closeButton.Name = "closeButton";
			closeButton.UseVisualStyleBackColor = true;
			// 
			// loadButton
			// 
			resources.ApplyResources(loadButton, "loadButton");
			loadButton.Name = "loadButton";
			loadButton.UseVisualStyleBackColor = true;
			loadButton.Click += LoadSelectedRecipe_Click;
			// 
			// recipeNameLabel
			// 
			resources.ApplyResources(recipeNameLabel, "recipeNameLabel");
			recipeNameLabel.Name = "recipeNameLabel";
			// 
			// replaceButton
			// 
			resources.ApplyResources(replaceButton, "replaceButton");
			replaceButton.Name = "replaceButton";
			replaceButton.UseVisualStyleBackColor = true;
			replaceButton.Click += Replace_Click;
			// 
			// ListRCPXForm
			// 
			AcceptButton = closeButton;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = closeButton;
			Controls.Add(replaceButton);
			Controls.Add(recipeListBox);
			Controls.Add(recipeNameLabel);
			Controls.Add(loadButton);
			Controls.Add(closeButton);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ListRCPXForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			HelpButtonClicked += ListRCPXForm_HelpButtonClicked;
			Load += ListRCPXForm_Load;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

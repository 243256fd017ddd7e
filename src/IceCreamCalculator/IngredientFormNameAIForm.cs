/*
 * Dialog that takes an ingredient name, a description and optional limit text, and either asks the
 * OpenAI helper to build an Ingredient from them or, in nutrient mode, only returns the trimmed
 * name and description. The constructor used by each static Apply overload picks the mode, and
 * Apply reads the results once ShowDialog returns OK.
 */
using System;
using System.Windows.Forms;
using IceCreamCalculatorOpenAI;

namespace IceCreamCalculator
{
	public partial class IngredientFormNameAIForm : Form
	{
		public bool NutrientMode = false;
		public Ingredient Ingredient { get; set; } = new Ingredient();
		public string Description = "";

		public IngredientFormNameAIForm(string name)
		{
			InitializeComponent();

			Translator.TranslateControl(this);

			textBoxName.Text = name;
		}

		public IngredientFormNameAIForm(string name, string description)
		{
			InitializeComponent();

			Translator.TranslateControl(this);

			textBoxName.Text = name;
			textBoxDescription.Text = description;

			NutrientMode = true;
		}

		public static Ingredient? Apply(string name)
		{
			IngredientFormNameAIForm form = new(name);

			if (form.ShowDialog() == DialogResult.OK)
				return form.Ingredient;

			return null;
		}

		public static bool Apply(ref string name, ref string description)
		{
			IngredientFormNameAIForm form = new(name, description);

			if (form.ShowDialog() == DialogResult.OK)
			{
				name = form.textBoxName.Text.Trim();
				// Description is set by the OK handler and already includes any limit text.
				description = form.Description.Trim();
				return true;
			}

			return false;
		}

		private async void buttonOK_Click(object sender, EventArgs e)
		{
			var name = textBoxName.Text.Trim();

			var description = textBoxDescription.Text.Trim();

			// The limit text is joined to the description on its own line, so callers get both as
			// one string.
			if (textBoxLimit.Text != "")
				description += "\r\n" + textBoxLimit.Text.Trim();

			if (string.IsNullOrWhiteSpace(name))
			{
				// None keeps the dialog open so the name can be corrected.
				DialogResult = DialogResult.None;
				MessageBox.Show(Translator.NameIsEmpty, Translator.Error, MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				return;
			}

			if (NutrientMode)
			{
				Description = description;
				DialogResult = DialogResult.OK;
				return;
			}

			// The button is disabled while the request runs, so further clicks cannot start
			// another request.
			buttonOK.Enabled = false;
			Cursor = Cursors.WaitCursor;
			var ing = await OpenAI.FromNameAsync(name, description);

			if (ing != null)
			{
				DialogResult = DialogResult.OK;
				Ingredient = ing;
			}
			else
			{
				// A null result keeps the dialog open so the user can try again.
				DialogResult = DialogResult.None;
				MessageBox.Show(Translator.NoResultsRetrieved, Translator.AIServiceError, MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
			}

			buttonOK.Enabled = true;
			Cursor = Cursors.Default;
		}

		private void IngredientFormNameAIForm_HelpButtonClicked(object sender, 
			System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling stops the form from entering its help mode; the help address opens
			// instead.
			e.Cancel = true;
			ICEAPI.ProcessStart(Translator.AI_URL, "");
		}
	}
}

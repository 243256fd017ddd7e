using System.ComponentModel;

namespace IceCreamCalculator
{
    /// <summary>
    /// Represents a form that allows the user to select an <see cref="Ingredient"/> from a list.
    /// </summary>
    public class SelectIngredientForm : Form
    {
        private IContainer components = null;
        private Panel panel;
        private Button buttonCancel;
        private Button buttonOk;
        private CheckedListBox checkedListBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectIngredientForm"/> class.
        /// </summary>
        /// <param name="lst">The ingredients.</param>
        /// <param name="idxs">The selected indices.</param>
        /// <param name="caption">The form caption.</param>
        public SelectIngredientForm(List<Ingredient> lst, List<int> idxs, string caption)
        {
            InitializeComponent();

            // Translation runs before the caption override so that a caller's caption is not
            // replaced by the translated title.
            Translator.TranslateControl(this);
            // An empty caption keeps the title that comes from resources and translation.
            if (caption != string.Empty)
            {
                Text = caption;
            }

            // An item is checked when its index appears in idxs. Indices past the end or repeated
            // ones check nothing extra.
            for (int i = 0; i < lst.Count; i++)
            {
                checkedListBox.Items.Add(lst[i], idxs.Contains(i));
            }
        }

        /// <summary>
        /// The selected ingredients.
        /// </summary>
        public List<Ingredient> Selected = new();

        /// <summary>
        /// Handles the Click event of the OK button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // buttonOk carries DialogResult.OK, so this handler runs before the dialog closes.
            // Selected is therefore filled by the time ShowDialog returns. Items are collected in
            // list order, not in the order they were checked.
            for (int i = 0; i < checkedListBox.Items.Count; i++)
            {
                if (!checkedListBox.GetItemChecked(i))
                    continue;

                Selected.Add(checkedListBox.Items[i] as Ingredient);
            }
        }

        /// <summary>
        /// Handles the HelpButtonClicked event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void FormSelectIngredient_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling keeps the form out of its context-help mode, and the guide page is opened
            // instead.
            e.Cancel = true;
            ICEAPI.ProcessStart(
                @"https://galvito.github.io/ice-cream-calculator/docs/User%20Guide/Working%20With%20the%20Calculator/Performing%20Calculations/Selecting%20or%20Deselecting%20Ingredients/", string.Empty);
        }

        /// <summary>
        /// Applies the action and returns the selected indices.
        /// </summary>
        /// <param name="lst">The ingredients.</param>
        /// <param name="idx">The selected index.</param>
        /// <returns>
        /// An empty list.
        /// </returns>
        [Obsolete]
        public static List<Ingredient2> Apply(List<Ingredient2> lst, int idx)
        {
            return new List<Ingredient2>();
        }

        /// <summary>
        /// Applies the action and returns the selected indices.
        /// </summary>
        /// <param name="lst">The ingredients.</param>
        /// <param name="idx">The selected index.</param>
        /// <param name="caption">The form caption.</param>
        /// <returns>
        /// The selected ingredients otherwise, returns <c>null</c>.
        /// </returns>
        public static List<Ingredient> Apply(List<Ingredient> lst, int idx, string caption = "")
        {
            // A single index is wrapped so the list rules apply. An index of -1 or past the end
            // preselects nothing.
            var idxs = new List<int>();
            idxs.Add(idx);
            // Disposing the form does not affect Selected, whose list reference has already been
            // handed back.
            using (var x = new SelectIngredientForm(lst, idxs, caption))
            {
                // On OK with nothing checked the result is an empty list, while a cancelled dialog
                // gives null.
                if (x.ShowDialog() == DialogResult.OK)
                    return x.Selected;
            }

            return null;
        }

        /// <summary>
        /// Applies the action and returns the selected indices.
        /// </summary>
        /// <param name="lst">The ingredients.</param>
        /// <param name="idxs">The selected indices.</param>
        /// <param name="caption">The form caption.</param>
        /// <returns>
        /// The selected ingredients otherwise, returns <c>null</c>.
        /// </returns>
        public static List<Ingredient> Apply(List<Ingredient> lst, List<int> idxs, string caption = "")
        {
            using (var x = new SelectIngredientForm(lst, idxs, caption))
            {
                if (x.ShowDialog() == DialogResult.OK)
                    return x.Selected;
            }

            return null;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(SelectIngredientForm));
            panel = new Panel();
            buttonCancel = new Button();
            buttonOk = new Button();
            checkedListBox = new CheckedListBox();
            panel.SuspendLayout();
            SuspendLayout();

            panel.Controls.Add(buttonCancel);
            panel.Controls.Add(buttonOk);
            resources.ApplyResources(panel, "panel");
            panel.Name = "panel";

            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;

            resources.ApplyResources(buttonOk, "buttonOk");
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Name = "buttonOk";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += ButtonOk_Click;

            checkedListBox.CheckOnClick = true;
            resources.ApplyResources(checkedListBox, "checkedListBox");
            checkedListBox.FormattingEnabled = true;
            checkedListBox.Name = "checkedListBox";

            AcceptButton = buttonOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(checkedListBox);
            Controls.Add(panel);
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SelectIngredientForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            HelpButtonClicked += FormSelectIngredient_HelpButtonClicked;
            panel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

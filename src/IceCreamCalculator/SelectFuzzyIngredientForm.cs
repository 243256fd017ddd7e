namespace IceCreamCalculator
{
    /// <summary>
    /// Represents a form that allows the user to select an <see cref="Ingredient"/> from a list using fuzzy search.
    /// </summary>
    public class SelectFuzzyIngredientForm : Form
    {
        /// <summary>
        /// The selected ingredient.
        /// </summary>
        private Ingredient selected;

        /// <summary>
        /// The candidate ingredients.
        /// </summary>
        private List<Ingredient> candidates;

        private System.ComponentModel.IContainer components = null;
        private Label labelName;
        private Panel panel;
        private Button buttonCancel;
        private Button buttonNew;
        private Button buttonOk;
        private ListBox listBox;

        /// <summary>
        /// The name by which the search was performed.
        /// </summary>
        private string name = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectFuzzyIngredientForm"/> class.
        /// </summary>
        /// <param name="candidates">The candidate ingredients.</param>
        /// <param name="name">The product name.</param>
        public SelectFuzzyIngredientForm(List<Ingredient> candidates, string name)
        {
            InitializeComponent();

            this.candidates = candidates;
            this.name = name;
            labelName.Text = name;
        }

        /// <summary>
        /// Applies the action and returns the selected <see cref="Ingredient"/>.
        /// </summary>
        /// <param name="candidates">The candidates.</param>
        /// <param name="name">The name.</param>
        /// <returns>
        /// The selected ingredient otherwise, returns <c>null</c>.
        /// </returns>
        public static Ingredient Apply(List<Ingredient> candidates, string name)
        {
            // The form is shown modally. Cancel or closing the window gives a non-OK result, so
            // null means nothing was chosen.
            var form = new SelectFuzzyIngredientForm(candidates, name);
            if (form.ShowDialog() == DialogResult.OK)
                return form.selected;

            return null;
        }

        /// <summary>
        /// Handles the Load event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void FormSelectFuzzyIngredient_Load(object sender, EventArgs e)
        {
            // Items are added in candidate order, so the first candidate is preselected and Enter
            // confirms it through AcceptButton.
            foreach (var item in candidates)
            {
                listBox.Items.Add(item);
            }

            // An empty candidate list leaves no selection. OK and double-click then do nothing,
            // and only Cancel or New can close the form.
            if(listBox.Items.Count > 0)
                listBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Handles the DoubleClick event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void ListBox_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no item selected is ignored rather than closing with a null
            // result.
            if (listBox.SelectedIndex < 0) return;

            int i = listBox.SelectedIndex;
            // Every item came from candidates, so the cast yields the Ingredient itself.
            selected = listBox.Items[i] as Ingredient;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handles the Click event of the buttonOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // buttonOk has no DialogResult of its own, so the form stays open until this handler
            // sets one.
            if (listBox.SelectedIndex < 0) return;

            int i = listBox.SelectedIndex;
            selected = listBox.Items[i] as Ingredient;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handles the Click event of the buttonNew control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void ButtonNew_Click(object sender, EventArgs e)
        {
            var res = IngredientDatabaseForm.Apply(true, name, null, false);
            // Only a single returned ingredient is accepted. A null, empty or multi-item result
            // keeps this form open.
            if (res != null && res.Count == 1)
            {
                selected = res[0];
                DialogResult = DialogResult.OK;
            }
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
            labelName = new Label();
            panel = new Panel();
            buttonCancel = new Button();
            buttonNew = new Button();
            buttonOk = new Button();
            listBox = new ListBox();
            panel.SuspendLayout();
            SuspendLayout();

            labelName.Dock = DockStyle.Top;
            labelName.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            labelName.Location = new Point(0, 0);
            labelName.Name = "labelName";
            labelName.Size = new Size(302, 37);
            labelName.TabIndex = 0;
            labelName.Text = "labelName";
            labelName.TextAlign = ContentAlignment.MiddleCenter;

            panel.Controls.Add(buttonCancel);
            panel.Controls.Add(buttonNew);
            panel.Controls.Add(buttonOk);
            panel.Dock = DockStyle.Bottom;
            panel.Location = new Point(0, 496);
            panel.Name = "panel";
            panel.Size = new Size(302, 43);
            panel.TabIndex = 1;

            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(214, 9);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;

            buttonNew.Location = new Point(93, 9);
            buttonNew.Name = "buttonNew";
            buttonNew.Size = new Size(115, 23);
            buttonNew.TabIndex = 1;
            buttonNew.Text = "New ingredient...";
            buttonNew.UseVisualStyleBackColor = true;
            buttonNew.Click += ButtonNew_Click;

            buttonOk.Location = new Point(12, 9);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 0;
            buttonOk.Text = "OK";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += ButtonOk_Click;

            listBox.Dock = DockStyle.Fill;
            listBox.FormattingEnabled = true;
            listBox.IntegralHeight = false;
            listBox.ItemHeight = 13;
            listBox.Location = new Point(0, 37);
            listBox.Name = "listBox";
            listBox.Size = new Size(302, 459);
            listBox.TabIndex = 2;
            listBox.DoubleClick += ListBox_DoubleClick;

            AcceptButton = buttonOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(302, 539);
            Controls.Add(listBox);
            Controls.Add(panel);
            Controls.Add(labelName);
            Name = "SelectFuzzyIngredientForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select Ingredient";
            Load += FormSelectFuzzyIngredient_Load;
            panel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

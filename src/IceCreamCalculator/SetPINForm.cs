namespace IceCreamCalculator
{
    /// <summary>
    /// Represents a form that allows the user to set the PIN code.
    /// </summary>
    public class SetPINForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label labelActualPIN;
        private TextBox actualPINTextBox;
        private TextBox renewPINTextBox;
        private Label labelRenewPIN;
        private Button buttonCancel;
        /// <summary>
        /// An empty menu is assigned to both boxes in place of the default edit menu, so nothing
        /// can be pasted by right-click.
        /// </summary>
        private ContextMenuStrip contextMenuStrip;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetPINForm"/> class.
        /// </summary>
        public SetPINForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The PIN code.
        /// </summary>
        public string PIN = string.Empty;

        /// <summary>
        /// Applies the action and returns the PIN code.
        /// </summary>
        /// <returns>The PIN code otherwise, returns <c>string.Empty</c>.</returns>
        public static string Apply()
        {
            // An empty string means the dialog was cancelled. A confirmed PIN is always exactly
            // four characters long.
            using (var form = new SetPINForm())
            {
                if (form.ShowDialog() == DialogResult.OK)
                    return form.PIN;
            }

            return string.Empty;
        }

        /// <summary>
        /// Handles the Shown event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Form_Shown(object sender, EventArgs e)
        {
            actualPINTextBox.SelectAll();
            actualPINTextBox.Focus();
        }

        /// <summary>
        /// Handles the TextChanged event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void PINTextBox_TextChanged(object sender, EventArgs e)
        {
            // Four characters complete the first entry. The box is then masked and locked, and
            // input moves on to the repeat box.
            if (actualPINTextBox.Text.Length == 4)
            {
                renewPINTextBox.Enabled = true;
                renewPINTextBox.SelectAll();
                renewPINTextBox.Focus();
                actualPINTextBox.PasswordChar = '●';
                // With UseSystemPasswordChar set, the system mask is shown instead of
                // PasswordChar.
                actualPINTextBox.UseSystemPasswordChar = true;
                actualPINTextBox.Enabled = false;
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void RenewPINTextBox_TextChanged(object sender, EventArgs e)
        {
            if (renewPINTextBox.Text.Length == 4)
            {
                // The repeat must match character for character, and both boxes hold exactly four
                // at this point.
                if (renewPINTextBox.Text == actualPINTextBox.Text)
                {
                    DialogResult = DialogResult.OK;
                    // PIN is set before the handler returns, so it is in place when ShowDialog
                    // reports OK.
                    PIN = actualPINTextBox.Text;
                    Close();
                }
                else
                {
                    MessageBox.Show(LTF.WrongPINCode);
                    // Selecting all lets the next digit replace the wrong repeat, restarting it at
                    // one character.
                    renewPINTextBox.SelectAll();
                    renewPINTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Control combinations such as paste are swallowed, so only typed digits reach the
            // boxes.
            if (e.Modifiers == Keys.Control)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }

            // Only top-row and keypad digits pass through. Every other key, Backspace included, is
            // suppressed.
            if (e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9)
            {
                if (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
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
            components = new System.ComponentModel.Container();
            labelActualPIN = new Label();
            actualPINTextBox = new TextBox();
            contextMenuStrip = new ContextMenuStrip(components);
            renewPINTextBox = new TextBox();
            labelRenewPIN = new Label();
            buttonCancel = new Button();
            SuspendLayout();

            labelActualPIN.AutoSize = true;
            labelActualPIN.Location = new Point(9, 11);
            labelActualPIN.Name = "labelActualPIN";
            labelActualPIN.Size = new Size(52, 13);
            labelActualPIN.TabIndex = 0;
            labelActualPIN.Text = "New PIN:";

            actualPINTextBox.ContextMenuStrip = contextMenuStrip;
            actualPINTextBox.Location = new Point(12, 27);
            actualPINTextBox.Name = "actualPINTextBox";
            actualPINTextBox.Size = new Size(100, 20);
            actualPINTextBox.TabIndex = 1;
            actualPINTextBox.TextChanged += PINTextBox_TextChanged;
            actualPINTextBox.KeyDown += TextBox_KeyDown;

            contextMenuStrip.Name = "contextMenuStrip";
            contextMenuStrip.Size = new Size(61, 4);

            renewPINTextBox.ContextMenuStrip = contextMenuStrip;
            renewPINTextBox.Enabled = false;
            renewPINTextBox.Location = new Point(12, 66);
            renewPINTextBox.Name = "renewPINTextBox";
            renewPINTextBox.Size = new Size(100, 20);
            renewPINTextBox.TabIndex = 3;
            renewPINTextBox.TextChanged += RenewPINTextBox_TextChanged;
            renewPINTextBox.KeyDown += TextBox_KeyDown;

            labelRenewPIN.AutoSize = true;
            labelRenewPIN.Location = new Point(9, 50);
            labelRenewPIN.Name = "labelRenewPIN";
            labelRenewPIN.Size = new Size(90, 13);
            labelRenewPIN.TabIndex = 2;
            labelRenewPIN.Text = "Repeat the PIN:";

            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(56, 101);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 5;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(187, 136);
            Controls.Add(buttonCancel);
            Controls.Add(renewPINTextBox);
            Controls.Add(labelRenewPIN);
            Controls.Add(actualPINTextBox);
            Controls.Add(labelActualPIN);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SetPINForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Set PIN";
            Shown += Form_Shown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Veldevik.Scripter.Debugger.UI
{
    /// <summary>
    /// Tells that the script stopped at an exception; "Evaluate" raises <see cref="OnEvaluate"/> to inspect it.
    /// </summary>
    public class DebuggerException : Form
    {
        private readonly Button evaluateButton = new Button { Text = "&Evaluate...", AutoSize = true };

        public DebuggerException(IScriptDebuggerBase debugger, string message)
        {
            var text = new Label { Text = message, AutoSize = true, MaximumSize = new Size(420, 0), Location = new Point(12, 12) };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            buttons.Controls.AddRange(new Control[] { okButton, evaluateButton });
            // Evaluating needs a paused script, so the button is disabled in any other debugger
            // state. The state is read once, when the dialog is built.
            evaluateButton.Enabled = debugger.State == DebuggerState.Paused;
            evaluateButton.Click += (s, e) =>
            {
                // Subscribers run before Close, while the dialog is still open.
                OnEvaluate?.Invoke(this, EventArgs.Empty);
                Close();
            };
            Controls.Add(text);
            Controls.Add(buttons);
            AcceptButton = CancelButton = okButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // Width is the label plus its 12-pixel margins on both sides, but never below 300.
            // Height adds 70 for the button row. A 200×40 label gives 300×110. The label wraps at
            // 420, so the width stays within 444.
            ClientSize = new Size(Math.Max(300, text.PreferredSize.Width + 24), text.PreferredSize.Height + 70);
        }

        /// <summary>Raised when the user asks to evaluate the exception.</summary>
        public event EventHandler OnEvaluate;

        /// <summary>The expression that evaluates to the exception; without one there is nothing to evaluate.</summary>
        public string ExceptionEvaluationExpression
        {
            get => evaluateButton.Tag as string;
            set
            {
                evaluateButton.Tag = value;
                // The button is shown only when there is an expression. Null and empty both hide
                // it.
                evaluateButton.Visible = !string.IsNullOrEmpty(value);
            }
        }
    }
}

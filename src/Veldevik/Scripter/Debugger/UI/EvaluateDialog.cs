using System;
using System.ComponentModel;
using Veldevik.Common;
using Veldevik.Scripter.Debugger.ExpressionEvaluation;
using Veldevik.Scripter.Debugger.UI.Evaluation.CodeCompletion;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Veldevik.Scripter.Debugger.UI
{
    /// <summary>
    /// Represents a dialog box for evaluating expressions.
    /// </summary>
public class EvaluateDialog : Form, EvaluationCodeCompletionControllerBase.ISite
{
    /// <summary>
    /// State of the text box with an expression being edited.
    /// </summary>
    [Flags]
    public enum ExpressionBoxState
    {
        /// <summary>
        /// Nothing is done to the text box.
        /// </summary>
        None = 0,
        /// <summary>
        /// The text box is focused.
        /// </summary>
        Focused = 0x01,
        /// <summary>
        /// All text inside the text box is selected.
        /// </summary>
        Selected = 0x02
    }

    /// <summary>
    /// Represents options for code completion in the dialog.
    /// </summary>
    public class CodeCompletionOptions
    {
        /// <summary>
        /// Code completion is enabled. This option only creates a default code completion
        /// controller.
        /// </summary>
        public static readonly CodeCompletionOptions Enabled =
            new CodeCompletionOptions(codeCompletionEnabled: true, createCustomControllerFunc: null);
        /// <summary>
        /// Code completion is disabled.
        /// </summary>
        public static readonly CodeCompletionOptions Disabled =
            new CodeCompletionOptions(codeCompletionEnabled: false, createCustomControllerFunc: null);

        /// <summary>
        /// Gets an instance of the <see cref="CodeCompletionOptions"/> with
        /// the specified custom function which creates a custom code completion controller.
        /// </summary>
        /// <param name="createCustomControllerFunc">
        /// The function which creates a custom controller. Can not be null.
        /// </param>
        /// <returns>
        /// A value of the <see cref="CodeCompletionOptions"/> instance.
        /// </returns>
        public static CodeCompletionOptions Custom(
            CreateCodeCompletionControllerDelegate createCustomControllerFunc)
        {
            // A null function here behaves like Enabled, because the Debugger setter falls back to
            // the default controller.
            return new CodeCompletionOptions(
                codeCompletionEnabled: true,
                createCustomControllerFunc: createCustomControllerFunc);
        }

        private CodeCompletionOptions(
            bool codeCompletionEnabled,
            CreateCodeCompletionControllerDelegate createCustomControllerFunc)
        {
            this.CodeCompletionEnabled = codeCompletionEnabled;
            this.CreateCustomControllerFunc = createCustomControllerFunc;
        }

        public bool CodeCompletionEnabled { get; private set; }

        public CreateCodeCompletionControllerDelegate CreateCustomControllerFunc { get; private set; }
    }

    /// <summary>
    /// Represents a function which creates an instance of an evaluation code completion controller.
    /// </summary>
    /// <param name="site">
    /// The site which hosts the code completion controller.
    /// </param>
    /// <param name="debugger">
    /// The debugger used for evaluation.
    /// </param>
    /// <param name="expressionTextBox">
    /// The text box which is showes the expression being edited.
    /// </param>
    /// <returns>
    /// An instance of the <see cref="EvaluationCodeCompletionController"/> class.
    /// </returns>
    public delegate EvaluationCodeCompletionController CreateCodeCompletionControllerDelegate(
        EvaluationCodeCompletionControllerBase.ISite site,
        IScriptDebuggerBase debugger,
        TextBox expressionTextBox);

        private void AddWatchButton_Click(object sender, System.EventArgs e)
        {
            // Nothing happens without subscribers. The expression is the text box's text, not the
            // Expression property.
            if (WatchAdded != null)
            {
                WatchAdded(
                    this,
                    new WatchAddedEventArgs
                    {
                        Expression = this.expressionTextBox.Text,
                    });
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="EvaluateDialog"/> class.
        /// </summary>
        /// <param name="codeCompletionOptions">
        /// Options for code completion in this dialog. Can be null, in this case enabled code
        /// completion with the default controller is used.
        /// </param>
        public EvaluateDialog(CodeCompletionOptions codeCompletionOptions = null)
        {
            InitializeComponent();
            // Set after InitializeComponent so the font reaches the controls it created.
            DisplayScalingHelper.SetFont(this, new System.Drawing.Font("Segoe UI", 9F));
            // Null options mean enabled completion with the default controller.
            this.codeCompletionOptions = codeCompletionOptions ?? CodeCompletionOptions.Enabled;
        }
        /// <summary>
        /// Occurs after adding a new watch to a debugger.
        /// </summary>
        public event EventHandler<WatchAddedEventArgs> WatchAdded;
        /// <summary>
        /// Gets or sets the debugger to be associated with this dialog.
        /// </summary>
        public IScriptDebuggerBase Debugger{ 
            get => debugger; 
            set 
            {
                // Assigning the same debugger keeps the existing controllers.
                if (this.debugger != value)
                {
                    // The old tree controller is disposed before replacing it. With a null
                    // debugger, no new one is created.
                    Utilities.Dispose(ref treeController);
                    this.debugger = value;

                    if (this.debugger != null)
                    {
                        treeController = new EvaluationResultsTreeController(
                            debugger.ExpressionEvaluator,
                            resultsTreeView,
                            UpdateControlsState);

                        if (codeCompletionOptions.CodeCompletionEnabled)
                        {
                            var createControllerFunc = codeCompletionOptions.CreateCustomControllerFunc
                                ?? CreateDefaultCodeCompletionController;

                            codeCompletionController = createControllerFunc(
                                this, debugger, expressionTextBox);
                        }
                        else
                        {
                            // With completion disabled, any existing completion controller is
                            // released.
                            Utilities.Dispose(ref codeCompletionController);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets whether to evaluate the current exception after displaing the 
        /// <see cref="EvaluateDialog"/> dialog.
        /// </summary>
        public bool EvaluateCurrentException { get; set; }

        /// <summary>
        /// Gets or sets the expression being edited.
        /// </summary>
        public string Expression
        {
            get => expression;
            set
            {
                // Setting the text raises TextChanged, which refreshes the buttons. Typing in the
                // box does not update this field; the getter returns the last value set here.
                if (this.expression != value)
                {
                    this.expression = value;
                    this.expressionTextBox.Text = this.expression;
                }
            }
        }

        /// <summary>
        /// Returns the initial expression, i.e. the expression with which the dialog is initialized.
        /// Used in the autocompletion controller when an empty expression is trying to be
        /// autocompleted. <br/>
        /// Also can be used for saving updated history (list of recently used expressions).
        /// </summary>
        /// <param name="key">
        /// Not used.
        /// </param>
        /// <returns>
        /// The initial expression.
        /// </returns>
        public string GetInitialExpression(string key)
        {
            // Returns the box's current text; key is ignored.
            return this.expressionTextBox.Text;
        }

        /// <summary>
        /// Starts evaluation of the current expression.
        /// </summary>
        public Task EvaluateCurrentExpressionAsync()
        {
            // Focus is restored afterwards only if the box has it now.
            return EvaluateCurrentExpressionAsync(
                this.expressionTextBox.CanFocus && this.expressionTextBox.Focused
                ? ExpressionBoxState.Focused : ExpressionBoxState.None);
        }

        /// <summary>
        /// Sets localizable strings to the controls in the dialog.
        /// </summary>
        public void Localize()
        {
            LoadFromResource();
        }

        /// <summary>
        /// Occurs when the form is loaded but not shown.
        /// </summary>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/>.
        /// </param>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // Replaces the designer captions with the localised strings.
            LoadFromResource();

            if (EvaluateCurrentException)
            {
                // The text box is filled with the "$exception" expression and evaluated without
                // awaiting. Focus and selection wait in expressionBoxState until no evaluation is
                // in progress.
                this.expressionTextBox.Text = "$exception";
                EvaluateCurrentExpressionAsync(ExpressionBoxState.Focused | ExpressionBoxState.Selected);
            }
        }
        /// <summary>
        /// Processes Esc key in order to close the dialog.
        /// </summary>
        /// <param name="keyData">
        /// The <see cref="Keys"/> which represents the key that was pressed.
        /// </param>
        /// <returns>
        /// True, if the key is processed; otherwise false.
        /// </returns>
        protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
        {
            if (ModifierKeys == Keys.None && keyData == Keys.Escape)
            {
                // While code completion is active, Esc is passed to base handling instead of
                // closing the dialog.
                if (this.codeCompletionController == null || !this.codeCompletionController.IsActive)
                {
                    Close();
                    return true;
                }
            }

            return base.ProcessDialogKey(keyData);
        }
        /// <summary>
        /// Occurs before closing the dialog.
        /// </summary>
        /// <param name="e">
        /// The <see cref="CancelEventArgs" /> that contains the event data.
        /// </param>
        protected override async void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // async void: the close is not held back while cancellation is awaited.
            if (!e.Cancel && treeController != null && treeController.IsEvaluationInProgress)
            {
                await treeController.CancelEvaluationAsync();
            }
        }

        protected Task EvaluateCurrentExpressionAsync(ExpressionBoxState state)
        {
            // Stored first, because the controller's callback reads it when the evaluation ends.
            // Debugger must be set, or treeController is null.
            this.expressionBoxState = state;

            return this.treeController.EvaluateExpressionsAsync(
                new[] { this.expressionTextBox.Text },
                EvaluationResultsTreeControllerOptions.None);
        }

        private EvaluationCodeCompletionController CreateDefaultCodeCompletionController(
            EvaluationCodeCompletionControllerBase.ISite site, IScriptDebuggerBase debugger, TextBox expressionTextBox)
        {
            return new EvaluationCodeCompletionController(site, debugger, expressionTextBox);
        }

        private void UpdateControlsState()
        {
            UpdateControlsState(expressionBoxState);
        }

        private void UpdateControlsState(ExpressionBoxState state)
        {
            if (this.treeController == null)
                return;

            bool inProgress = this.treeController.IsEvaluationInProgress;
            // Whitespace-only text cannot be evaluated.
            bool canEvaluate = !inProgress && !string.IsNullOrWhiteSpace(this.expressionTextBox.Text);

            // Evaluate and Cancel share one location, and Evaluate sits in front. Hiding Evaluate
            // during an evaluation reveals Cancel. With empty text and no evaluation, Cancel shows
            // but stays disabled.
            this.evaluateButton.Visible = canEvaluate;
            this.evaluateButton.Enabled = canEvaluate;
            this.addWatchButton.Enabled = canEvaluate;
            this.expressionTextBox.Enabled = !inProgress;
            this.closeButton.Enabled = !inProgress;
            // Once cancellation has been requested, the button is disabled so it isn't requested
            // twice.
            this.cancelEvaluationButton.Enabled = inProgress && !this.treeController.IsCancellationRequested;

            // Focus and selection are applied only after evaluation ends, while the box is enabled
            // again. Resetting the state makes them apply once.
            if (!inProgress)
            {
                if ((state & ExpressionBoxState.Selected) != 0)
                    this.expressionTextBox.SelectAll();

                if ((state & ExpressionBoxState.Focused) != 0 && this.expressionTextBox.CanFocus)
                    this.expressionTextBox.Focus();

                this.expressionBoxState = ExpressionBoxState.None;
            }
        }

        private async void CancelEvaluationButton_Click(object sender, System.EventArgs e)
        {
            await this.treeController.CancelEvaluationAsync();
        }

        private void ExpressionTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // None, so typing never re-selects the text.
            UpdateControlsState(ExpressionBoxState.None);
        }

        private void EvaluateButton_Click(object sender, System.EventArgs e)
        {
            EvaluateCurrentExpressionAsync(ExpressionBoxState.Focused | ExpressionBoxState.Selected);
        }

        /// <summary>
        /// Prevents collapsing of the node being expanded on mouse double click.
        /// </summary>
        private void ResultsTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Selecting the node raises AfterSelect, which also puts that node's expression into
            // the text box.
            this.resultsTreeView.SelectedNode = e.Node;
        }

        /// <summary>
        /// Updates <see cref="expressionTextBox"/> with the name of the expression 
        /// associated with the node being selected.
        /// </summary>
        private void ResultsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.resultsTreeView.SelectedNode != null)
            {
                // Nodes without an evaluation result give null and leave the text unchanged.
                EvaluationResult result = this.treeController.GetResultFromNode(
                    this.resultsTreeView.SelectedNode);

                if (result != null)
                {
                    this.expressionTextBox.Text = result.Expression;
                }
            }
        }

        private void ExpressionTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // When a completion controller exists, this handler does nothing, so Enter does not
            // evaluate here.
            if (codeCompletionController != null)
                return;

            if (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)
            {
                EvaluateCurrentExpressionAsync();
            }
        }

        private void LoadFromResource()
        {
            this.Text = StringConsts.EvaluateDlgCaption;
            this.evaluateButton.Text = StringConsts.EvaluateCaptionEvaluateDlg;
            this.addWatchButton.Text = StringConsts.AddWatchCaptionEvaluateDlg;
            this.closeButton.Text = StringConsts.CloseCaptionEvaluateDlg;
        }

        /// <summary>
        /// Prevents showing the <see cref="treeViewContextMenu"/> if the node under the 
        /// mouse cursor is not assigned or it does not represent a value with an expression, or
        /// the debugger does not permit setting values by expression names.
        /// </summary>
        /// <param name="sender">Is not used.</param>
        /// <param name="e">Is not used.</param>
        private void TreeViewContextMenu_Opening(object sender, CancelEventArgs e)
        {
            var node = TreeViewHelper.GetNodeAtMouseCursor(this.resultsTreeView);

            // The menu needs a node holding a value, and a debugger that can set values by
            // expression name.
            if (!(node?.Tag is ValueEvaluationResult) ||
                (Debugger.Capabilities & DebuggerCapabilities.SetValueByExpressionName) == 0)
            {
                e.Cancel = true;
                return;
            }

            // The node is remembered here because the cursor can move before the menu item is
            // clicked.
            this.treeViewContextMenu.Tag = node;
        }

        /// <summary>
        /// Shows the dialog which allows to set another value to the value associated with
        /// the tree node on which the context menu was invoked.
        /// </summary>
        /// <param name="sender">Is not used.</param>
        /// <param name="e">Is not used.</param>
        private async void SetValueMenuItem_Click(object sender, System.EventArgs e)
        {
            await SetValueHelper.ShowSetValueUIAsync(
                this.treeViewContextMenu.Tag as TreeNode,
                this.ParentForm,
                this.treeController);
        }

        /// <summary>
        /// Releases used resources.
        /// </summary>
        /// <param name="disposing">
        /// True to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Clearing Debugger through the setter disposes the tree controller.
                Debugger = null;
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.evaluateButton = new System.Windows.Forms.Button();
            this.expressionTextBox = new System.Windows.Forms.TextBox();
            this.resultsTreeView = new System.Windows.Forms.TreeView();
            this.treeViewContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.setValueMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeButton = new System.Windows.Forms.Button();
            this.addWatchButton = new System.Windows.Forms.Button();
            this.cancelEvaluationButton = new System.Windows.Forms.Button();
            this.treeViewContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // evaluateButton
            // 
            this.evaluateButton.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.evaluateButton.Enabled = false;
            this.evaluateButton.Location = new System.Drawing.Point(339, 11);
            this.evaluateButton.Name = "evaluateButton";
            this.evaluateButton.Size = new System.Drawing.Size(99, 23);
            this.evaluateButton.TabIndex = ((int)(1));
            this.evaluateButton.Text = "&Evaluate";
            this.evaluateButton.UseVisualStyleBackColor = true;
            this.evaluateButton.Click += new System.EventHandler(this.EvaluateButton_Click);
            // 
            // expressionTextBox
            // 
            this.expressionTextBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
            this.expressionTextBox.Location = new System.Drawing.Point(13, 13);
            this.expressionTextBox.Name = "expressionTextBox";
            this.expressionTextBox.Size = new System.Drawing.Size(322, 20);
            this.expressionTextBox.TabIndex = ((int)(0));
            this.expressionTextBox.TextChanged += new System.EventHandler(this.ExpressionTextBox_TextChanged);
            this.expressionTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(
                this.ExpressionTextBox_KeyDown);
            // 
            // resultsTreeView
            // 
            this.resultsTreeView.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right));
            this.resultsTreeView.ContextMenuStrip = this.treeViewContextMenu;
            this.resultsTreeView.Location = new System.Drawing.Point(10, 79);
            this.resultsTreeView.Name = "resultsTreeView";
            this.resultsTreeView.Size = new System.Drawing.Size(428, 299);
            this.resultsTreeView.TabIndex = ((int)(2));
            this.resultsTreeView.BeforeExpand += new 
                System.Windows.Forms.TreeViewCancelEventHandler(this.ResultsTreeView_BeforeExpand);
            this.resultsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(
                this.ResultsTreeView_AfterSelect);
            // 
            // treeViewContextMenu
            // 
            this.treeViewContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setValueMenuItem});
            this.treeViewContextMenu.Name = "treeViewContextMenu";
            this.treeViewContextMenu.Size = new System.Drawing.Size(131, 26);
            this.treeViewContextMenu.Opening += new System.ComponentModel.CancelEventHandler(
                this.TreeViewContextMenu_Opening);
            // 
            // setValueMenuItem
            // 
            this.setValueMenuItem.Name = "setValueMenuItem";
            this.setValueMenuItem.Size = new System.Drawing.Size(130, 22);
            this.setValueMenuItem.Text = "Set Value...";
            this.setValueMenuItem.Click += new System.EventHandler(this.SetValueMenuItem_Click);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(339, 384);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(99, 23);
            this.closeButton.TabIndex = ((int)(3));
            this.closeButton.Text = "&Close";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // addWatchButton
            // 
            this.addWatchButton.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.addWatchButton.Enabled = false;
            this.addWatchButton.Location = new System.Drawing.Point(339, 40);
            this.addWatchButton.Name = "addWatchButton";
            this.addWatchButton.Size = new System.Drawing.Size(99, 23);
            this.addWatchButton.TabIndex = ((int)(4));
            this.addWatchButton.Text = "&Add Watch";
            this.addWatchButton.UseVisualStyleBackColor = true;
            this.addWatchButton.Click += new System.EventHandler(this.AddWatchButton_Click);
            // 
            // cancelEvaluationButton
            // 
            this.cancelEvaluationButton.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.cancelEvaluationButton.Location = new System.Drawing.Point(339, 11);
            this.cancelEvaluationButton.Name = "cancelEvaluationButton";
            this.cancelEvaluationButton.Size = new System.Drawing.Size(99, 23);
            this.cancelEvaluationButton.TabIndex = ((int)(5));
            this.cancelEvaluationButton.Text = "Cancel";
            this.cancelEvaluationButton.UseVisualStyleBackColor = true;
            this.cancelEvaluationButton.Click += new System.EventHandler(this.CancelEvaluationButton_Click);
            // 
            // EvaluateDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 415);
            this.Controls.Add(this.addWatchButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.resultsTreeView);
            this.Controls.Add(this.expressionTextBox);
            this.Controls.Add(this.evaluateButton);
            this.Controls.Add(this.cancelEvaluationButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EvaluateDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Evaluate Expression";
            this.treeViewContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Lets the completion controller close the dialog.
        /// </summary>
        void EvaluationCodeCompletionControllerBase.ISite.Close()
        {
            Close();
        }

        private EvaluateDialog.CodeCompletionOptions codeCompletionOptions;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button evaluateButton;
        private System.Windows.Forms.TextBox expressionTextBox;
        private System.Windows.Forms.TreeView resultsTreeView;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button addWatchButton;
        private Button cancelEvaluationButton;
        private ContextMenuStrip treeViewContextMenu;
        private ToolStripMenuItem setValueMenuItem;
        private IScriptDebuggerBase debugger;
        /// <summary>
        /// Focus and selection waiting for the current evaluation to end.
        /// </summary>
        private ExpressionBoxState expressionBoxState;
        private EvaluationResultsTreeController treeController;
        private EvaluationCodeCompletionController codeCompletionController;
        private string expression = string.Empty;
    }
}

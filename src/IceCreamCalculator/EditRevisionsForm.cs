/*
 * A modal dialog that lists a recipe's revisions, newest first, in an owner-drawn list box. The
 * constructor builds and translates the controls and stores the recipe. The Load handler fetches
 * revisions by the recipe's RevisionSQLITEID, sorts them and fills the list. DrawItem renders each
 * entry, and Apply shows the dialog and reports whether OK closed it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    /// <summary>
    /// Show all revisions for the given recipe.
    /// </summary>
    public class EditRevisionsForm : Form
    {
        #region Fields

        /// <summary>
        /// The recipe whose revisions are shown.
        /// </summary>
        Recipe2 recipeRevision;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ListBox listBoxRevisions;
        #endregion

        /// <summary>
        /// Constructs new instance of this form.
        /// </summary>
        public EditRevisionsForm(Recipe2 r)
        {
            // Controls must exist before TranslateControl runs, or there is nothing to translate.
            InitializeComponent();

            Translator.TranslateControl(this);

            // Only stored here; the Load event reads it when the dialog is shown.
            this.recipeRevision = r;
        }

        /// <summary>
        /// Show this dialog for <paramref name="r"/> and return whether the user confirmed it.
        /// </summary>
        public static bool Apply(Recipe2 r)
        {
            using (var f = new EditRevisionsForm(r))
            {
                // buttonOK carries DialogResult.OK and is the AcceptButton, so a click or Enter
                // returns true; any other close returns false.
                if (f.ShowDialog() == DialogResult.OK)
                {
                    return true;
                }
            }

            return false;
        }

        private void EditRevisionsForm_Load(object sender, EventArgs e)
        {
            List<Recipe2> revs = Recipe2.GetRevisions(recipeRevision.RevisionSQLITEID);
            // Swapping x and y sorts descending, so revisions 1, 3, 2 list as 3, 2, 1.
            revs.Sort((x, y) => y.Revision.CompareTo(x.Revision));

            foreach (Recipe2 r in revs)
            {
                listBoxRevisions.Items.Add(r);
            }

            // Selects the top entry, which is the highest revision.
            this.listBoxRevisions.SelectedIndex = 0;
        }

        private void ListBoxRevisions_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            var b = Brushes.Black;
            // White text stays readable on the highlight background that DrawBackground paints for
            // selected items.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                b = Brushes.White;

            var item = this.listBoxRevisions.Items[e.Index] as Recipe2;

            // The label joins the name, the separator text and the revision number, then passes
            // the result through the translator.
            e.Graphics.DrawString(Translator.GetString(item.Name + AddinsTexts.DARSHAN + item.Revision.ToString()),
                e.Font, b, e.Bounds, StringFormat.GenericDefault);

            e.DrawFocusRectangle();
        }

        #region Designer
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
            this.listBoxRevisions = new System.Windows.Forms.ListBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 280);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(385, 100);
            this.panelButtons.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(298, 65);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // listBoxRevisions
            // 
            this.listBoxRevisions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxRevisions.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBoxRevisions.FormattingEnabled = true;
            this.listBoxRevisions.Location = new System.Drawing.Point(0, 0);
            this.listBoxRevisions.Name = "listBoxRevisions";
            this.listBoxRevisions.Size = new System.Drawing.Size(385, 280);
            this.listBoxRevisions.TabIndex = 1;
            this.listBoxRevisions.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ListBoxRevisions_DrawItem);
            // 
            // EditRevisionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(385, 380);
            this.Controls.Add(this.listBoxRevisions);
            this.Controls.Add(this.panelButtons);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditRevisionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EditRevisionsForm";
            this.Load += new System.EventHandler(this.EditRevisionsForm_Load);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

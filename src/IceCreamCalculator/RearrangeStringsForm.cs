/*
 * Lets the user reorder a list of strings in a modal dialog and writes the new order back into the
 * caller's list. Apply opens the form only for a non-empty list. The constructor copies the
 * strings into the list box, and the up and down buttons swap neighbouring entries there. Only the
 * OK button's click handler copies the box's order back, so cancelling leaves the caller's list as
 * it was.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IceCreamCalculator
{
	public class RearrangeStringsForm : Form
	{
		System.ComponentModel.IContainer components = null;
		Panel panelButtons;
		Button buttonCancel;
		Button buttonOK;
		ListBox listStrings;
		Panel panelTools;
		Button buttonDown;
		Button buttonUp;

		/// <summary>
		/// After construction this holds the caller's own list object, so clearing and refilling it
		/// changes the list that was passed in.
		/// </summary>
		List<string> _list = new List<string>();

		public RearrangeStringsForm(List<string> lst)
		{
			InitializeComponent();

			Translator.TranslateControl(this);

			_list = lst;
			foreach(var s in _list)
			{
				listStrings.Items.Add(s);
			}
		}

		void RearrangeStringsForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			ICEAPI.ProcessStart(ICEAPI.BaseURL() + "rearrange.html", string.Empty);
		}

		/// <summary>
		/// Returns false without showing anything for an empty list, and true only when the dialog
		/// closes with OK.
		/// </summary>
		public static bool Apply(List<string> lst)
		{
			if (lst.Count <= 0)
				return false;

			using (var dlg = new RearrangeStringsForm(lst))
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					return true;
				}
			}

			return false;
		}

		void RearrangeStringsForm_Shown(object sender, EventArgs e)
		{
			// Apply opens the form only for a non-empty list, so index 0 exists here.
			listStrings.SelectedIndex = 0;
			listStrings.Focus();
		}

		void MoveUp_Click(object sender, EventArgs e)
		{
			int i = listStrings.SelectedIndex;
			if (i <= 0)
				return;

			// Swaps entries i-1 and i and keeps the moved entry selected; for example, with index
			// 2 selected, entries 1 and 2 trade places and index 1 becomes selected.
			var current = listStrings.Items[i-1].ToString();
			listStrings.Items[i-1] = listStrings.Items[i];
			listStrings.Items[i] = current;

			listStrings.SelectedIndex = i - 1;
		}

		void LoadFromList_Click(object sender, EventArgs e)
		{
			_list.Clear();
			for (int i = 0; i < listStrings.Items.Count; i++)
			{
				_list.Add(listStrings.Items[i].ToString());
			}
		}

		void MoveDown_Click(object sender, EventArgs e)
		{
			int i = listStrings.SelectedIndex;
			if (i >= listStrings.Items.Count - 1)
				return;

			var current = listStrings.Items[i+1].ToString();
			listStrings.Items[i + 1] = listStrings.Items[i];
			listStrings.Items[i] = current;

			listStrings.SelectedIndex = i + 1;

		}

		void ListBox1_DrawItem(object sender,
			DrawItemEventArgs e)
		{
			e.DrawBackground();
			System.Drawing.Brush brush = System.Drawing.Brushes.Black;

			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				brush = System.Drawing.Brushes.White;
			}
			// Only the drawn text is translated; the item keeps the untranslated string, which is
			// what gets written back to the list.
			e.Graphics.DrawString(Translator.GetString(listStrings.Items[e.Index].ToString()), e.Font, brush,
				e.Bounds,
				System.Drawing.StringFormat.GenericDefault);
			e.DrawFocusRectangle();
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
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(RearrangeStringsForm));
			panelButtons = new Panel();
			buttonOK = new Button();
			buttonCancel = new Button();
			listStrings = new ListBox();
			panelTools = new Panel();
			buttonDown = new Button();
			buttonUp = new Button();
			panelButtons.SuspendLayout();
			panelTools.SuspendLayout();
			SuspendLayout();

			panelButtons.Controls.Add(buttonCancel);
			panelButtons.Controls.Add(buttonOK);
			resources.ApplyResources(panelButtons, "panelButtons");
			panelButtons.Name = "panelButtons";

			resources.ApplyResources(buttonOK, "buttonOK");
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Name = "buttonOK";
			buttonOK.UseVisualStyleBackColor = true;
			buttonOK.Click += new EventHandler(LoadFromList_Click);

			resources.ApplyResources(buttonCancel, "buttonCancel");
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Name = "buttonCancel";
			buttonCancel.UseVisualStyleBackColor = true;

			resources.ApplyResources(listStrings, "listStrings");
			listStrings.DrawMode = DrawMode.OwnerDrawFixed;
			listStrings.FormattingEnabled = true;
			listStrings.Name = "listStrings";
			listStrings.DrawItem += new DrawItemEventHandler(ListBox1_DrawItem);

			panelTools.Controls.Add(buttonDown);
			panelTools.Controls.Add(buttonUp);
			resources.ApplyResources(panelTools, "panelTools");
			panelTools.Name = "panelTools";

			resources.ApplyResources(buttonDown, "buttonDown");
			buttonDown.Name = "buttonDown";
			buttonDown.UseVisualStyleBackColor = true;
			buttonDown.Click += new EventHandler(MoveDown_Click);

			resources.ApplyResources(buttonUp, "buttonUp");
			buttonUp.Name = "buttonUp";
			buttonUp.UseVisualStyleBackColor = true;
			buttonUp.Click += new EventHandler(MoveUp_Click);

			AcceptButton = buttonOK;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = buttonCancel;
			Controls.Add(listStrings);
			Controls.Add(panelTools);
			Controls.Add(panelButtons);
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "RearrangeStringsForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			HelpButtonClicked += new System.ComponentModel.CancelEventHandler(RearrangeStringsForm_HelpButtonClicked);
			Shown += new EventHandler(RearrangeStringsForm_Shown);
			panelButtons.ResumeLayout(false);
			panelTools.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}

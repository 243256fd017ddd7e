/*
 * Shows each supplied table format as a clickable thumbnail in a scrolling grid, and leaves the
 * chosen one in Current when the dialog closes. The constructor copies the formats into a list.
 * Load renders each format into a bitmap and builds a PictureBox whose Tag holds that format's
 * position in the list, then preselects the format whose Name matches the incoming Current.
 * Clicking a thumbnail calls SelectPict, which moves the highlight and updates Current, so the two
 * private lists must stay index-aligned. Two buttons close with OK after setting RemoveFormat or
 * ResetTable, so callers should check those flags before using Current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using baa;

namespace DALVEREX.DORROTRA.Report3
{
	public class SelectStandardTableForm : Form
	{
		/// <summary>
		/// Starts as the caller's format; once Load has run it is replaced by the list entry for
		/// the highlighted thumbnail, and it is read back as the result.
		/// </summary>
		public TableFormat Current;
		/// <summary>
		/// Set only by the remove-format button, which still returns OK, so this flag is what
		/// separates that exit from a normal selection.
		/// </summary>
		public bool RemoveFormat;
		/// <summary>
		/// Set only by the reset-table button (the field button2), which also returns OK.
		/// </summary>
		public bool ResetTable;

		/// <summary>
		/// Formats are appended in the dictionary's enumeration order, which fixes both the grid
		/// order and the Tag indices; the keys are dropped, so Load matches the incoming format by
		/// TableFormat.Name instead.
		/// </summary>
		public SelectStandardTableForm(TableFormat cur, Dictionary<string, TableFormat> formats)
		{
			InitializeComponent();

			Current = cur;

			foreach (var kp in formats)
			{
				formatsFormat.Add(kp.Value);
			}
		}

		private void Form1_Load(object sender, EventArgs e)
		{
			var row = 0;
			var col = 0;

			var index = 0;

			foreach (var fmt in formatsFormat)
			{
				// The index is taken as pictFormat.Count before this format's box is added, so it
				// equals the format's position in formatsFormat. With a null Current or no match
				// it stays 0 and the first thumbnail is selected; if several names match, the last
				// one wins.
				if (Current != null && fmt.Name == Current.Name) index = pictFormat.Count;

				// Each preview is drawn at 100x80 on white, and the 110x90 box centres it, leaving
				// a 5-pixel margin on every side.
				var wid = 100;
				var hei = 80;

				var bmp = new Bitmap(wid, hei);

				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.White);

					fmt.Draw(g, wid, hei);
				}

				// The bitmap is stored on the format object itself, replacing any earlier img it
				// held, as well as being shown in the box.
				fmt.img = bmp;

				var pb = new PictureBox();
				pb.Size = new Size(110, 90);
				pb.SizeMode = PictureBoxSizeMode.CenterImage;
				pb.BackColor = Color.White;
				pb.Parent = panel1;
				// Positions are relative to panel1, and col wraps once it passes 6, giving seven
				// boxes per row. For example, index 8 lands at row 1, col 1, which is (120, 90).
				// The seventh column ends at 10 + 7*110 = 780 pixels, inside the 799-pixel panel.
				pb.Location = new Point(10 + col * 110, row * 90);

				col++;

				if (col > 6)
				{
					col = 0;
					row += 1;
				}

				pb.Image = fmt.img;
				// SelectPict maps a clicked box back to its format through this Tag, so it must
				// stay equal to the box's index in pictFormat.
				pb.Tag = pictFormat.Count;

				pb.MouseDown += new MouseEventHandler(Pb_MouseDown);

				pictFormat.Add(pb);
			}

			// Selecting sets Current to the list's own object, even when the incoming format was a
			// different instance with the same Name.
			SelectPict(pictFormat[index]);

			panel1.ScrollControlIntoView(pictFormat[index]);
		}

		/// <summary>
		/// Clears the highlight from every box rather than tracking the previous one, then marks p
		/// and makes the format at index p.Tag the Current one.
		/// </summary>
		private void SelectPict(PictureBox p)
		{
			foreach (var pb in pictFormat)
			{
				pb.BorderStyle = BorderStyle.None;
				pb.BackColor = Color.White;
			}

			p.BorderStyle = BorderStyle.FixedSingle;
			p.BackColor = SystemColors.Highlight;
			Current = formatsFormat[(int)p.Tag];
		}

		/// <summary>
		/// These are parallel lists: entry i of formatsFormat is displayed by entry i of
		/// pictFormat.
		/// </summary>
		private List<TableFormat> formatsFormat = new List<TableFormat>();
		private List<PictureBox> pictFormat = new List<PictureBox>();

		/// <summary>
		/// Any mouse button selects. The cast check returns quietly if the handler ever fires for a
		/// sender that is not a PictureBox.
		/// </summary>
		private void Pb_MouseDown(object sender, MouseEventArgs e)
		{
			var p = sender as PictureBox;

			if (p == null) return;

			SelectPict(p);
		}

		/// <summary>
		/// Builds 98 built-in formats in 14 groups of seven. Within every group the seven entries
		/// use the style sets T1 to T7 in order. The groups differ in which TableFormat factory
		/// they call and, for Table1 and Table6, in the float argument (2f or 1f). Each first
		/// argument comes from bgt.StdTableFormat_N, numbered 1 to 98 in list order. A new list is
		/// built on each call.
		/// </summary>
		public static List<TableFormat> LoadStandardFormats()
		{
			return new List<TableFormat>()
			{
				TableFormat.Table1(bgt.StdTableFormat_1(), TableFormat.T1b, 2f),
				TableFormat.Table1(bgt.StdTableFormat_2(), TableFormat.T2b, 2f),
				TableFormat.Table1(bgt.StdTableFormat_3(), TableFormat.T3b, 2f),
				TableFormat.Table1(bgt.StdTableFormat_4(), TableFormat.T4b, 2f),
				TableFormat.Table1(bgt.StdTableFormat_5(), TableFormat.T5b, 2f),
				TableFormat.Table1(bgt.StdTableFormat_6(), TableFormat.T6b, 2f),
				TableFormat.Table1(bgt.StdTableFormat_7(), TableFormat.T7b, 2f),

				TableFormat.Table1(bgt.StdTableFormat_8(), TableFormat.T1b, 1f),
				TableFormat.Table1(bgt.StdTableFormat_9(), TableFormat.T2b, 1f),
				TableFormat.Table1(bgt.StdTableFormat_10(), TableFormat.T3b, 1f),
				TableFormat.Table1(bgt.StdTableFormat_11(), TableFormat.T4b, 1f),
				TableFormat.Table1(bgt.StdTableFormat_12(), TableFormat.T5b, 1f),
				TableFormat.Table1(bgt.StdTableFormat_13(), TableFormat.T6b, 1f),
				TableFormat.Table1(bgt.StdTableFormat_14(), TableFormat.T7b, 1f),

				TableFormat.Table11(bgt.StdTableFormat_15(), TableFormat.T1a, TableFormat.T1b, TableFormat.T1c),
				TableFormat.Table11(bgt.StdTableFormat_16(), TableFormat.T2a, TableFormat.T2b, TableFormat.T2c),
				TableFormat.Table11(bgt.StdTableFormat_17(), TableFormat.T3a, TableFormat.T3b, TableFormat.T3c),
				TableFormat.Table11(bgt.StdTableFormat_18(), TableFormat.T4a, TableFormat.T4b, TableFormat.T4c),
				TableFormat.Table11(bgt.StdTableFormat_19(), TableFormat.T5a, TableFormat.T5b, TableFormat.T5c),
				TableFormat.Table11(bgt.StdTableFormat_20(), TableFormat.T6a, TableFormat.T6b, TableFormat.T6c),
				TableFormat.Table11(bgt.StdTableFormat_21(), TableFormat.T7a, TableFormat.T7b, TableFormat.T7c),

				TableFormat.Table2(bgt.StdTableFormat_22(), TableFormat.T1b, TableFormat.T1c),
				TableFormat.Table2(bgt.StdTableFormat_23(), TableFormat.T2b, TableFormat.T2c),
				TableFormat.Table2(bgt.StdTableFormat_24(), TableFormat.T3b, TableFormat.T3c),
				TableFormat.Table2(bgt.StdTableFormat_25(), TableFormat.T4b, TableFormat.T4c),
				TableFormat.Table2(bgt.StdTableFormat_26(), TableFormat.T5b, TableFormat.T5c),
				TableFormat.Table2(bgt.StdTableFormat_27(), TableFormat.T6b, TableFormat.T6c),
				TableFormat.Table2(bgt.StdTableFormat_28(), TableFormat.T7b, TableFormat.T7c),

				TableFormat.Table3(bgt.StdTableFormat_29(), TableFormat.T1b, TableFormat.T1c),
				TableFormat.Table3(bgt.StdTableFormat_30(), TableFormat.T2b, TableFormat.T2c),
				TableFormat.Table3(bgt.StdTableFormat_31(), TableFormat.T3b, TableFormat.T3c),
				TableFormat.Table3(bgt.StdTableFormat_32(), TableFormat.T4b, TableFormat.T4c),
				TableFormat.Table3(bgt.StdTableFormat_33(), TableFormat.T5b, TableFormat.T5c),
				TableFormat.Table3(bgt.StdTableFormat_34(), TableFormat.T6b, TableFormat.T6c),
				TableFormat.Table3(bgt.StdTableFormat_35(), TableFormat.T7b, TableFormat.T7c),

				TableFormat.Table4(bgt.StdTableFormat_36(), TableFormat.T1a, TableFormat.T1b, TableFormat.T1c),
				TableFormat.Table4(bgt.StdTableFormat_37(), TableFormat.T2a, TableFormat.T2b, TableFormat.T2c),
				TableFormat.Table4(bgt.StdTableFormat_38(), TableFormat.T3a, TableFormat.T3b, TableFormat.T3c),
				TableFormat.Table4(bgt.StdTableFormat_39(), TableFormat.T4a, TableFormat.T4b, TableFormat.T4c),
				TableFormat.Table4(bgt.StdTableFormat_40(), TableFormat.T5a, TableFormat.T5b, TableFormat.T5c),
				TableFormat.Table4(bgt.StdTableFormat_41(), TableFormat.T6a, TableFormat.T6b, TableFormat.T6c),
				TableFormat.Table4(bgt.StdTableFormat_42(), TableFormat.T7a, TableFormat.T7b, TableFormat.T7c),

				TableFormat.Table5(bgt.StdTableFormat_43(), TableFormat.T1a, TableFormat.T1b, TableFormat.T1c),
				TableFormat.Table5(bgt.StdTableFormat_44(), TableFormat.T2a, TableFormat.T2b, TableFormat.T2c),
				TableFormat.Table5(bgt.StdTableFormat_45(), TableFormat.T3a, TableFormat.T3b, TableFormat.T3c),
				TableFormat.Table5(bgt.StdTableFormat_46(), TableFormat.T4a, TableFormat.T4b, TableFormat.T4c),
				TableFormat.Table5(bgt.StdTableFormat_47(), TableFormat.T5a, TableFormat.T5b, TableFormat.T5c),
				TableFormat.Table5(bgt.StdTableFormat_48(), TableFormat.T6a, TableFormat.T6b, TableFormat.T6c),
				TableFormat.Table5(bgt.StdTableFormat_49(), TableFormat.T7a, TableFormat.T7b, TableFormat.T7c),

				TableFormat.Table5b(bgt.StdTableFormat_50(), TableFormat.T1a, TableFormat.T1b, TableFormat.T1c),
				TableFormat.Table5b(bgt.StdTableFormat_51(), TableFormat.T2a, TableFormat.T2b, TableFormat.T2c),
				TableFormat.Table5b(bgt.StdTableFormat_52(), TableFormat.T3a, TableFormat.T3b, TableFormat.T3c),
				TableFormat.Table5b(bgt.StdTableFormat_53(), TableFormat.T4a, TableFormat.T4b, TableFormat.T4c),
				TableFormat.Table5b(bgt.StdTableFormat_54(), TableFormat.T5a, TableFormat.T5b, TableFormat.T5c),
				TableFormat.Table5b(bgt.StdTableFormat_55(), TableFormat.T6a, TableFormat.T6b, TableFormat.T6c),
				TableFormat.Table5b(bgt.StdTableFormat_56(), TableFormat.T7a, TableFormat.T7b, TableFormat.T7c),

				TableFormat.Table6(bgt.StdTableFormat_57(), TableFormat.T1a, TableFormat.T1b, TableFormat.T1c, 2f),
				TableFormat.Table6(bgt.StdTableFormat_58(), TableFormat.T2a, TableFormat.T2b, TableFormat.T2c, 2f),
				TableFormat.Table6(bgt.StdTableFormat_59(), TableFormat.T3a, TableFormat.T3b, TableFormat.T3c, 2f),
				TableFormat.Table6(bgt.StdTableFormat_60(), TableFormat.T4a, TableFormat.T4b, TableFormat.T4c, 2f),
				TableFormat.Table6(bgt.StdTableFormat_61(), TableFormat.T5a, TableFormat.T5b, TableFormat.T5c, 2f),
				TableFormat.Table6(bgt.StdTableFormat_62(), TableFormat.T6a, TableFormat.T6b, TableFormat.T6c, 2f),
				TableFormat.Table6(bgt.StdTableFormat_63(), TableFormat.T7a, TableFormat.T7b, TableFormat.T7c, 2f),

				TableFormat.Table6(bgt.StdTableFormat_64(), TableFormat.T1a, TableFormat.T1b, TableFormat.T1c, 1f),
				TableFormat.Table6(bgt.StdTableFormat_65(), TableFormat.T2a, TableFormat.T2b, TableFormat.T2c, 1f),
				TableFormat.Table6(bgt.StdTableFormat_66(), TableFormat.T3a, TableFormat.T3b, TableFormat.T3c, 1f),
				TableFormat.Table6(bgt.StdTableFormat_67(), TableFormat.T4a, TableFormat.T4b, TableFormat.T4c, 1f),
				TableFormat.Table6(bgt.StdTableFormat_68(), TableFormat.T5a, TableFormat.T5b, TableFormat.T5c, 1f),
				TableFormat.Table6(bgt.StdTableFormat_69(), TableFormat.T6a, TableFormat.T6b, TableFormat.T6c, 1f),
				TableFormat.Table6(bgt.StdTableFormat_70(), TableFormat.T7a, TableFormat.T7b, TableFormat.T7c, 1f),

				TableFormat.Table7(bgt.StdTableFormat_71(), TableFormat.T1a, TableFormat.T1b, TableFormat.T1c),
				TableFormat.Table7(bgt.StdTableFormat_72(), TableFormat.T2a, TableFormat.T2b, TableFormat.T2c),
				TableFormat.Table7(bgt.StdTableFormat_73(), TableFormat.T3a, TableFormat.T3b, TableFormat.T3c),
				TableFormat.Table7(bgt.StdTableFormat_74(), TableFormat.T4a, TableFormat.T4b, TableFormat.T4c),
				TableFormat.Table7(bgt.StdTableFormat_75(), TableFormat.T5a, TableFormat.T5b, TableFormat.T5c),
				TableFormat.Table7(bgt.StdTableFormat_76(), TableFormat.T6a, TableFormat.T6b, TableFormat.T6c),
				TableFormat.Table7(bgt.StdTableFormat_77(), TableFormat.T7a, TableFormat.T7b, TableFormat.T7c),

				TableFormat.Table8(bgt.StdTableFormat_78(), TableFormat.T1a, TableFormat.T1b, TableFormat.T1c),
				TableFormat.Table8(bgt.StdTableFormat_79(), TableFormat.T2a, TableFormat.T2b, TableFormat.T2c),
				TableFormat.Table8(bgt.StdTableFormat_80(), TableFormat.T3a, TableFormat.T3b, TableFormat.T3c),
				TableFormat.Table8(bgt.StdTableFormat_81(), TableFormat.T4a, TableFormat.T4b, TableFormat.T4c),
				TableFormat.Table8(bgt.StdTableFormat_82(), TableFormat.T5a, TableFormat.T5b, TableFormat.T5c),
				TableFormat.Table8(bgt.StdTableFormat_83(), TableFormat.T6a, TableFormat.T6b, TableFormat.T6c),
				TableFormat.Table8(bgt.StdTableFormat_84(), TableFormat.T7a, TableFormat.T7b, TableFormat.T7c),

				TableFormat.Table9(bgt.StdTableFormat_85(), TableFormat.T1a, TableFormat.T1b, TableFormat.T1c),
				TableFormat.Table9(bgt.StdTableFormat_86(), TableFormat.T2a, TableFormat.T2b, TableFormat.T2c),
				TableFormat.Table9(bgt.StdTableFormat_87(), TableFormat.T3a, TableFormat.T3b, TableFormat.T3c),
				TableFormat.Table9(bgt.StdTableFormat_88(), TableFormat.T4a, TableFormat.T4b, TableFormat.T4c),
				TableFormat.Table9(bgt.StdTableFormat_89(), TableFormat.T5a, TableFormat.T5b, TableFormat.T5c),
				TableFormat.Table9(bgt.StdTableFormat_90(), TableFormat.T6a, TableFormat.T6b, TableFormat.T6c),
				TableFormat.Table9(bgt.StdTableFormat_91(), TableFormat.T7a, TableFormat.T7b, TableFormat.T7c),

				TableFormat.Table10(bgt.StdTableFormat_92(), TableFormat.T1a, TableFormat.T1b, TableFormat.T1c),
				TableFormat.Table10(bgt.StdTableFormat_93(), TableFormat.T2a, TableFormat.T2b, TableFormat.T2c),
				TableFormat.Table10(bgt.StdTableFormat_94(), TableFormat.T3a, TableFormat.T3b, TableFormat.T3c),
				TableFormat.Table10(bgt.StdTableFormat_95(), TableFormat.T4a, TableFormat.T4b, TableFormat.T4c),
				TableFormat.Table10(bgt.StdTableFormat_96(), TableFormat.T5a, TableFormat.T5b, TableFormat.T5c),
				TableFormat.Table10(bgt.StdTableFormat_97(), TableFormat.T6a, TableFormat.T6b, TableFormat.T6c),
				TableFormat.Table10(bgt.StdTableFormat_98(), TableFormat.T7a, TableFormat.T7b, TableFormat.T7c)
			};
		}

		/// <summary>
		/// Opens TableFormatForm on Current and, on OK, redraws its thumbnail the same way Load
		/// does so the grid reflects the edit. IndexOf compares by reference, so it finds Current
		/// only when it is the list's own object, which SelectPict ensures. The button is hidden in
		/// the designer.
		/// </summary>
		private void butFormat_Click(object sender, EventArgs e)
		{
			using (var frm = new TableFormatForm(Current))
			{
				if (frm.ShowDialog() == DialogResult.OK)
				{
					var index = formatsFormat.IndexOf(Current);

					if (index > 0)
					{
						var wid = 100;
						var hei = 80;

						var bmp = new Bitmap(wid, hei);

						using (Graphics g = Graphics.FromImage(bmp))
						{
							g.Clear(Color.White);

							Current.Draw(g, wid, hei);
						}

						Current.img = bmp;

						pictFormat[index].Image = Current.img;
					}
				}
			}
		}

		private void butRemoveFormat_Click(object sender, EventArgs e)
		{
			RemoveFormat = true;

			// Setting DialogResult closes the modal dialog and leaves Current as it was
			// highlighted.
			DialogResult = DialogResult.OK;
		}

		private void butResetTable_Click(object sender, EventArgs e)
		{
			ResetTable = true;

			DialogResult = DialogResult.OK;
		}

		private void button1_Click(object sender, EventArgs e)
		{
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// components is never assigned in InitializeComponent, so the null-conditional call keeps
		/// this from throwing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components?.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// panel2 is docked at the bottom and holds the buttons, while panel1 fills the rest and
		/// auto-scrolls to hold the thumbnails that Load adds. button1 closes the form with OK and
		/// button3 with Cancel through their DialogResult. Minimum and maximum width are both 815,
		/// so only the height can change.
		/// </summary>
		private void InitializeComponent()
		{
			panel2 = new Panel();
			button2 = new Button();
			butRemoveFormat = new Button();
			butFormat = new Button();
			button3 = new Button();
			button1 = new Button();
			panel1 = new Panel();
			panel2.SuspendLayout();
			SuspendLayout();
			// 
			// panel2
			// 
			panel2.BackColor = SystemColors.Control;
			panel2.Controls.Add(button2);
			panel2.Controls.Add(butRemoveFormat);
			panel2.Controls.Add(butFormat);
			panel2.Controls.Add(button3);
			panel2.Controls.Add(button1);
			panel2.Dock = DockStyle.Bottom;
			panel2.Location = new Point(0, 559);
			panel2.Name = bgt.Panel2_Name();
			panel2.Size = new Size(799, 42);
			panel2.TabIndex = 0;
			// 
			// button2
			// 
			button2.Location = new Point(166, 9);
			button2.Name = bgt.butResetTable_Name();
			button2.Size = new Size(93, 23);
			button2.TabIndex = 4;
			button2.Text = bgt.StdTableForm_ResetTable();
			button2.UseVisualStyleBackColor = true;
			button2.Click += butResetTable_Click;
			// 
			// butRemoveFormat
			// 
			butRemoveFormat.Location = new Point(12, 9);
			butRemoveFormat.Name = bgt.butRemoveFormat_Name();
			butRemoveFormat.Size = new Size(148, 23);
			butRemoveFormat.TabIndex = 3;
			butRemoveFormat.Text = bgt.StdTableForm_RemoveFormat();
			butRemoveFormat.UseVisualStyleBackColor = true;
			butRemoveFormat.Click += butRemoveFormat_Click;
			// 
			// butFormat
			// 
			butFormat.Location = new Point(482, 9);
			butFormat.Name = bgt.butFormat_Name();
			butFormat.Size = new Size(75, 23);
			butFormat.TabIndex = 2;
			butFormat.Text = bgt.StdTableForm_Format();
			butFormat.UseVisualStyleBackColor = true;
			butFormat.Visible = false;
			butFormat.Click += butFormat_Click;
			// 
			// button3
			// 
			button3.DialogResult = DialogResult.Cancel;
			button3.Location = new Point(401, 9);
			button3.Name = bgt.button3_Name();
			button3.Size = new Size(75, 23);
			button3.TabIndex = 1;
			button3.Text = bgt.StdTableForm_Cancel();
			button3.UseVisualStyleBackColor = true;
			// 
			// button1
			// 
			button1.DialogResult = DialogResult.OK;
			button1.Location = new Point(320, 9);
			button1.Name = bgt.button1_Name();
			button1.Size = new Size(75, 23);
			button1.TabIndex = 0;
			button1.Text = bgt.StdTableForm_Select();
			button1.UseVisualStyleBackColor = true;
			button1.Click += button1_Click;
			// 
			// panel1
			// 
			panel1.AutoScroll = true;
			panel1.Dock = DockStyle.Fill;
			panel1.Location = new Point(0, 0);
			panel1.Name = bgt.panel1_Name();
			panel1.Size = new Size(799, 559);
			panel1.TabIndex = 1;
			// 
			// SelectStandardTableForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoScroll = true;
			BackColor = Color.White;
			ClientSize = new Size(799, 601);
			Controls.Add(panel1);
			Controls.Add(panel2);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			MaximizeBox = false;
			MaximumSize = new Size(815, 2000);
			MinimumSize = new Size(815, 640);
			Name = bgt.SelectStandardTableForm_Name();
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = bgt.StdTableForm_Text();
			Load += Form1_Load;
			panel2.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// The button fields do not follow their roles: button1 is Select, button3 is Cancel and
		/// button2 is Reset table.
		/// </summary>
		private IContainer components;
		private Panel panel2;
		private Button button3;
		private Button button1;
		private Panel panel1;
		private Button butFormat;
		private Button butRemoveFormat;
		private Button button2;
	}
}

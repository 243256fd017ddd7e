/*
 * A print setup dialog whose choices live in static fields, so they persist between openings for
 * the life of the process. The dialog is filled from those fields, and Apply copies the controls
 * back only on OK, so cancelling changes nothing. The sub-recipe option is read from and written
 * to ICCForm.PrintNested instead of being stored here.
 */
namespace IceCreamCalculator
{
    // What a printed recipe page shows (ICCForm.HTMLRecipe reads it through GetPrint): the ingredient table's columns,
    // the add-ins, the note, barcode, QR code, sub-recipes and the recipe data chosen; kept for the session.
    public class DesignPrintForm : Form
    {
        /// <summary>
        /// Index into the table combo's items; 0 means ingredient, weight and amount.
        /// </summary>
        static int table;
        static bool addIns = true, note = true, barcode, qr;
        /// <summary>
        /// One baker's percentage for each of the options 5–7; each starts at 100.
        /// </summary>
        static readonly decimal[] percent = { 100, 100, 100 };
        /// <summary>
        /// Holds translated names, because these are what the list shows and what Apply collects.
        /// </summary>
        static readonly List<string> data = new List<string>();

        readonly ComboBox comboTable = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 330 };
        readonly NumericUpDown[] numbers = new NumericUpDown[3];
        readonly CheckBox checkAddIns = new CheckBox { Text = LTF.AddIns, AutoSize = true, Checked = addIns };
        readonly CheckBox checkNote = new CheckBox { Text = LTF.Note, AutoSize = true, Checked = note };
        readonly CheckBox checkBarcode = new CheckBox { Text = Translator.GetString(baa.bgt.cE()), AutoSize = true, Checked = barcode };
        readonly CheckBox checkQR = new CheckBox { Text = Translator.GetString("QR code"), AutoSize = true, Checked = qr };
        readonly CheckBox checkNested = new CheckBox { Text = Translator.GetString("Sub-recipes"), AutoSize = true, Checked = ICCForm.PrintNested };
        readonly CheckedListBox listData = new CheckedListBox { Width = 330, Height = 200, CheckOnClick = true };

        DesignPrintForm()
        {
            // The order matters: indices are stored in table, and the last three (5, 6, 7) enable
            // one, two or three percentage boxes.
            comboTable.Items.AddRange(new object[] {
                string.Join(", ", LTF.Ingredient, LTF.Weight, LTF.Amount),
                string.Join(", ", LTF.Ingredient, LTF.Weight, LTF.Amount, LTF.Cost),
                string.Join(", ", LTF.Ingredient, LTF.Weight, LTF.Cost),
                string.Join(", ", LTF.Ingredient, LTF.Weight),
                LTF.VisibleColumns,
                LTF.BakersPercentage + " (1)", LTF.BakersPercentage + " (2)", LTF.BakersPercentage + " (3)" });
            comboTable.SelectedIndex = table;
            var row = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            for (int i = 0; i < 3; i++)
            {
                // Allows values such as 12.5 up to 100000. Value must lie within Minimum and
                // Maximum, otherwise setting it throws.
                numbers[i] = new NumericUpDown { Maximum = 100000, DecimalPlaces = 1, Value = percent[i], Width = 70 };
                row.Controls.Add(numbers[i]);
                row.Controls.Add(new Label { Text = Translator.Percent(), AutoSize = true, Padding = new Padding(0, 5, 8, 0) });
            }
            comboTable.SelectedIndexChanged += (s, e) => EnableNumbers();
            EnableNumbers();
            // An item is checked when its translated name was chosen before. Because matching is
            // by translated text, a change of language loses the earlier choice.
            foreach (var d in new Recipe().GetData(true))
            {
                string name = Translator.GetString(d.Name);
                listData.Items.Add(name, data.Contains(name));
            }
            var ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = Translator.GetString("Cancel"), DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom };
            // The right-to-left flow puts Cancel at the far right with OK to its left.
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(8) };
            flow.Controls.AddRange(new Control[] { comboTable, row, checkAddIns, checkNote, checkBarcode, checkQR, checkNested,
                new Label { Text = LTF.Data, AutoSize = true }, listData });
            Controls.Add(flow);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            Text = LTF.PrintSetup;
            ClientSize = new Size(360, 520);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        void EnableNumbers()
        {
            // Box i is enabled from option 5+i onward: option 5 enables the first box, 6 the first
            // two, 7 all three, and earlier options disable all of them.
            for (int i = 0; i < 3; i++)
                numbers[i].Enabled = comboTable.SelectedIndex >= 5 + i;
        }

        public static bool Apply()
        {
            using (var f = new DesignPrintForm())
            {
                if (f.ShowDialog() != DialogResult.OK)
                    return false;
                // These reads happen only after OK and before the using block disposes the form.
                table = f.comboTable.SelectedIndex;
                for (int i = 0; i < 3; i++)
                    percent[i] = f.numbers[i].Value;
                addIns = f.checkAddIns.Checked;
                note = f.checkNote.Checked;
                barcode = f.checkBarcode.Checked;
                qr = f.checkQR.Checked;
                ICCForm.PrintNested = f.checkNested.Checked;
                data.Clear();
                // Replaces the previous choice with the checked items, which are translated names.
                data.AddRange(f.listData.CheckedItems.Cast<string>());
                return true;
            }
        }

        // the recipe data to print (their translated names), and the rest of the choices; numbering: nothing reads it
        public static List<string> GetPrint(out int table, out bool addIns, out bool note, out double percent1,
            out double percent2, out double percent3, out bool barcode, out bool qr, out bool numbering)
        {
            // Qualified with the class name because the out parameters hide the static fields that
            // share their names.
            table = DesignPrintForm.table;
            addIns = DesignPrintForm.addIns;
            note = DesignPrintForm.note;
            percent1 = (double)percent[0];
            percent2 = (double)percent[1];
            percent3 = (double)percent[2];
            barcode = DesignPrintForm.barcode;
            qr = DesignPrintForm.qr;
            numbering = false;
            // Returns a copy, so callers can change it without touching the stored choice.
            return new List<string>(data);
        }
    }
}

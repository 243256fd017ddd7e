/*
 * Builds a 400 by 600 label for one recipe and shows it in a modal window, where it can be printed
 * or saved as a PNG image. The constructor takes the recipe with the print add-ins, calculates it
 * and fills the country and weight lists; a country change copies the mix's PW values into the
 * NutrientLabel and repaints. DrawLabel is the one drawing routine shared by the panel's paint
 * handler, the printer's page handler and SaveImage, so screen, paper and file get the same
 * layout. The static fields hold label settings read while drawing and by LoadWeights.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using QRCoder;

namespace IceCreamCalculator
{
	// The recipe's label: name and nutrient table (NutrientLabel), ingredients, weight, best before, barcode and QR code;
	// printed, or saved as a PNG image (also where no printer is installed). Label settings: LabelSettingsForm.
	public class LabelForm : Form
	{
		/// <summary>
		/// Makes DrawWords bold all-capital words; FirstUppercase makes Names capitalise the first
		/// letter of each ingredient name.
		/// </summary>
		public static bool HighlightUppercaseChecked = true;
		public static bool FirstUppercase = false;
		/// <summary>
		/// The three weights offered in the weight list; LoadWeights appends the unit text to each.
		/// </summary>
		public static string W1Text = LabelSettingsTexts.LabelSettingsForm_W1_Text;
		public static string W2Text = LabelSettingsTexts.LabelSettingsForm_W2_Text;
		public static string W3Text = LabelSettingsTexts.LabelSettingsForm_W3_Text;
		/// <summary>
		/// Days added to today for the best-before line when the recipe has no positive value of
		/// its own; 0 or less prints no date.
		/// </summary>
		public static int BestBefore = 0;

		// 4 x 6 inch: pixels on screen and in an image, 1/100 inch on the printer
		static readonly Size LabelSize = new Size(400, 600);

		private Recipe recipe;
		private NutrientLabel nutrientLabel = new NutrientLabel();
		private Font textFont = new Font("Arial", 9), boldFont = new Font("Arial", 9, FontStyle.Bold);
		private Panel labelPanel;
		private ComboBox countryComboBox;
		private ComboBox weightComboBox;
		private Button settingsButton;
		private Button printButton;
		private Button saveButton;
		private Button closeButton;

		public LabelForm(Recipe r)
		{
			InitializeComponent();
			Translator.TranslateControl(this);
			// Calc runs before the country is selected below, because that selection's change
			// event reads recipe.IMix.
			recipe = r.GetRecipeWithAddins(ICCForm.PrintAddIns);
			recipe.Calc();
			countryComboBox.Items.AddRange(new object[] { NutrientLabelCountry.EU, NutrientLabelCountry.US });
			// Setting the selection raises SelectedIndexChanged, which runs SetValues, so the
			// nutrient label is filled before the form is first shown.
			countryComboBox.SelectedItem = ICCForm.CarbsUS ? NutrientLabelCountry.US : NutrientLabelCountry.EU;
			LoadWeights();
		}

		public static void Apply(Recipe2 r, List<Recipe2> recipes)
		{
			Apply(r.ToRecipe(), recipes);
		}

		public static void Apply(Recipe r, List<Recipe2> recipes)
		{
			using var form = new LabelForm(r);
			form.ShowDialog();
		}

		private void LoadWeights()
		{
			// Keeps the chosen position across a reload; Max turns the -1 of an empty list into 0,
			// the first weight.
			int i = Math.Max(0, weightComboBox.SelectedIndex);
			weightComboBox.Items.Clear();
			// For example W2Text "250" and the unit "g" give the entry "250 g".
			weightComboBox.Items.AddRange(new object[] { W1Text, W2Text, W3Text }.Select(w => w + " " + LabelSettingsTexts.res_String_970).ToArray());
			weightComboBox.SelectedIndex = i;
		}

		private void SetValues(object sender, EventArgs e)
		{
			Ingredient m = recipe.IMix;
			var label = nutrientLabel;
			label.Label_Name = recipe.Name;
			label.Label_Country = (NutrientLabelCountry)countryComboBox.SelectedItem;
			label.Label_EnergykJ = m.EnergyKJ.PW;
			label.Label_Energykcal = m.Energy.PW;
			label.Label_Fat = m.TotalFat.PW;
			label.Label_FatSaturated = m.SaturatedFat.PW;
			label.Label_FatTrans = m.TransFat.PW;
			label.Label_Cholesterol = m.Cholesterol.PW;
			// The country picks the carbohydrate figure: the EU value for EU, otherwise the plain
			// Carbohydrates value.
			label.Label_Carbohydrates = label.Label_Country == NutrientLabelCountry.EU ? m.CarbohydratesEU.PW : m.Carbohydrates.PW;
			label.Label_Sugars = m.TotalSugars.PW;
			label.Label_SugarsAdded = m.AddedSugars.PW;
			label.Label_Fiber = m.Fiber.PW;
			label.Label_Protein = m.Protein.PW;
			label.Label_Salt = m.Salt.PW;
			label.Label_Sodium = m.Sodium.PW;
			label.Label_VitaminD = m.VitaminD.PW;
			label.Label_Calcium = m.Calcium.PW;
			label.Label_Iron = m.Iron.PW;
			label.Label_Potassium = m.Potassium.PW;
			// Triggers the panel's Paint handler, which redraws the whole label with the new
			// values.
			labelPanel.Invalidate();
		}

		private void DrawLabel(Graphics g)
		{
			g.FillRectangle(Brushes.White, 0, 0, LabelSize.Width, LabelSize.Height);
			// The -1 keeps the border's right and bottom edges inside the 400 x 600 area.
			g.DrawRectangle(Pens.Black, 0, 0, LabelSize.Width - 1, LabelSize.Height - 1);
			nutrientLabel.Size = LabelSize;
			// The value Draw returns is taken as the y where the nutrient table ends; text starts
			// 8 units lower, and each DrawWords call returns the y for the next paragraph.
			float x = 20, w = LabelSize.Width - 40, y = nutrientLabel.Draw(g) + 8;
			Ingredient m = recipe.IMix;
			// One wrapped paragraph per ingredient category: the category key, a separator and its
			// names.
			foreach (var kv in m.IngredientsStringsCategory())
				y = DrawWords(g, kv.Key + baa.bgt.lk() + Names(kv.Value), x, y, w);
			// Allergen lines appear only when their text is not empty.
			if (m.AllergyContain() != "")
				y = DrawWords(g, LTF.Contains + baa.bgt.lk() + m.AllergyContain(), x, y, w);
			if (m.AllergyTrace(null) != "")
				y = DrawWords(g, LTF.Traces + baa.bgt.lk() + m.AllergyTrace(null), x, y, w);
			// Leaves 6 extra units before the weight line, which prints the entry selected in the
			// weight list.
			y = DrawWords(g, LTF.Weight + baa.bgt.lk() + weightComboBox.Text, x, y + 6, w);
			// The recipe's own days win when above zero; for example recipe 0 and BestBefore 30
			// print today plus 30 days in the short date format.
			double days = recipe.BestBefore > 0 ? recipe.BestBefore : BestBefore;
			if (days > 0)
				y = DrawWords(g, LabelSettingsTexts.Days + baa.bgt.lk() + DateTime.Today.AddDays(days).ToShortDateString(), x, y, w);
			float qrSize = 0;
			if (ICCForm.PrintQRCode && recipe.QR != "")
			{
				// Error correction level Q at 3 pixels per module; the image width becomes qrSize,
				// and the code sits 10 units in from the bottom-right corner.
				using var qr = new QRCode(new QRCodeGenerator().CreateQrCode(recipe.QR, QRCodeGenerator.ECCLevel.Q)).GetGraphic(3);
				qrSize = qr.Width;
				g.DrawImage(qr, LabelSize.Width - 10 - qrSize, LabelSize.Height - 10 - qrSize, qrSize, qrSize);
			}
			if (ICCForm.PrintBarcode && recipe.Barcode != "")
			{
				using var bar = ICEAPI.CreateBarcodeImage(recipe.Barcode, 40);
				// The barcode is 40 units high with its top 50 units above the bottom edge; its
				// width is scaled down to at most the text width minus qrSize, so it ends left of
				// the QR code.
				g.DrawImage(bar, x, LabelSize.Height - 50, Math.Min(bar.Width, w - qrSize), 40);
			}
		}

		// wrapped to the label's width; words in capitals bold when so set (allergens)
		private float DrawWords(Graphics g, string text, float x, float y, float width)
		{
			// Greedy word wrap: each word is measured with its trailing space and moves to a new
			// line only when it would pass the right edge and is not the first word on its line,
			// so an over-long word overflows instead of wrapping forever; for example with width
			// 360, a word at cx 350 measuring 20 goes to x 20 on the next line.
			float cx = x, h = textFont.GetHeight(g);
			var sf = new StringFormat(StringFormat.GenericTypographic) { FormatFlags = StringFormatFlags.MeasureTrailingSpaces };
			foreach (string word in text.Split(' '))
			{
				// A word needs at least two letters and must equal its upper-case form, so "MILK,"
				// is bold while "A" and "100g" are not.
				bool bold = HighlightUppercaseChecked && word.Count(char.IsLetter) > 1 && word == word.ToUpper();
				Font f = bold ? boldFont : textFont;
				float ww = g.MeasureString(word + " ", f, PointF.Empty, sf).Width;
				if (cx > x && cx + ww > x + width)
				{
					cx = x;
					y += h;
				}
				g.DrawString(word, f, Brushes.Black, cx, y, sf);
				cx += ww;
			}
			// Returns the y below the last line drawn; empty text still takes one line.
			return y + h;
		}

		private static string Names(string names)
		{
			if (!FirstUppercase)
				return names;
			// Splits only on ", " and upper-cases each piece's first character, e.g. "milk, sugar"
			// becomes "Milk, Sugar"; empty pieces are returned as they are, before Substring is
			// reached.
			return string.Join(", ", names.Split(new[] { ", " }, StringSplitOptions.None).Select(n => n == "" ? n : char.ToUpper(n[0]) + n.Substring(1)));
		}

		public void SaveImage(string fileName)
		{
			// Always 400 x 600 pixels, whatever the screen, and written as PNG after the Graphics
			// is disposed.
			using var bmp = new Bitmap(LabelSize.Width, LabelSize.Height);
			using (var g = Graphics.FromImage(bmp))
				DrawLabel(g);
			bmp.Save(fileName, ImageFormat.Png);
		}

		private void labelPanel_Paint(object sender, PaintEventArgs e)
		{
			DrawLabel(e.Graphics);
		}

		private void settingsButton_Click(object sender, EventArgs e)
		{
			if (LabelSettingsForm.Apply())
			{
				LoadWeights();
				labelPanel.Invalidate();
			}
		}

		private void printButton_Click(object sender, EventArgs e)
		{
			// Without an installed printer the print button falls back to the save dialog.
			if (PrinterSettings.InstalledPrinters.Count == 0)
			{
				saveButton_Click(sender, e);
				return;
			}
			using var pd = new PrintDocument();
			using var dialog = new PrintDialog { Document = pd, UseEXDialog = true };
			// Preselects ICCForm.LastPrinterName; the printer chosen in the dialog is stored back
			// only after OK.
			if (ICCForm.LastPrinterName != baa.bgt.E())
				pd.PrinterSettings.PrinterName = ICCForm.LastPrinterName;
			if (dialog.ShowDialog() != DialogResult.OK)
				return;
			ICCForm.LastPrinterName = pd.PrinterSettings.PrinterName;
			pd.DocumentName = recipe.Name;
			// Draws a single page, with the origin moved to the top-left of the page margins;
			// Print runs this handler before pd is disposed.
			pd.PrintPage += (s, a) =>
			{
				a.Graphics.TranslateTransform(a.MarginBounds.Left, a.MarginBounds.Top);
				DrawLabel(a.Graphics);
			};
			pd.Print();
		}

		private void saveButton_Click(object sender, EventArgs e)
		{
			// Suggests the recipe name plus .png as the file name.
			using var dialog = new SaveFileDialog { Filter = "PNG (*.png)|*.png", FileName = recipe.Name + ".png" };
			if (dialog.ShowDialog() == DialogResult.OK)
				SaveImage(dialog.FileName);
		}

		private void InitializeComponent()
		{
			labelPanel = new Panel();
			countryComboBox = new ComboBox();
			weightComboBox = new ComboBox();
			settingsButton = new Button();
			printButton = new Button();
			saveButton = new Button();
			closeButton = new Button();
			SuspendLayout();
			labelPanel.BackColor = Color.White;
			labelPanel.Location = new Point(10, 10);
			labelPanel.Name = "labelPanel";
			labelPanel.Size = LabelSize;
			labelPanel.Paint += labelPanel_Paint;
			countryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			countryComboBox.Location = new Point(425, 10);
			countryComboBox.Name = "countryComboBox";
			countryComboBox.Size = new Size(160, 23);
			countryComboBox.SelectedIndexChanged += SetValues;
			weightComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			weightComboBox.Location = new Point(425, 45);
			weightComboBox.Name = "weightComboBox";
			weightComboBox.Size = new Size(160, 23);
			weightComboBox.SelectedIndexChanged += (s, e) => labelPanel.Invalidate();
			settingsButton.Location = new Point(425, 85);
			settingsButton.Name = "settingsButton";
			settingsButton.Size = new Size(160, 27);
			settingsButton.Text = LTF.Settings;
			settingsButton.Click += settingsButton_Click;
			printButton.Location = new Point(425, 120);
			printButton.Name = "printButton";
			printButton.Size = new Size(160, 27);
			printButton.Text = LTF.Print;
			printButton.Click += printButton_Click;
			saveButton.Location = new Point(425, 155);
			saveButton.Name = "saveButton";
			saveButton.Size = new Size(160, 27);
			saveButton.Text = LTF.SaveToFile;
			saveButton.Click += saveButton_Click;
			closeButton.DialogResult = DialogResult.Cancel;
			closeButton.Location = new Point(425, 583);
			closeButton.Name = "closeButton";
			closeButton.Size = new Size(160, 27);
			closeButton.Text = LTF.Close;
			CancelButton = closeButton;
			ClientSize = new Size(600, 620);
			Controls.Add(labelPanel);
			Controls.Add(countryComboBox);
			Controls.Add(weightComboBox);
			Controls.Add(settingsButton);
			Controls.Add(printButton);
			Controls.Add(saveButton);
			Controls.Add(closeButton);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "LabelForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = baa.bgt.Su();
			ResumeLayout(false);
		}
	}
}

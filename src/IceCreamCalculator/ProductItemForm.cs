/*
 * Edits a ProductItem in place. Load copies the item's fields into the controls, and the OK button
 * writes them back into the same object without saving to the database. Quantity, price and total
 * value stay consistent: after the quantity or price box validates, value is recomputed, and after
 * the value box validates, price is recomputed.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public partial class ProductItemForm : Form
    {
        ProductItem item;

        public ProductItemForm(ProductItem itm)
        {
            InitializeComponent();
            Translator.TranslateControl(this);
            item = itm;
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK. By then button2_Click has already
        /// copied the controls into itm, so saving is left to the caller. Cancel leaves itm
        /// unchanged.
        /// </summary>
        public static bool Apply(ProductItem itm)
        {
            using (ProductItemForm pif = new ProductItemForm(itm))
            {
                if (pif.ShowDialog() == DialogResult.OK)
                    return true;
            }
            return false;
        }

        private void textBoxQuantity_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ICEAPI.ValidateDouble(sender, e);
        }

        /// <summary>
        /// Handles Validated for the quantity and price boxes: value = price × quantity, so
        /// quantity 2 and price 3.5 show 7.000.
        /// </summary>
        private void textBoxValue_Validated(object sender, EventArgs e)
        {
            double quantity = ICEAPI.GetWeight(textBoxQuantity.Text);
            double price = ICEAPI.GetWeight(textBoxPrice.Text);
            textBoxValue.Text = (price * quantity).ToString("f3", System.Globalization.CultureInfo.InvariantCulture);
        }

        private void ProductItem_Load(object sender, EventArgs e)
        {
            textBoxQuantity.Text = item.Quantity.ToString("f3", System.Globalization.CultureInfo.InvariantCulture);
            textBoxPrice.Text = item.Price.ToString("f3", System.Globalization.CultureInfo.InvariantCulture);
            textBoxValue.Text = item.Value.ToString("f3", System.Globalization.CultureInfo.InvariantCulture);
            dateTimePicker1.Value = item.PurchaseDate;
            dateTimePicker2.Value = item.BestBefore;
            textBoxInfo.Text = item.Info;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            item.Quantity = ICEAPI.GetWeight(textBoxQuantity.Text);
            item.Price = ICEAPI.GetWeight(textBoxPrice.Text);
            item.PurchaseDate = dateTimePicker1.Value;
            item.BestBefore = dateTimePicker2.Value;
            item.Info = textBoxInfo.Text;
        }

        private void ProductItemForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            ICEAPI.ProcessStart(@"Doc\IceCreamCalculator_Help.html", "");
        }

        private void textBoxValue_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ICEAPI.ValidateDouble(sender, e);
        }

        /// <summary>
        /// Handles Validated for the value box and derives the unit price as value / quantity. A
        /// quantity of zero or less is treated as 1, so value 7 with quantity 0 shows price 7.000
        /// instead of dividing by zero.
        /// </summary>
        private void textBoxQuantity_Validated(object sender, EventArgs e)
        {
            double quantity = ICEAPI.GetWeight(textBoxQuantity.Text);
            double value = ICEAPI.GetWeight(textBoxValue.Text);
            if (quantity <= 0.0)
                quantity = 1;
            double price = value / quantity;
            textBoxPrice.Text = price.ToString("f3", System.Globalization.CultureInfo.InvariantCulture);
        }

        private void buttonTracks_Click(object sender, EventArgs e)
        {
            Dictionary<int, Production> prods = new Dictionary<int, Production>();
            // Collects each production once for the tracks that reference this purchase's ID,
            // skipping productions missing from AppData.prods.
            foreach (Track t in AppData.tracks.Values.Where(tr => tr.ProductItem == item.ID).ToList())
            {
                if (!prods.ContainsKey(t.ProductionId) && AppData.prods.ContainsKey(t.ProductionId))
                    prods[t.ProductionId] = AppData.prods[t.ProductionId];
            }

            if (prods.Values.Count > 0)
            {
                Product probj = AppData.products[item.ProductId];
                TrackProdForm.Apply(prods.Values.ToList(), probj.Name, probj.IngredientId);
            }
            else
                MessageBox.Show(LTF.NotFound);
        }
    }
}

using System.Collections.Generic;

namespace IceCreamCalculator
{
  // closes a production: the recipe made (at its production weight) gets a batch number with a note, shown in the batch list;
  // a planned production is marked produced with it and uses its ingredients' stock. A recipe not in the database is stored first: batch numbers name recipes by ID.
  public static class CloseProductionForm
  {
    public static BatchNr Apply(Recipe r, Production p)
    {
      string note = p == null ? "" : p.info;
      // Cancelling the note changes nothing and returns null.
      if (!InputTextForm.Apply(LTF.Batch + " - " + r.Name, ref note))
        return null;
      if (r.ID < 0)
        r.Save();
      BatchNr b = new BatchNr { Note = note, Data = BatchNr.GenerateBatchNrString(new List<KeyValuePair<Recipe, double>> { new KeyValuePair<Recipe, double>(r, r.Weight()) }) };
      // The batch is inserted first, so b.ID exists before the production is linked to it.
      b.InsertSQL();
      if (p != null)
      {
        p.produced = b.ID;
        p.Save();
        // each ingredient's stock is used, and the purchases it came from are tracked (the purchase window's Tracks)
        foreach (KeyValuePair<Product, double> c in r.StockChanges().Where(c => c.Value < 0))
        {
          // The quantity before the change is kept, so GetUsedItems gets the range that was used
          // up.
          double q = c.Key.Quantity;
          // c.Value is negative. For example, -500 with Weight 1 lowers Quantity by 0.5.
          c.Key.Quantity += c.Value / (c.Key.Weight * 1000);
          c.Key.Save();
          foreach (ProductItem it in c.Key.GetUsedItems(q, c.Key.Quantity))
            new Track { ProductionId = p.ID, ProductItem = it.ID }.Save();
        }
      }
      BatchnrForm.Apply(b.DBID);
      return b;
    }
  }
}

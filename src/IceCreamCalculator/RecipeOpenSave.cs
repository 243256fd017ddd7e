/*
 * Reads and writes a recipe as XML. Open loads a file and hands the selected root node to FromXML,
 * which builds a new Recipe: chart and panel layout are resolved from stored names to local IDs,
 * every ingredient and add-in node goes through Ingredient.FromXml, tags are matched by name, and
 * the scalar fields are read with defaults. WriteRecipe writes the same keys plus nested tag,
 * ingredient and add-in elements, storing chart and layout by name rather than by ID, and
 * SaveToFile wraps it in a file that is then opened with ICEAPI.ProcessStart. The recipe's own ID
 * is not read back, so a loaded recipe has ID -1 and Save inserts it as a new row.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Data.SQLite;
using A;

namespace IceCreamCalculator
{
  public partial class Recipe
  {
    // open and save from/to XML
    public static Recipe Open(string fname)
    {
      // Returns null when the document has no node matching baa.bgt.aff(), because FromXML returns
      // null for a missing node.
      XmlDocument doc = new XmlDocument();
      doc.Load(fname);
      return FromXML(doc.SelectSingleNode(baa.bgt.aff()));
    }
    /// <summary>
    /// Builds a fresh recipe from one node. Ingredient and add-in nodes for which
    /// Ingredient.FromXml returns null are skipped; missing child elements leave the lists empty.
    /// </summary>
    public static Recipe FromXML(XmlNode nr)
    {
      if (nr == null) return null;
      Recipe r = new Recipe();
      string schartname = ixml.ReadString(nr, baa.bgt.lK(), baa.bgt.E());
      string spanellayoutname = ixml.ReadString(nr, baa.bgt.aTh(), baa.bgt.E());
      r.ChartID = GetChart(schartname);
      r.PanelLayoutID = GetPanelLayout(spanellayoutname);
      var N_ingredients = nr.SelectSingleNode(baa.bgt.rD());
      if (N_ingredients != null)
      {
        foreach (XmlNode n in N_ingredients.ChildNodes)
        {
          var ing = Ingredient.FromXml(n);
          if (ing != null) r.Ingredients.Add(ing);
        }
      }
      var N_addins = nr.SelectSingleNode(baa.bgt.aSg());
      if (N_addins != null)
      {
        foreach (XmlNode n in N_addins.ChildNodes)
        {
          var ing = Ingredient.FromXml(n);
          if (ing != null) r.AddIns.Add(ing);
        }
      }
      var N_tags = nr.SelectSingleNode(baa.bgt.nC());
      if (N_tags != null)
      {
        // Each tag child is matched by its inner text; GetTag supplies a copy of an existing tag
        // or a newly stored one.
        foreach (XmlNode n in N_tags.ChildNodes)
        {
          string ss = n.InnerText;
          var newtag = GetTag(ss);
          r.Tags.Add(newtag);
        }
      }

      // Every scalar field has a default for files that lack it; _Overrun and _Density default to
      // -1, the unset value.
      r.Name = ixml.ReadString(nr, baa.bgt.DY(), baa.bgt.E());
      r.Info = ixml.ReadString(nr, baa.bgt.eV(), baa.bgt.E());
      r.Rtf = ixml.ReadString(nr, baa.bgt.aTI(), baa.bgt.E());
      r.Evaporation = ixml.ReadDouble(nr, baa.bgt.tF(), 0);
      r.CreatedDate = ixml.ReadDate(nr, baa.bgt.aTi(), DateTime.Now);
      r.ChangedDate = ixml.ReadDate(nr, baa.bgt.aTJ(), DateTime.Now);
      r.UserID = ixml.ReadString(nr, baa.bgt.Nm(), baa.bgt.E());
      r.Barcode = ixml.ReadString(nr, baa.bgt.cE(), baa.bgt.E());
      r.QR = ixml.ReadString(nr, baa.bgt.Nj(), baa.bgt.E());
      r.Locked = ixml.ReadBool(nr, baa.bgt.NK(), false);
      r.Flagged = ixml.ReadBool(nr, baa.bgt.Nk(), false);
      r.Active = ixml.ReadBool(nr, baa.bgt.Nl(), true);
      r.RCPX = ixml.ReadBool(nr, baa.bgt.NM(), false);
      r.Moulds = ixml.ReadDouble(nr, baa.bgt.Nn(), 1);
      // BestBefore is read as an integer, matching WriteRecipe, which writes it cast to int.
      r.BestBefore = ixml.ReadInt(nr, baa.bgt.Ns(), 0);
      r.Cavities = ixml.ReadDouble(nr, baa.bgt.NN(), 1);
      r._Overrun = ixml.ReadDouble(nr, baa.bgt.aTj(), -1);
      r._Density = ixml.ReadDouble(nr, baa.bgt.aTK(), -1);

      r.RateOverall = ixml.ReadInt(nr, baa.bgt.aTk(), 0);
      r.RateTexture = ixml.ReadInt(nr, baa.bgt.aTL(), 0);
      r.RateBody = ixml.ReadInt(nr, baa.bgt.aTl(), 0);
      r.RateTaste = ixml.ReadInt(nr, baa.bgt.aTM(), 0);
      r.RateColor = ixml.ReadInt(nr, baa.bgt.aTm(), 0);
      r.AutoSizeTable = ixml.ReadInt(nr, baa.bgt.Pm(), -1);

      return r;
    }
    /// <summary>
    /// Matches the stored Details text of a layout; an unknown or empty name gives -1, so no layout
    /// is linked.
    /// </summary>
    private static int GetPanelLayout(string s)
    {
      foreach (var p in global::a.PanelLayoutStore.LayoutsById.Values)
      {
        if (p.Details == s) return p.PanelLayoutID;
      }
      return -1;
    }
    private static int GetChart(string s)
    {
      foreach (var c in ICCForm.Charts.Values)
      {
        if (c.Name == s) return c.ID;
      }
      return -1;
    }
    /// <summary>
    /// Returns a copy of the first tag with this exact name; an unknown name creates a new tag and
    /// stores it with InsertSQL, so opening a file can add tags to the database.
    /// </summary>
    private static Tag GetTag(string s)
    {
      foreach (var tag in ICCForm.Tags.Values)
      {
        if (tag.Name == s)
        {
          return new Tag(tag);
        }
      }
      Tag t = new Tag(s);
      t.InsertSQL();
      return t;
    }
    /// <summary>
    /// The writer is flushed and disposed before ICEAPI.ProcessStart receives the file name.
    /// </summary>
    public void SaveToFile(string fname)
    {
      // save as xml
      XmlWriterSettings set = new XmlWriterSettings();
      set.ConformanceLevel = ConformanceLevel.Auto;
      set.Indent = true;
      set.CloseOutput = false;
      using (XmlWriter writer = XmlWriter.Create(fname, set))
      {
        WriteRecipe(writer);
        writer.Flush();
      }
      ICEAPI.ProcessStart(fname, baa.bgt.E());
    }
    /// <summary>
    /// Writes one root element with the scalar fields first, then chart and panel layout by name,
    /// then the tags, ingredients and add-ins elements; each ingredient gets its own child element
    /// and is told this recipe's ID and whether it is an add-in.
    /// </summary>
    public void WriteRecipe(XmlWriter writer)
    {
      writer.WriteStartElement(baa.bgt.aff());
      ixml.Write(writer, baa.bgt.DY(), Name);
      ixml.Write(writer, baa.bgt.eV(), Info);
      ixml.Write(writer, baa.bgt.aTI(), Rtf);
      ixml.Write(writer, baa.bgt.tF(), Evaporation);
      ixml.Write(writer, baa.bgt.aTN(), RevisionID);
      ixml.Write(writer, baa.bgt.aMy(), Revision);
      ixml.Write(writer, baa.bgt.aTi(), CreatedDate);
      ixml.Write(writer, baa.bgt.aTJ(), ChangedDate);
      ixml.Write(writer, baa.bgt.Nm(), UserID);
      ixml.Write(writer, baa.bgt.cE(), Barcode);
      ixml.Write(writer, baa.bgt.Nj(), QR);
      ixml.Write(writer, baa.bgt.NK(), Locked);
      ixml.Write(writer, baa.bgt.Nk(), Flagged);
      ixml.Write(writer, baa.bgt.Nl(), Active);
      ixml.Write(writer, baa.bgt.NM(), RCPX);
      ixml.Write(writer, baa.bgt.Ns(), (int)BestBefore);
      ixml.Write(writer, baa.bgt.Nn(), Moulds);
      ixml.Write(writer, baa.bgt.NN(), Cavities);
      ixml.Write(writer, baa.bgt.aTj(), _Overrun);
      ixml.Write(writer, baa.bgt.aTK(), _Density);
      ixml.Write(writer, baa.bgt.aTk(), RateOverall);
      ixml.Write(writer, baa.bgt.aTL(), RateTexture);
      ixml.Write(writer, baa.bgt.aTl(), RateBody);
      ixml.Write(writer, baa.bgt.aTM(), RateTaste);
      ixml.Write(writer, baa.bgt.aTm(), RateColor);
      ixml.Write(writer, baa.bgt.Pm(), AutoSizeTable);
      ixml.Write(writer, baa.bgt.NK(), Locked);
      // An ID not present in ICCForm.Charts writes baa.bgt.E() as the name; FromXML then finds no
      // chart and stores -1.
      if (ICCForm.Charts.ContainsKey(ChartID))
      {
        ixml.Write(writer, baa.bgt.lK(), ICCForm.Charts[ChartID].Name);
      }
      else
      {
        ixml.Write(writer, baa.bgt.lK(), baa.bgt.E());
      }
      if (global::a.PanelLayoutStore.LayoutsById.ContainsKey(PanelLayoutID))
      {
        ixml.Write(writer, baa.bgt.aTh(), global::a.PanelLayoutStore.LayoutsById[PanelLayoutID].Details);
      }
      else
      {
        ixml.Write(writer, baa.bgt.aTh(), baa.bgt.E());
      }
      // Each tag is written under the same key as the recipe name, and FromXML reads the tags back
      // by inner text.
      writer.WriteStartElement(baa.bgt.nC());
      foreach (Tag t in Tags)
      {
        ixml.Write(writer, baa.bgt.DY(), t.Name);
      }
      writer.WriteEndElement();
      writer.WriteStartElement(baa.bgt.rD());
      foreach (Ingredient ing in Ingredients)
      {
        writer.WriteStartElement(baa.bgt.nd());
        ing.Write(writer, ID, false);
        writer.WriteEndElement();
      }
      writer.WriteEndElement();
      writer.WriteStartElement(baa.bgt.aSg());
      foreach (Ingredient ing in AddIns)
      {
        writer.WriteStartElement(baa.bgt.nd());
        ing.Write(writer, ID, true);
        writer.WriteEndElement();
      }
      writer.WriteEndElement();
      writer.WriteEndElement();
    }

  }
}

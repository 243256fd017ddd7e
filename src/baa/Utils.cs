// RecipeDBForm reads the string table baa.bgt under the name Utils; below are the entries only RecipeDBForm uses.
global using Utils = baa.bgt;

namespace baa
{
  public static partial class bgt
  {
    /// <summary>
    /// C# tells names apart by case, so ahM and aHm, auT and aut, and so on are separate entries.
    /// Renaming one must not merge it with its partner.
    /// </summary>
    public static string ahM() => "radioAll";
    public static string ahR() => "colCostL";
    public static string aHL() => "editTagsButton.ToolTip";
    public static string aHm() => "restoreButton.ToolTip";
    public static string aHn() => "editNoteButton.ToolTip";
    public static string aKv() => "btnBalanceST.ToolTip";
    public static string arg() => "btnDelete";
    /// <summary>
    /// The spaces on both sides belong to the text that sits between a number and a name.
    /// </summary>
    public static string auT() => " g ";
    public static string aut() => ": ";
    /// <summary>
    /// Together with auu, this wraps a count, so 3 gives "Do you want to open 3 recipes?".
    /// </summary>
    public static string auU() => "Do you want to open ";
    public static string auu() => " recipes?";
    public static string auV() => "Revisions cannot be used to create a base. Select the original recipes.";
    public static string auv() => "https://docs.example/icecreamcalculator/help/recipe-database.html";
    public static string auW() => "The selected recipes have no ingredients in common.";
    public static string auw() => "btnRadar";
    public static string auX() => "btnRadar.ToolTip";
    public static string aux() => "btnExcel.ToolTip";
    public static string auY() => "btnUnlinkRevisions";
    public static string auy() => "btnUnlinkRevisions.ToolTip";
    public static string auZ() => "btnLinkRevisions.ToolTip";
    public static string auz() => "btnChangeRating.ToolTip";
    public static string aVA() => "btnCopy";
    public static string aVa() => "btnCopy.ToolTip";
    public static string aVB() => "btnDelete.ToolTip";
    public static string aVb() => "btnEdit";
    public static string aVC() => "btnEdit.ToolTip";
    public static string aVc() => "chCostCurrency";
    public static string aVD() => "chChanged";
    public static string aVd() => "chChanged.ToolTip";
    public static string aVE() => "chRCPX";
    public static string aVe() => "chRCPX.ToolTip";
    public static string aVF() => "chActive";
    public static string aVf() => "btnSelectTags";
    public static string aVG() => "btnSelectTags.ToolTip";
    public static string aVg() => "chInActive";
    public static string aVH() => "btnSetGroup";
    public static string aVh() => "btnSetGroup.ToolTip";
    public static string aVI() => "comboBoxGroups.ToolTip";
    public static string aVi() => "RecipeDBForm";
    public static string KF() => "btnExcel";
    public static string kQ() => "Base";
    public static string kT() => "baseBox";
    public static string lP() => "buttonAdd.ToolTip";
    public static string no() => "clearFilterButton.ToolTip";
    public static string NR() => "comboBoxGroups";
  }
}

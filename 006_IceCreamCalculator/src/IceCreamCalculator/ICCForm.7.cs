namespace IceCreamCalculator;

// ICCForm and Form1 are one window: the members the two generations' files use and that neither declares.
public partial class ICCForm : Form
{
    // The one current recipe is the selected tab's Recipe (etn). The legacy files' Recipe2 (eaz) is converted into it when set.
    Recipe etn => eeb.SelectedTab?.Tag as Recipe;
    Recipe2 eck;
    Recipe2 eaz
    {
        get => eck;
        set
        {
            eck = value;
            if (value == null) return;
            var r = new Recipe(value);
            foreach (var i in value.ingredients) r.Ingredients.Add(new Ingredient(i) { Weight = i.Weight });
            foreach (var i in value.addins) r.AddIns.Add(new Ingredient(i) { Weight = i.Weight });
            eeb.SelectedTab.Tag = r;
        }
    }

    // ICCForm.5's V() names of the controls InitializeComponent builds (iccform_V_wiring.tsv).
    Panel eyt => eej;
    DataGridView eve => ecp;
    PrintDialog ezb => eez;
    Label euw => ehp;
    Button eux => eho;
    Label euy => ehj;
    RangeControl euz => ehg;
    Button eva => ege;
    TrackBar evb => egc;
    TextBox evc => egb;
    Label evd => egd;
    Button eyn => eey;
    Button eym => eex;
    TextBox exp => egh;

    // fields of the obfuscated files
    bool eay, ebo, ebp, ebq, ebr, ebw, eci, eud, euf, eug, etq;
    List<string> eba = new List<string>();
    List<int> ebb = new List<int>();
    string ebc = VersionID.ToString(), ebx, euc;
    DataGridViewCellStyle ebd, ebe, ebf, etj;
    RecipeInfo2 ebj;
    Recipe2 ebk;
    List<Control> ebl => panels;
    Dictionary<Control, Control> ecf => _dataPanelChilds;
    double ebs, ebt, ecj, eue;
    TabPage ecc;
    DataPanel ecd;
    ChartPanel ece;
    Point ecg;
    int ech;
    Dictionary<Control, int> eub = new Dictionary<Control, int>();
}

/*
 * Dialog that edits one ingredient's weight and applies it in one of three ways: set only that
 * ingredient, scale the whole recipe by the new-to-old ratio, or set it and let the recipe
 * rebalance the others around it. Apply returns true only when one of these sets DialogResult.OK.
 */
using System.ComponentModel;

namespace IceCreamCalculator;

public partial class ModifyIngredientWeightForm : Form
{
    private Recipe recipe;

    private Ingredient ingredient;

    public ModifyIngredientWeightForm(Recipe r, Ingredient i)
    {
        InitializeComponent();
        Translator.TranslateControl(this);
        this.recipe = r;
        this.ingredient = i;
    }

    /// <summary>
    /// Shows nothing and always returns false.
    /// </summary>
    [Obsolete]
    public static bool Apply(Recipe2 r, Ingredient2 i)
    {
        return false;
    }

    public static bool Apply(Recipe r, Ingredient i)
    {
        using var w = new ModifyIngredientWeightForm(r, i);

        if (w.ShowDialog() == DialogResult.OK) return true;

        return false;
    }

    private void ModifyIngredientWeightForm_Load(object sender, EventArgs e)
    {
        this.m_Weight.Text = ICEAPI.ToString(ingredient.Weight, 2);

        this.Text = this.Text + " - " + ingredient.Name;
    }

    private void ModifyIngredientWeightForm_Shown(object sender, EventArgs e)
    {
        this.m_Weight.SelectAll();
        this.m_Weight.Focus();
    }

    private void m_Convert_Click(object sender, EventArgs e)
    {
        if (ConvertForm.Convert(ingredient.Name, ingredient.Weight,
            ingredient.GramPermL, out var weight))
        {
            this.m_Weight.Text = ICEAPI.ToString(weight, 2);
        }
    }

    private void m_Apply_Click(object sender, EventArgs e)
    {
        double weigth = ICEAPI.GetWeight(this.m_Weight.Text);
        ingredient.Weight = weigth;
        this.DialogResult = DialogResult.OK;
    }

    private void m_ApplyAll_Click(object sender, EventArgs e)
    {
        double weigth = ICEAPI.GetWeight(this.m_Weight.Text);
        if (weigth <= 0 || ingredient.Weight == 0)
            return;

        // Example: changing 200 g to 250 g gives a ratio of 1.25 for ScaleWeight. A non-positive
        // entry or a zero current weight returns first, which leaves the dialog open.
        double ratio = weigth / ingredient.Weight;

        recipe.ScaleWeight(ratio);

        this.DialogResult = DialogResult.OK;
    }

    private void m_AdjustOthers_Click(object sender, EventArgs e)
    {
        double weigth = ICEAPI.GetWeight(this.m_Weight.Text);

        // Taken before the edit, so BalanceWeight receives the previous total.
        double oldWeight = recipe.Weight();

        ingredient.Weight = weigth;

        List<int> lockedIndexes = new List<int>();

        for (int i = 0; i < recipe.Ingredients.Count; i++)
        {
            var item = recipe.Ingredients[i];
            // Reference comparison adds the edited ingredient to the locked ones, so BalanceWeight
            // also treats it as locked.
            if (item.Locked || item == ingredient)
                lockedIndexes.Add(i);
        }

        recipe.BalanceWeight(oldWeight, lockedIndexes);

        this.DialogResult = DialogResult.OK;
    }

    private void m_Weight_Validating(object sender, CancelEventArgs e)
    {
        ICEAPI.ValidateNumeric(sender, e);
    }

    private void ModifyIngredientWeightForm_HelpButtonClicked(object sender, CancelEventArgs e)
    {
        // Cancelling stops the form from entering its built-in context-help mode; help opens
        // externally instead.
        e.Cancel = true;
        ICEAPI.ProcessStart(
            "https://icecream-help.example/modify-ingredient-weight.html");
    }
}

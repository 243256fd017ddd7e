namespace IceCreamCalculator
{
    // a recipe's ingredient list (what to offer as milk, cream, sugar...), chosen from the ingredient database
    public static class SimpleRecipeForm
    {
        public static bool Apply(Recipe r, string caption)
        {
            var all = global::A.DataStore.IngredientsById.Values.OrderBy(i => i.Name).ToList();
            // These are positions in the name-sorted list whose ID is already in the recipe, so
            // those rows start ticked.
            var checkedRows = Enumerable.Range(0, all.Count).Where(k => r.Ingredients.Any(i => i.ID == all[k].ID)).ToList();
            var selected = SelectIngredientForm.Apply(all, checkedRows, caption);
            if (selected == null)
                return false;
            // Ingredients already in the recipe are kept as the same objects with their weights.
            // Newly ticked ones are built from the database entry. Unticked ones are dropped, and
            // the list order follows the selection.
            r.Ingredients = selected.Select(s => r.Ingredients.FirstOrDefault(i => i.ID == s.ID) ?? new Ingredient(s)).ToList();
            return true;
        }
    }
}

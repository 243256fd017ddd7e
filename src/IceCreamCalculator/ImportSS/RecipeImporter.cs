/*
 * Turns a JSON recipe into a Recipe. It deserializes the JSON into ImportedRecipe, asks the user
 * to confirm, then resolves every ingredient and inclusion name through IngredientMatcher against
 * the custom ingredients. A declined confirmation, an unresolved name or an exception yields null,
 * and exceptions are reported in a message box.
 */
using System;
using System.Text.Json;
using System.Linq;
using System.Windows.Forms;
using IceCreamCalculator;

namespace IceCreamCalculator.ImportSS
{
    internal class RecipeImporter
    {
        public static Recipe ImportRecipe(string exampleJson)
        {
            try
            {
                ImportedRecipe imported =
                    JsonSerializer.Deserialize<ImportedRecipe>(
                        exampleJson,
                        new JsonSerializerOptions() { PropertyNameCaseInsensitive = true }
                    );

                // A JSON literal null deserializes to null; that, like a missing Ingredients list,
                // fails inside ConfirmImport and ends in the general catch.
                if (!ConfirmImport(imported))
                    return null;

                IngredientMatcher matcher = new IngredientMatcher(global::A.DataStore.CustomIngredients.Values.ToList());

                Recipe x = new Recipe()
                {
                    Name = imported.Name,
                    Rtf = ICCForm.TextToRtf(imported.Instructions, 12f)
                };

                foreach (var ing in imported.Ingredients)
                {
                    Ingredient existing = matcher.Match(ing.Name);

                    // A single unresolved ingredient discards the whole recipe rather than
                    // importing part of it.
                    if (existing == null)
                        return null;

                    x.AddIngredient(existing, ing.AmountGrams);
                }

                // Inclusions are optional in the JSON; when they are absent the recipe gets no
                // add-ins.
                if (imported.Inclusions != null)
                {
                    foreach (var ing in imported.Inclusions)
                    {
                        Ingredient existing = matcher.Match(ing.Name);

                        if (existing == null)
                            return null;

                        existing.Weight = ing.AmountGrams;
                        // The comparison is exact and case-sensitive: "Mixed" gives false, while
                        // "mixed", any other text or a missing Method gives true.
                        existing.Infusion = ing.Method != "Mixed";
                        x.AddIns.Add(existing);
                    }
                }

                return x;
            }
            catch (JsonException ex)
            {
                MessageBox.Show("JSON parsing error:\n" + ex.Message);
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unexpected error:\n" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Lists only the main ingredients, not the inclusions, and returns true only when the user
        /// answers Yes.
        /// </summary>
        private static bool ConfirmImport(ImportedRecipe recipe)
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine($"Recipe: {recipe.Name}");
            sb.AppendLine();
            sb.AppendLine("Ingredients:");

            foreach (var ing in recipe.Ingredients)
            {
                sb.AppendLine($"  {ing.Name} – {ing.AmountGrams} g");
            }

            sb.AppendLine();
            sb.AppendLine("Use this recipe?");

            return MessageBox.Show(sb.ToString(), "Import Recipe", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}

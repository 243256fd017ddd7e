/*
 * Defines the shapes that imported recipe JSON is read into and resolves ingredient names against
 * a known list. Resolution falls back from an exact match to fuzzy suggestions and then to a
 * manual pick from the database.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
	#region ImportedRecipe

	public class ImportedRecipe
	{
		public string Name { get; set; }
		public double BatchSizeGrams { get; set; }
		public List<ImportedIngredient> Ingredients { get; set; }
		public List<ImportedInclusion> Inclusions { get; set; }
		public string Instructions { get; set; }
	}

	public class ImportedIngredient
	{
		public string Name { get; set; }
		public double AmountGrams { get; set; }
	}

	public class ImportedInclusion
	{
		public string Name { get; set; }
		public double AmountGrams { get; set; }
		public string Method { get; set; }
		public string Note { get; set; }
	}
	#endregion

	#region IngredientMatcher

	public class IngredientMatcher
	{
		private List<Ingredient> knownIngredients;

		public IngredientMatcher(List<Ingredient> knownIngredients)
		{
			this.knownIngredients = knownIngredients;
		}

		public Ingredient Match(string name)
		{
			// The exact match ignores case, so "whole milk" finds "Whole Milk".
			var exact = knownIngredients.FirstOrDefault(i =>
				i.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

			if (exact != null) return exact;

			// Keeps up to five names that score at least 75 out of 100, and maps each one back to
			// the first ingredient with exactly that name.
			var suggestions = FuzzySharp.Process.ExtractTop(
				name, knownIngredients.Select(i => i.Name).ToList(),
				limit: 5, cutoff: 75)
				.Select(match => knownIngredients.First(i => i.Name == match.Value))
				.ToList();

			if (suggestions.Count > 0)
			{
				return SelectFuzzyIngredientForm.Apply(suggestions, name);
			}
			else
				return NotFoundIngredient(name);
		}

		private Ingredient NotFoundIngredient(string name)
		{
			MessageBox.Show(LTF.CantFindIngredientInYourDatabase + name + LTF.PleaseChooseAnIngredientReplacementFromIngredientDatabase, name);
			List<Ingredient> il = IngredientDatabaseForm.Apply(true, name, null, false);
			// Only the first chosen ingredient is used; an empty or null selection returns null,
			// which makes the importer abort.
			if (il != null && il.Count > 0)
				return il[0];
			return null;
		}
	}
	#endregion
}

/*
 * Filters completion symbols by case-insensitive name prefix. It also reorders them so that exact
 * case-insensitive name matches come first, with an optional pass that lifts the first exact
 * case-sensitive match to the top. All members are virtual.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Veldevik.Scripter.Debugger.ExpressionEvaluation.CodeCompletion;

namespace Veldevik.Scripter.Debugger.UI.Evaluation.CodeCompletion
{
    public class SymbolDisplayCollectionService
    {
        /// <summary>
        /// Lazy: ItemFilter runs only when the result is enumerated.
        /// </summary>
        public virtual IEnumerable<Symbol> GetFilteredItems(IEnumerable<Symbol> items, string searchString)
        {
            return items.Where(x => ItemFilter(x, searchString));
        }

        public virtual IEnumerable<Symbol> SortSymbols(IEnumerable<Symbol> symbols, string searchString, bool prioritizeCaseSensitiveMatch)
        {
            var list = new List<Symbol>(symbols);

            Action<int?> move = index =>
            {
                var symbol = list[index.Value];

                list.RemoveAt(index.Value);
                list.Insert(0, symbol);
            };

            // Each pass finds the first case-insensitive exact match at or after i and moves it to
            // the front. Positions before i already hold moved matches, so the loop stops after
            // the last match, and the matches end up in reverse of their original order. Example
            // with search "b": [a, B, c, b] becomes [B, a, c, b], then [b, B, a, c], and the third
            // pass finds nothing. Prefix-only matches are not moved.
            for (var i = 0;; i++)
            {
                var index = FindSymbolByName(list, i, searchString, StringComparison.OrdinalIgnoreCase);
                if (index == null)
                    break;

                move(index);
            }

            // Searches from index 0, so it finds the first ordinal match among the exact matches
            // already at the front. Example: search "B" turns [b, B, a, c] into [B, b, a, c].
            if (prioritizeCaseSensitiveMatch)
            {
                var caseSensitiveMatch = FindSymbolByName(list, 0, searchString, StringComparison.Ordinal);
                if (caseSensitiveMatch != null)
                    move(caseSensitiveMatch);
            }

            return list;
        }

        protected virtual bool ItemFilter(Symbol item, string searchString)
        {
            return item.Name.StartsWith(searchString, StringComparison.OrdinalIgnoreCase);
        }

        protected virtual int? FindSymbolByName(IList<Symbol> symbols, int startIndex, string name, StringComparison comparison)
        {
            for (var i = startIndex; i < symbols.Count; i++)
            {
                if (symbols[i].Name.Equals(name, comparison))
                    return i;
            }

            return null;
        }
    }
}

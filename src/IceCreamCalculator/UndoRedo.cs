/*
 * Keeps a linear history of Recipe snapshots and a cursor marking the current one. Add stores a
 * copy after the cursor and discards any later entries, while Undo and Redo step the cursor and
 * return copies. Check CanUndo or CanRedo first, since stepping has no bounds checks.
 */
using System;
using System.Collections.Generic;

namespace IceCreamCalculator
{
    public class UndoRedo
    {
        List<Recipe> l = new List<Recipe>();
        /// <summary>
        /// -1 means the history is empty; otherwise this is the index of the current snapshot.
        /// </summary>
        private int position = -1;
        public UndoRedo() { }
        public UndoRedo(UndoRedo u)
        {
            l.Clear();
            foreach (var ll in u.l)
            {
                l.Add(ll);
            }

            position = u.position;
        }
        public void Clear()
        {
            l.Clear();
            position = -1;
        }
        public bool CanUndo()
        {
            // Index 0 is the oldest snapshot, so there is nothing earlier to step back to.
            if (position > 0) return true;
            return false;
        }
        public bool CanRedo()
        {
            if (l.Count <= 0) return false;
            if (position < l.Count - 1) return true;
            return false;
        }
        public Recipe Undo()
        {
            position--;
            return new Recipe(l[position]);
        }
        public Recipe Redo()
        {
            position++;
            return new Recipe(l[position]);
        }
        public Recipe Get()
        {
            if (position < 0) return null;
            return l[position];
        }
        public void Add(Recipe rr)
        {
            Recipe r = new Recipe(rr);
            if (l.Count > 0)
            {
                if (position < l.Count - 1)
                {
                    // Drops the redo branch: with 4 entries and position 1, indexes 2 and 3 are
                    // removed before the new copy is appended.
                    l.RemoveRange(position + 1, l.Count - position - 1);
                }
            }
            l.Add(r);
            position = l.Count - 1;
        }
    }
}

/*
 * Checks voxel neighbour maps, keyed by voxel number with lists of neighbour numbers. Each check
 * returns a report with one localized line per problem, or an empty string when it finds none.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace IceCreamCalculator
{
    public class NeighborChecker
    {
        /// <summary>
        /// For each listed pair a -&gt; b, reports when b has no entry or when b's list lacks a. A
        /// one-way link is reported once, from the side that lists it. A duplicated entry is
        /// reported as many times as it appears.
        /// </summary>
        public static string CheckReciprocity(Dictionary<int, List<int>> neighbors)
        {
            StringBuilder discrepancies = new StringBuilder();

            foreach (var kvp in neighbors)
            {
                int voxelNumber = kvp.Key;
                List<int> voxelNeighbors = kvp.Value;

                foreach (int neighbor in voxelNeighbors)
                {
                    // Проверяем, что voxelNumber является соседом для его соседа
                    if (!neighbors.ContainsKey(neighbor) || !neighbors[neighbor].Contains(voxelNumber))
                    {
                        discrepancies.AppendLine(string.Format(Program.LocalizationManager.GetString("discrepancyDetected"), 
                            voxelNumber, neighbor, neighbor, voxelNumber));
                    }
                }
            }

            return discrepancies.ToString();
        }

        /// <summary>
        /// Only keys of before are checked, so voxels that appear only in after go unreported.
        /// </summary>
        public static string CheckConsistency(Dictionary<int, List<int>> before, Dictionary<int, List<int>> after)
        {
            StringBuilder discrepancies = new StringBuilder();

            foreach (var kvp in before)
            {
                int voxelNumber = kvp.Key;

                if (!after.ContainsKey(voxelNumber) || !AreListsEqual(before[voxelNumber], after[voxelNumber]))
                {
                    discrepancies.AppendLine(string.Format(Program.LocalizationManager.GetString("voxelNotSymmetric"),
                        voxelNumber, string.Join(Program.LocalizationManager.GetString("comma"), before[voxelNumber]), 
                        (after.ContainsKey(voxelNumber) ? string.Join(Program.LocalizationManager.GetString("comma"), after[voxelNumber]) : string.Empty)));
                }
            }

            return discrepancies.ToString();
        }

        /// <summary>
        /// Sorts both lists in place, so the caller's dictionaries keep the sorted order. The
        /// comparison ignores order but not multiplicity, so [1,2,2] and [1,1,2] differ.
        /// </summary>
        private static bool AreListsEqual(List<int> list1, List<int> list2)
        {
            if (list1.Count != list2.Count)
                return false;

            list1.Sort();
            list2.Sort();
            for (int i = 0; i < list1.Count; i++)
            {
                if (list1[i] != list2[i])
                    return false;
            }
            return true;
        }
    }
}

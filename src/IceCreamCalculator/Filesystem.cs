using System;
using System.IO;

namespace IceCreamCalculator {
    internal class Filesystem {
        public static void CopyDirectory(string sourceDirectory, string targetDirectory) {
            // Get information about the source directory
            var diSource = new DirectoryInfo(sourceDirectory);
            // Get information about the target directory
            var diTarget = new DirectoryInfo(targetDirectory);
            // Copy each file into the new directory.
            CopyDirectory(diSource, diTarget);
        }

        /// <summary>
        /// Copies the tree recursively and overwrites files that already exist in the target.
        /// </summary>
        public static void CopyDirectory(DirectoryInfo source, DirectoryInfo target) {
            // Check if the target directory exists, if not, create it.
            Directory.CreateDirectory(target.FullName);
            // Copy each file into it's new directory.
            foreach (FileInfo fi in source.GetFiles()) {
                Console.WriteLine(baa.bgt.kG()
                    , target.FullName, fi.Name);
                fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
            }
            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories()) {
                // Also works when the subdirectory already exists, so copying into an earlier copy
                // merges the two.
                DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
                CopyDirectory(diSourceSubDir, nextTargetSubDir);
            }
        }
    }
}

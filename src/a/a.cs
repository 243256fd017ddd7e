/*
 * Holds two strings and a MergeFieldFormat as public fields, with no behavior.
 */
using DALVEREX.DORROTRA.Report3;

namespace a
{
	internal class a
	{
		public string A;

		public string fxc;

		public MergeFieldFormat fxd;
	}
}

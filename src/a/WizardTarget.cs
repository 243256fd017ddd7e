namespace a
{
    // a target range of the recipe wizard: Min, Max, Important = the target weighs five times more in the score
    internal class WizardTarget
    {
        public double Min;
        public double Max;
        public bool Important;

        /// <summary>
        /// The bounds are stored as given and never reordered.
        /// </summary>
        public WizardTarget(double min, double max, bool important)
        {
            Min = min;
            Max = max;
            Important = important;
        }
    }
}

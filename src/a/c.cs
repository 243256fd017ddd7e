namespace a
{
    // a target range of the recipe wizard: A = min, a = max, gec = the target weighs five times more in the score
    internal class c
    {
        public double A;
        public double a;
        public bool gec;

        public c(double min, double max, bool important)
        {
            A = min;
            a = max;
            gec = important;
        }
    }
}

namespace DALVEREX.DORROTRA.Report3
{
    /// <summary>
    /// LabelInfo.
    /// </summary>
    public class LabelInfo
    {
        /// <summary>
        /// Name.
        /// </summary>
        public string Name;

        /// <summary>
        /// Width of the label.
        /// </summary>
        public double Width;

        /// <summary>
        /// Height of the label.
        /// </summary>
        public double Height;

        /// <summary>
        /// Space of the label.
        /// </summary>
        public double Space;

        /// <summary>
        /// Left of the label.
        /// </summary>
        public double Left;

        /// <summary>
        /// Right of the label.
        /// </summary>
        public double Right;

        /// <summary>
        /// Bottom of the label.
        /// </summary>
        public double Bottom;

        /// <summary>
        /// Top of the label.
        /// </summary>
        public double Top;

        /// <summary>
        /// Number of columns.
        /// </summary>
        public int Columns;

        /// <summary>
        /// Constructor.
        /// </summary>
        public LabelInfo(
            string name,
            double w,
            double h,
            double s,
            double l,
            double r,
            double b,
            double t,
            int cols)
        {
            // Values are stored unchecked, so zero or negative sizes and column counts pass
            // through as given.
            Name = name;
            Width = w;
            Height = h;
            Space = s;
            Left = l;
            Right = r;
            Bottom = b;
            Top = t;
            Columns = cols;
        }

        /// <summary>
        /// ToString.
        /// </summary>
        public override string ToString()
        {
            // Returns Name as stored, so a null Name gives null here.
            return Name;
        }

        /// <summary>
        /// Builds one record of all nine fields, in the same order as the constructor parameters
        /// and joined by the field separator, so reordering these terms changes the record layout.
        /// </summary>
        internal string A()
        {
            // InvariantCulture keeps the number text the same under any current culture, so 2.5 is
            // never written as "2,5". Columns is an int, so it skips the number format.
            return Name + StringTable.Strings.FieldSeparator() +
                Width.ToString(StringTable.Strings.NumberFormat(), System.Globalization.CultureInfo.InvariantCulture) + StringTable.Strings.FieldSeparator() +
                Height.ToString(StringTable.Strings.NumberFormat(), System.Globalization.CultureInfo.InvariantCulture) + StringTable.Strings.FieldSeparator() +
                Space.ToString(StringTable.Strings.NumberFormat(), System.Globalization.CultureInfo.InvariantCulture) + StringTable.Strings.FieldSeparator() +
                Left.ToString(StringTable.Strings.NumberFormat(), System.Globalization.CultureInfo.InvariantCulture) + StringTable.Strings.FieldSeparator() +
                Right.ToString(StringTable.Strings.NumberFormat(), System.Globalization.CultureInfo.InvariantCulture) + StringTable.Strings.FieldSeparator() +
                Bottom.ToString(StringTable.Strings.NumberFormat(), System.Globalization.CultureInfo.InvariantCulture) + StringTable.Strings.FieldSeparator() +
                Top.ToString(StringTable.Strings.NumberFormat(), System.Globalization.CultureInfo.InvariantCulture) + StringTable.Strings.FieldSeparator() +
                Columns.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

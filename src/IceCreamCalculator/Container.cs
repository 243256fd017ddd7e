/*
 * Describes a container's shape, size, material, top and bottom type. The first constructor
 * describes a rectangular box. The second describes a cylinder by its diameter, with Box set
 * false.
 */
namespace IceCreamCalculator
{
    public class Container
    {
        /// <summary>
        /// Stays 0 for a box, since only the diameter constructor assigns it.
        /// </summary>
        private readonly double diameter;
        private readonly double ysize;
        private readonly double xsize;
        private readonly double height;
        private readonly string material; // Added material property
        private readonly bool openTop; // New parameter
        private readonly string bottomType; // New parameter

        public double Diameter => diameter;

        public double YSize => ysize;

        public double XSize => xsize;

        public double Height => height;

        public string Material => material; // Getter for material property

        public bool OpenTop => openTop; // Getter for openTop property

        public string BottomType => bottomType; // Getter for bottomType property

        /// <summary>
        /// Set true by the box constructor and false by the diameter constructor.
        /// </summary>
        public bool Box = true;


        // Constructor
        public Container(double xsize, double ysize, double height, string material, bool openTop = true, string bottomType = "solid")
        {
            this.ysize = ysize;
            this.xsize = xsize;
            this.height = height;
            this.material = material;
            this.openTop = openTop;
            this.bottomType = bottomType;
            this.Box = true;
        }

        // alt constructor
        public Container(double diameter, double height, string material, bool openTop = true, string bottomType = "solid")
        {
            this.diameter = diameter;
            // Diameter reads the field assigned just above, so this line must follow it. Both side
            // sizes become the diameter, e.g. 0.2 gives XSize = YSize = 0.2.
            this.ysize = xsize=Diameter;
            this.height = height;
            this.material = material;
            this.openTop = openTop;
            this.bottomType = bottomType;
            this.Box = false;
        }

    }
}

namespace IceCreamCalculator
{
    // a purchase (ProductItem, a row of BuyDB) used in a production: table Tracks, read into AppData.tracks
    public class Track
    {
        public int ID = -1;
        public int ProductionId = -1;
        public int ProductItem = -1;
    }
}

namespace BririTor.Common.DataModel
{
    /// <summary>
    /// A motion-detection region in whole pixels, as an LNVR server stores it.
    /// </summary>
    public class Rectangle
    {
        public int Left { get; set; }

        public int Top { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}

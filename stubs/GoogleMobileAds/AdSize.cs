// Stand-in for the Google Mobile Ads Unity plug-in: AdSize, a banner view's size in points.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public static readonly AdSize MediumRectangle = new AdSize(300, 250);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public override string ToString()
        {
            return Width + "x" + Height;
        }
    }
}

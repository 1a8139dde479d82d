/*
 * Holds one reference display's width and height and the ScreenSize class that a device reaching
 * those dimensions is given.
 */
namespace ElvoRo.MarkupExtension
{
    public class Display
    {
        public Display(int width, int height, ScreenSize screenSize)
        {
            ScreenSize = screenSize;
            Width = width;
            Height = height;
        }

        public ScreenSize ScreenSize { get; set; }

        public int Width { get; }

        public int Height { get; }
    }
}

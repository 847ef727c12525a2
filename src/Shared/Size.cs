/*
 * Holds a mutable integer width and height, passed to size-change handlers.
 */
namespace Shared
{
    public class Size
    {
        public Size(int width, int height)
        {
            Width = width;
            Height = height;
        }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}

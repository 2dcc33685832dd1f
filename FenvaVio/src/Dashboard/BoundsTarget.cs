/*
 * What a ResizableFrame tells the bounds it gives its element: the left, top, width and height, as
 * plain numbers.
 */
namespace Dashboard
{
    public interface BoundsTarget
    {
        void SetLeft(double value);
        void SetTop(double value);
        void SetWidth(double value);
        void SetHeight(double value);
    }
}

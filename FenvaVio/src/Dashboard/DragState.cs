/*
 * Where a resize or move drag started: whether it is on, the pointer position and the bounds at
 * the press. A struct, since some windows start it as default(DragState).
 */
namespace Dashboard
{
    public struct DragState
    {
        private bool dragging;

        private double startX, startY, startWidth, startHeight, startLeft, startTop;

        public void SetDragging(bool value) { dragging = value; }
        public bool IsDragging() { return dragging; }
        public void SetStartX(double value) { startX = value; }
        public double GetStartX() { return startX; }
        public void SetStartY(double value) { startY = value; }
        public double GetStartY() { return startY; }
        public void SetStartWidth(double value) { startWidth = value; }
        public double GetStartWidth() { return startWidth; }
        public void SetStartHeight(double value) { startHeight = value; }
        public double GetStartHeight() { return startHeight; }
        public void SetStartLeft(double value) { startLeft = value; }
        public double GetStartLeft() { return startLeft; }
        public void SetStartTop(double value) { startTop = value; }
        public double GetStartTop() { return startTop; }
    }
}

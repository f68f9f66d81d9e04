// Replaces NGUI's UIWidget (written for this project from its callers): a rectangle with a depth, a size,
// a pivot and a color. Nothing is drawn; the values are kept for the code that reads them.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Pivot pivot = Pivot.Center;
    public int depth;
    public int width = 100;
    public int height = 100;
    public Color color = Color.white;

    public override float alpha { get => color.a; set => color.a = value; }

    public virtual Material material { get; set; }

    public override Vector3[] worldCorners
    {
        get
        {
            Vector2 po = NGUIMath.GetPivotOffset(pivot);
            float x0 = -po.x * width, y0 = -po.y * height;
            return Corners(x0, y0, x0 + width, y0 + height);
        }
    }

    /// <summary>Sizes the widget to its content's pixels: there are no pixels here, so the size stays.</summary>
    public virtual void MakePixelPerfect() { }
}

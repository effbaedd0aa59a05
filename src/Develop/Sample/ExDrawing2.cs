using System.Drawing;

namespace TorsaRen.Develop.Sample
{
    /// <summary>
    /// 绘图横向扩展类之二
    /// 本类主要是单纯地使用GDI+
    /// 方法名命名规则:
    /// 描述 + 方法属性
    /// 如：绘制Bezier线条方法  DrawBezierLine
    /// 如: 绘制十字框方法      DrawCrossCrutange 
    /// </summary>
    class ExDrawing2
    {
        /// <summary>
        /// 矩形包含关系
        /// </summary>
        /// <param name="aRect"></param>
        /// <param name="aLocation"></param>
        /// <returns></returns>
        public static bool Contains(Rectangle aRect, Point aLocation)
        {
            // Edges are inclusive: a point on Right or Bottom counts as inside, though
            // Rectangle.Contains would exclude it.
            return aLocation.X >= aRect.Left && aLocation.X <= aRect.Right && aLocation.Y >= aRect.Top && aLocation.Y <= aRect.Bottom;
        }



        /// <summary>
        /// 矩形是否相交
        /// </summary>
        /// <param name="RectA"></param>
        /// <param name="RectB"></param>
        /// <returns></returns>
        public static bool Overlap(Rectangle RectA, Rectangle RectB)
        {
            // The spans overlap on both axes, so a cross shape, where neither holds a corner of the
            // other, overlaps too; as in Contains, edges are inclusive, so rectangles that only
            // touch along an edge return true.
            return RectA.Left <= RectB.Right && RectB.Left <= RectA.Right && RectA.Top <= RectB.Bottom && RectB.Top <= RectA.Bottom;
        }


        /// <summary>
        /// 矩形化修正点
        /// 在某些情况下，矩形的修改需要修正Begin,End额顺序。
        /// 从而产生错误。
        /// 一般情况下在修改 矩形的角点的功能实现上需要调用。
        /// </summary>
        /// <param name="beginLocation">起点</param>
        /// <param name="EndLocation">终点</param>
        public static Rectangle AlignRect(Point beginLocation, Point EndLocation)
        {
            // Swapping per axis lets a drag in any direction give a positive size, e.g. (10,50) to
            // (30,20) gives X 10, Y 20, width 20, height 30.
            if (beginLocation.X > EndLocation.X)
            {
                int temp = beginLocation.X;
                beginLocation.X = EndLocation.X;
                EndLocation.X = temp;
            }
            if (beginLocation.Y > EndLocation.Y)
            {
                int temp = beginLocation.Y;
                beginLocation.Y = EndLocation.Y;
                EndLocation.Y = temp;
            }
            return new Rectangle(beginLocation.X, beginLocation.Y, EndLocation.X - beginLocation.X, EndLocation.Y - beginLocation.Y);
        }

        /// <summary>
        /// 用此方法绘制画图时的拖拉的矩形
        /// 开始点和鼠标按下的地方的终点对应
        /// </summary>
        /// <param name="gf"></param>
        /// <param name="rect"></param>
        public static void XorDrawRect(Graphics gf, Rectangle rect)
        {
        }


    }
}

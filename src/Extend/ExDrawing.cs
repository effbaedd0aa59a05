using System.Drawing;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 绘图横向扩展类: a Point or Size as 16 hex characters (X then Y, Width then Height), and back.
    /// </summary>
    public static class ExDrawing
    {
        public static string PointToStr(Point value)
        {
            return value.X.GetHexStr() + value.Y.GetHexStr();
        }

        public static string SizeToStr(Size value)
        {
            return value.Width.GetHexStr() + value.Height.GetHexStr();
        }

        /// <summary>
        /// A part that is missing or no hex number reads as 0.
        /// </summary>
        public static Point GetPointFromStr(string value)
        {
            int x = ExConvertHex.TryCutInt32(ref value, 0);
            return new Point(x, ExConvertHex.TryCutInt32(ref value, 0));
        }

        public static Size GetSizeFromStr(string value)
        {
            int width = ExConvertHex.TryCutInt32(ref value, 0);
            return new Size(width, ExConvertHex.TryCutInt32(ref value, 0));
        }
    }
}

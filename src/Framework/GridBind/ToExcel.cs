namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// Writes a table as an .xls file that Excel opens: an HTML table with Excel's XML namespace,
    /// in UTF-8.
    /// </summary>
    public static class ToExcel
    {
        public static void ArrayToExcel(string[,] data, string fileName)
        {
            System.Text.StringBuilder SB = new System.Text.StringBuilder();
            SB.Append("<html xmlns:x=\"urn:schemas-microsoft-com:office:excel\"><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head><body><table>");
            for (int i = 0; i < data.GetLength(0); i++)
            {
                SB.Append("<tr>");
                for (int j = 0; j < data.GetLength(1); j++)
                {
                    SB.Append("<td style=\"mso-number-format:'\\@'\">").Append((data[i, j] ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;")).Append("</td>");
                }
                SB.Append("</tr>");
            }
            SB.Append("</table></body></html>");
            System.IO.File.WriteAllText(fileName, SB.ToString(), System.Text.Encoding.UTF8);
        }
    }
}

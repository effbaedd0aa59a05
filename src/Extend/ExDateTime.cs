/*
 * Static date helpers: calendar boundaries from a given date (week Sunday to Saturday, month,
 * year), a Chinese weekday label, an age in whole years, a fixed-width digit string, and a
 * range-checked assignment to a WinForms DateTimePicker. The last-of-week and last-of-month
 * helpers first call their first-of counterparts and then shift from there. The week and month
 * helpers keep the time of day, while the year helpers return midnight.
 */
using System;
using System.Windows.Forms;
using System.Web;

namespace TorsaRen.Extend
{
    public static class ExDateTime
    {
        /// <summary>
        /// 数据库中最小的日期时间
        /// </summary>
        public static DateTime cDBDefaultDateTime = new DateTime(1753, 01, 01, 00, 00, 00);

        #region 转为大写数字

        /// <summary>
        /// Indexed by the DayOfWeek integer value, where Sunday is 0, so the array must start with
        /// Sunday.
        /// </summary>
        private static string[] DayOfWeekToChieseArr = new string[7] { "日", "一", "二", "三", "四", "五", "六" };

        /// <summary>
        /// 将星期几转为中文星期几
        /// </summary>
        /// <param name="firstStr"></param>
        public static string DayOfWeekToChiese(DayOfWeek week, string firstStr)
        {
            return firstStr + DayOfWeekToChieseArr[(int)week];
        }

        #endregion
        #region 日期时间扩展函数
        /// <summary>
        /// 获取本周的第一天(星期天开始)
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static DateTime getFirstDateOfWeek(DateTime dt)
        {
            // DayOfWeek counts Sunday as 0, so a Wednesday (3) moves back three days to the
            // preceding Sunday.
            return dt.AddDays(0 - (int)dt.DayOfWeek);
        }

        /// <summary>
        /// 获取本周的最后一天(星期六结束)
        /// </summary>
        public static DateTime getLastDateOfWeek(DateTime dt)
        {
            return getFirstDateOfWeek(dt).AddDays(6);
        }

        public static DateTime getFirstDateOfMonth(DateTime dt)
        {
            // Moving back Day-1 days lands on day 1; for example, the 17th minus 16 days is the
            // 1st.
            return dt.AddDays(1 - dt.Day);
        }

        public static DateTime getLastDateOfMonth(DateTime dt)
        {
            DateTime FirstDateOfMonth = getFirstDateOfMonth(dt);
            // Adding a month to day 1 and stepping back one day gives the real last day, such as
            // 28 or 29 for February, whatever day the input falls on.
            return FirstDateOfMonth.AddMonths(1).AddDays(-1);
        }

        public static DateTime getFirstDateOfYear(DateTime dt)
        {
            return new DateTime(dt.Year, 1, 1);
        }

        public static DateTime getLastDateOfYear(DateTime dt)
        {
            return new DateTime(dt.Year, 12, 31);
        }

        /// <summary>
        /// 根据出生日期计算周岁
        /// </summary>
        /// <param name="birthday"></param>
        /// <returns></returns>
        private static int GetAge(DateTime birthday)
        {
            DateTime nowDay = DateTime.Now;
            // Subtracts one when this year's birthday is still ahead; for someone born on 20 May,
            // on 19 May the year difference drops by one.
            int age = nowDay.Year - birthday.Year - (nowDay.Month < birthday.Month || (nowDay.Month == birthday.Month && nowDay.Day < birthday.Day) ? 1 : 0);
            return age;
        }

        /// <summary>
        /// 日期时间转化为统一长度字符串
        /// 超出部分自动截断
        /// </summary>
        /// <param name="dt">日期时间</param>
        /// <param name="node">1-7:年月日时分秒毫秒</param>
        /// <param name="DTSplitSign">日期和时间中间分隔符</param>
        /// <returns></returns>
        public static string DateTimeToUniformStr(DateTime dt, int node, string DTSplitSign)
        {
            // Each part is added once node reaches its level, so node 3 gives year, month and day
            // only. Node 4 adds the first separator and the hour, and node 7 adds the second
            // separator and milliseconds at width 4.
            return
                /*年*/
                (node >= 1 ? ExString.ToUniformString(dt.Year, 2, '0') : "") +
                /*月*/
                (node >= 2 ? ExString.ToUniformString(dt.Month, 2, '0') : "") +
                /*日*/
                (node >= 3 ? ExString.ToUniformString(dt.Day, 2, '0') : "") +
                /*中间分隔符*/
                (node >= 4 && !ExString.IsNullOrEmpty(DTSplitSign) ? DTSplitSign : "") +
                /*小时*/
                (node >= 4 ? ExString.ToUniformString(dt.Hour, 2, '0') : "") +
                /*分钟*/
                (node >= 5 ? ExString.ToUniformString(dt.Minute, 2, '0') : "") +
                /*秒*/
                (node >= 6 ? ExString.ToUniformString(dt.Second, 2, '0') : "") +
                /*中间分隔符*/
                (node >= 7 && !ExString.IsNullOrEmpty(DTSplitSign) ? DTSplitSign : "") +
                /*毫秒*/
                (node >= 7 ? ExString.ToUniformString(dt.Millisecond, 4, '0') : "");
        }
        #endregion

        public static void SetDateTimePickerValue(DateTimePicker dateTimePicker, DateTime value)
        {
            // Assigning a value outside MinDate..MaxDate to DateTimePicker.Value throws
            // ArgumentOutOfRangeException, so such values are replaced by MinDate instead.
            if (value < dateTimePicker.MinDate || value > dateTimePicker.MaxDate)
            {
                dateTimePicker.Value = dateTimePicker.MinDate;
                return;
            }
            dateTimePicker.Value = value;
        }
    }
}

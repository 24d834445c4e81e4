/*
 * Converts elapsed times in milliseconds to and from OLE Automation dates, and to and from a
 * "0d:HH:mm:ss:fff" text form. Every msec-to-date path goes through GetDateTime. It splits the
 * value into hours, minutes, seconds and a sub-second part and parses them as a time of day, so
 * whole days are dropped and the date part comes from the current date. oaDateToMsec undoes this
 * by subtracting midnight of the current date, parsed the same way, which leaves only the time of
 * day.
 */
using System;
using System.Collections.Generic;

namespace FFTAnalysis
{
    /// <summary>
    /// 日付変換に関する計算
    /// </summary>
    internal static class DateTimeConverter
    {
        /// <summary>
        /// msecをOADateに変換
        /// </summary>
        public static double msecToOADate(double time)
        {
            System.DateTime dateTime = GetDateTime(time);
            return dateTime.ToOADate();
        }

        /// <summary>
        /// msecをOADateに変換
        /// </summary>
        public static double[] msecToOADate(double[] time)
        {
            // The result has the same length and order as the input, and an empty input gives an
            // empty array.
            double[] oadate = new double[time.Length];
            for (int i = 0; i < time.Length; i++)
            {
                System.DateTime dateTime = GetDateTime(time[i]);
                oadate[i] = dateTime.ToOADate();
            }
            return oadate;
        }

        /// <summary>
        /// msecをOADateに変換
        /// </summary>
        public static List<double> msecToOADate(List<double> time)
        {
            List<double> oadate = new List<double>();
            for (int i = 0; i < time.Count; i++)
            {
                System.DateTime dateTime = GetDateTime(time[i]);
                oadate.Add(dateTime.ToOADate());
            }
            return oadate;
        }

        /// <summary>
        /// OADateをmsecDateに変換
        /// </summary>
        public static double oaDateToMsec(double oaDate)
        {
            System.DateTime time = System.DateTime.FromOADate(oaDate);
            // Midnight of the current date, built with the same parse as GetDateTime, so the
            // difference below is the time of day in milliseconds.
            System.DateTime initTime = System.DateTime.ParseExact("00:00:00:00000", "HH':'mm':'ss':'fffff"
                                                                    , System.Globalization.DateTimeFormatInfo.InvariantInfo);
            return (time - initTime).TotalMilliseconds;
        }

        /// <summary>
        /// msecをOADate形式の文字列に変換
        /// </summary>
        public static string msecToOADateString(double time)
        {
            System.DateTime dateTime = GetDateTime(time);
            // The leading "0d:" is literal text that matches the pattern oaDateStringToMsec
            // expects; days never appear because GetDateTime has already dropped them.
            return String.Format("0d:{0:D2}:{1:D2}:{2:D2}:{3:D3}", dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond);
        }

        /// <summary>
        /// OADate形式の文字列をmsecに変換
        /// </summary>
        public static double oaDateStringToMsec(string oaDateStr)
        {
            System.DateTime dateTime;
            if (System.DateTime.TryParseExact(oaDateStr, new string[] { "'0d:'HH':'mm':'ss':'fff" }
                                            , System.Globalization.DateTimeFormatInfo.InvariantInfo
                                            , System.Globalization.DateTimeStyles.None, out dateTime))
            {
                // Rebuilds milliseconds from the parsed fields, e.g. "0d:01:02:03:456" gives 456 +
                // 3000 + 120000 + 3600000 = 3723456.
                return dateTime.Millisecond + dateTime.Second * 1000.0 + dateTime.Minute * 60.0 * 1000.0 + dateTime.Hour * 60.0 * 60.0 * 1000.0;
            }
            else
            {
                // Text that does not match the pattern yields NaN instead of throwing.
                return double.NaN;
            }
        }

        /// <summary>
        /// msecをDateTime型に変換
        /// </summary>
        private static System.DateTime GetDateTime(double time)
        {
            // NaN and negative inputs are treated as zero, so they map to midnight.
            if (double.IsNaN(time) || time < 0) time = 0;

            // Each field is the total truncated to that unit minus the larger units already taken;
            // e.g. 3723456 ms gives day 0, hour 1, minute 2 and second 3.
            int day = (int)(time / 24.0 / 60.0 / 60.0 / 1000.0);
            int hour = (int)(time / 60.0 / 60.0 / 1000.0) - day * 24;
            int minute = (int)(time / 60.0 / 1000.0) - day * 24 * 60 - hour * 60;
            int second = (int)(time / 1000.0) - day * 24 * 60 * 60 - hour * 60 * 60 - minute * 60;
            // The leftover milliseconds times 100 fill the five-digit fffff fraction: 456 ms
            // becomes 45600, i.e. 0.45600 s, and any fractional leftover keeps two more digits.
            int milliSecond = (int)((time - day * 24 * 60 * 60 * 1000 - hour * 60 * 60 * 1000 - minute * 60 * 1000 - second * 1000) * 100);

            // Whole days are subtracted above, which keeps hour below 24 so the text parses as a
            // time of day.
            string timeStr = hour.ToString("D2") + ":"
                        + minute.ToString("D2") + ":"
                        + second.ToString("D2") + ":"
                        + milliSecond.ToString("D5");
            System.DateTime dateTime = System.DateTime.ParseExact(timeStr, "HH':'mm':'ss':'fffff", System.Globalization.DateTimeFormatInfo.InvariantInfo);

            return dateTime;
        }
    }
}

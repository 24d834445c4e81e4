/*
 * Converts millisecond time offsets to and from OLE Automation date numbers and a
 * "0d:HH:mm:ss:fff" text form. Every millisecond-to-date path goes through GetDateTime, which
 * keeps only the time within one day, so whole days are lost on the way out. The reverse path in
 * oaDateToMsec keeps days.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MultiChBurstAnalysis
{
    static class DateTimeConverter
    {
        public static double msecToOADate(double time)
        {
            return GetDateTime(time).ToOADate();
        }

        public static double[] msecToOADate(double[] time)
        {
            double[] dates = new double[time.Length];
            for (int i = 0; i < time.Length; i++)
            {
                dates[i] = GetDateTime(time[i]).ToOADate();
            }
            return dates;
        }

        public static List<double> msecToOADate(List<double> time)
        {
            List<double> dates = new List<double>();
            for (int i = 0; i < time.Count; i++)
            {
                dates.Add(GetDateTime(time[i]).ToOADate());
            }
            return dates;
        }

        public static double oaDateToMsec(double oaDate)
        {
            DateTime myDate = DateTime.FromOADate(oaDate);
            DateTime zeroDate = DateTime.FromOADate(0);
            // Counting from OA date 0 keeps whole days, so an OA value of 1.5 gives 129600000 ms.
            return (myDate - zeroDate).TotalMilliseconds;
        }

        public static string msecToOADateString(double time)
        {
            DateTime date = GetDateTime(time);
            // The day part is written as a fixed "0d" because GetDateTime has already dropped
            // days; D3 pads milliseconds to three digits, e.g. 01:02:03:045.
            return string.Format("0d:{0:D2}:{1:D2}:{2:D2}:{3:D3}", date.Hour, date.Minute, date.Second, date.Millisecond);
        }

        public static double oaDateStringToMsec(string oaDateStr)
        {
            // Accepts only the exact layout written by msecToOADateString; any other text makes
            // ParseExact throw a FormatException.
            DateTime myDate = DateTime.ParseExact(oaDateStr, "'0d:'HH':'mm':'ss':'fff", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            return myDate.Millisecond + (myDate.Second * 1000) + (myDate.Minute * 60 * 1000) + (myDate.Hour * 60 * 60 * 1000);
        }

        private static DateTime GetDateTime(double time)
        {
            if (double.IsNaN(time)) time = 0; // If time is not a number it will not parse correctly.

            // Splits the total by subtracting each larger unit, e.g. 90061500 ms gives 1 day, 1
            // hour, 1 minute, 1 second and 500 ms left.
            int days = (int)(time / (24 * 60 * 60 * 1000));
            int hours = (int)(time / (60 * 60 * 1000)) - (days * 24);
            int minutes = (int)(time / (60 * 1000)) - (days * 24 * 60) - (hours * 60);
            int seconds = (int)(time / (1000)) - (days * 24 * 60 * 60) - (hours * 60 * 60) - (minutes * 60);
            // Leftover milliseconds times 100 become a five-digit fraction of a second, keeping
            // hundredths of a millisecond: 500 ms gives 50000, read by fffff as 0.50000 s.
            int ms = (int)((time - (days * 24 * 60 * 60 * 1000) - (hours * 60 * 60 * 1000) - (minutes * 60 * 1000) - (seconds * 1000)) * 100);

            string dateStr = hours.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2") + ":" + ms.ToString("D5");
            // Days are absent from the string, so the result holds only the time of day on a
            // default date.
            DateTime myDate = DateTime.ParseExact(dateStr, "HH':'mm':'ss':'fffff", System.Globalization.DateTimeFormatInfo.InvariantInfo, DateTimeStyles.NoCurrentDateDefault);
            return myDate;
        }
    }
}

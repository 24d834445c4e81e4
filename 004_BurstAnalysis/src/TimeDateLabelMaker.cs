/*
 * Converts times in milliseconds into DateTime and OLE Automation date values, and turns OA date
 * fractions back into "0d:hh:mm:ss:mmm" strings. GetDateTime builds a time-of-day string that
 * ParseExact places on the current date, then adds whole days. ChangeMsToOADate subtracts the
 * parsed midnight, so it yields a pure offset in days, while GetOADateFrom(List) and
 * GetOADateForSpikeEvent keep the current date in their results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Burst_Analysis
{
    class TimeDateLabelMaker
    {
        public List<double> GetOADateFrom(List<double> time)
        {
            List<double> oADateList = new List<double>();
            for (int i = 0; i < time.Count; i++)
            {
                oADateList.Add(GetDateTime(time[i]).ToOADate());
            }
            return oADateList;
        }

        public double[] GetOADateFrom(double[] time)
        {
            double[] oADate = new double[time.Length];
            for (int i = 0; i < time.Length; i++)
            {
                oADate[i] = ChangeMsToOADate(time[i]);
            }
            return oADate;
        }

        public double[] GetOADateForSpikeEvent(double[] time)
        {
            double[] oADate = new double[time.Length];
            for (int i = 0; i < time.Length; i++)
            {
                oADate[i] = GetDateTime(time[i]).ToOADate();
            }
            return oADate;
        }

        public double ChangeMsToOADate(double time)
        {
            // double.Equals treats NaN as equal to NaN, so NaN inputs pass through unchanged.
            if (time.Equals(double.NaN))
            {
                return double.NaN;
            }
            // Time-only parsing gives midnight of the current date, the same base that GetDateTime
            // uses, so the subtraction leaves only the offset; for example, 3723456.5 ms gives
            // about 0.04309 days.
            DateTime startTime = DateTime.ParseExact("00:00:00:00000", "HH':'mm':'ss':'fffff",
                         DateTimeFormatInfo.InvariantInfo);
            return GetDateTime(time).ToOADate() - startTime.ToOADate();
        }

        /// <summary>
        /// Keeps only the fraction of a day, so the day field is always printed as 0; for example,
        /// 0.5 gives "0d:12:00:00:000".
        /// </summary>
        public string OADateToDateString(double oaDate)
        {
            double oaData = oaDate;
            oaData -= (int)oaDate;
            int hours = (int)(oaData * 24.0);
            int minutes = (int)(((oaData * 24.0) - hours) * 60.0);
            int seconds = (int)((((oaData * 24.0) - hours) * 60.0 - minutes) * 60.0);
            int milliseconds = (int)(((((oaData * 24.0) - hours) * 60.0 - minutes) * 60.0 - seconds) * 1000.0);
            string dateString = string.Format("{0}d:{1:D2}:{2:D2}:{3:D2}:{4:D3}", 0, hours, minutes, seconds, milliseconds);
            return dateString;
        }

        public DateTime GetDateTime(double time)
        {
            string sTime = null;
            int day = (int)(time / 1000.0 / 60.0 / 60.0 / 24.0);
            int hour = (int)(time / 1000.0 / 60.0 / 60.0) - day * 24;
            int minutes = (int)(time / 1000.0 / 60.0) - day * 24 * 60 - hour * 60;
            int seconds = (int)(time / 1000.0) - day * 24 * 60 * 60 - hour * 60 * 60 - minutes * 60;
            // The remainder in ms is multiplied by 100 to give units of 10 microseconds, matching
            // the five-digit "fffff" field; 3723456.5 ms splits into 1 h, 2 min, 3 s and 456.5 ms,
            // giving 45650 and the string "01:02:03:45650".
            int milliseconds = (int)((time - day * 24 * 60 * 60 * 1000 - hour * 60 * 60 * 1000 - minutes * 60 * 1000 - seconds * 1000) * 100.0);
            sTime = hour.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2") + ":" + milliseconds.ToString("D5");
            DateTime dateAndTime = DateTime.ParseExact(sTime, "HH':'mm':'ss':'fffff", DateTimeFormatInfo.InvariantInfo);
            // Whole days are added after parsing because the "HH" field cannot hold more than 23
            // hours.
            return dateAndTime.AddDays(day);
        }
    }
}

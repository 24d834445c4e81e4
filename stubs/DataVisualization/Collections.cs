// Stand-in for the MS Chart control (System.Windows.Forms.DataVisualization.Charting) for Mono:
// the chart's collections (series, chart areas, legends, titles, named images, data points,
// custom labels). Named lookups: the string indexer throws when the name is missing, FindByName returns null.
using System.Collections;
using System.Collections.Generic;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class SeriesCollection
    {
        internal readonly List<Series> Items = new List<Series>();
        private readonly Chart _chart;

        internal SeriesCollection(Chart chart)
        {
            _chart = chart;
        }

        public int Count { get { return Items.Count; } }
        public Series this[int index] { get { return Items[index]; } }

        public Series this[string name]
        {
            get
            {
                Series series = FindByName(name);
                if (series == null)
                {
                    throw new ArgumentException("A series named '" + name + "' could not be found in the SeriesCollection.");
                }
                return series;
            }
        }

        public void Add(Series item)
        {
            if (string.IsNullOrEmpty(item.Name))
            {
                item.Name = NextName("Series", Count, n => FindByName(n) != null);
            }
            if (FindByName(item.Name) != null)
            {
                throw new ArgumentException("A series named '" + item.Name + "' already exists in the SeriesCollection.");
            }
            item.Owner = _chart;
            Items.Add(item);
            _chart.Changed();
        }

        public bool Remove(Series item)
        {
            bool removed = item != null && Items.Remove(item);
            if (removed)
            {
                item.Owner = null;
                _chart.Changed();
            }
            return removed;
        }

        public void Clear()
        {
            foreach (Series series in Items)
            {
                series.Owner = null;
            }
            Items.Clear();
            _chart.Changed();
        }

        public Series FindByName(string name)
        {
            return Items.Find(s => s.Name == name);
        }

        // "Series1", "ChartArea2", ...: the first free name after the current count.
        internal static string NextName(string prefix, int count, Func<string, bool> isTaken)
        {
            int number = count + 1;
            while (isTaken(prefix + number))
            {
                number++;
            }
            return prefix + number;
        }
    }

    public class ChartAreaCollection
    {
        internal readonly List<ChartArea> Items = new List<ChartArea>();
        private readonly Chart _chart;

        internal ChartAreaCollection(Chart chart)
        {
            _chart = chart;
        }

        public int Count { get { return Items.Count; } }
        public ChartArea this[int index] { get { return Items[index]; } }

        public ChartArea this[string name]
        {
            get
            {
                ChartArea area = FindByName(name);
                if (area == null)
                {
                    throw new ArgumentException("A chart element with the name '" + name + "' could not be found in the 'ChartAreaCollection'.");
                }
                return area;
            }
        }

        public void Add(ChartArea item)
        {
            if (string.IsNullOrEmpty(item.Name))
            {
                item.Name = SeriesCollection.NextName("ChartArea", Count, n => FindByName(n) != null);
            }
            if (FindByName(item.Name) != null)
            {
                throw new ArgumentException("A chart area named '" + item.Name + "' already exists in the ChartAreaCollection.");
            }
            item.Owner = _chart;
            Items.Add(item);
            _chart.Changed();
        }

        public void Clear()
        {
            foreach (ChartArea area in Items)
            {
                area.Owner = null;
            }
            Items.Clear();
            _chart.Changed();
        }

        internal ChartArea FindByName(string name)
        {
            return Items.Find(a => a.Name == name);
        }
    }

    public class LegendCollection
    {
        internal readonly List<Legend> Items = new List<Legend>();
        private readonly Chart _chart;

        internal LegendCollection(Chart chart)
        {
            _chart = chart;
        }

        public void Add(Legend item)
        {
            if (string.IsNullOrEmpty(item.Name))
            {
                item.Name = SeriesCollection.NextName("Legend", Items.Count, n => Items.Exists(l => l.Name == n));
            }
            // No duplicate-name check here, unlike MS Chart, which throws ArgumentException when a
            // legend's name is already taken.
            Items.Add(item);
            _chart.Changed();
        }

        public void Clear()
        {
            Items.Clear();
            _chart.Changed();
        }
    }

    public class TitleCollection
    {
        internal readonly List<Title> Items = new List<Title>();
        private readonly Chart _chart;

        internal TitleCollection(Chart chart)
        {
            _chart = chart;
        }

        public Title this[int index] { get { return Items[index]; } }

        public Title Add(string name)
        {
            // The name argument is ignored here, while MS Chart's Add(string) gives the new title
            // that name.
            Title title = new Title("");
            Items.Add(title);
            _chart.Changed();
            return title;
        }

        public void Clear()
        {
            Items.Clear();
            _chart.Changed();
        }
    }

    public class NamedImagesCollection
    {
        internal readonly List<NamedImage> Items = new List<NamedImage>();
        private readonly Chart _chart;

        internal NamedImagesCollection(Chart chart)
        {
            _chart = chart;
        }

        public NamedImage this[int index] { get { return Items[index]; } }

        public void Add(NamedImage item)
        {
            // Neither the name nor duplicates are checked here; MS Chart throws ArgumentException
            // for a named image whose name is already in the collection.
            Items.Add(item);
            _chart.Changed();
        }

        public void Clear()
        {
            Items.Clear();
            _chart.Changed();
        }

        internal NamedImage FindByName(string name)
        {
            return Items.Find(i => i.Name == name);
        }
    }

    public class DataPointCollection
    {
        internal readonly List<DataPoint> Items = new List<DataPoint>();
        private readonly Series _series;

        internal DataPointCollection(Series series)
        {
            _series = series;
        }

        public int Count { get { return Items.Count; } }
        public DataPoint this[int index] { get { return Items[index]; } }

        public void Add(DataPoint item)
        {
            item.Owner = _series;
            Items.Add(item);
            Chart.Touch(_series);
        }

        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
            return Items.Count - 1;
        }

        public int AddXY(object xValue, params object[] yValue)
        {
            double[] yValues = new double[yValue.Length];
            for (int i = 0; i < yValue.Length; i++)
            {
                yValues[i] = ToDouble(yValue[i]);
            }
            Add(new DataPoint(ToDouble(xValue), yValues));
            return Items.Count - 1;
        }

        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            Items.Clear();
            List<object> xs = new List<object>();
            foreach (object x in xValue)
            {
                xs.Add(x);
            }
            List<List<object>> ys = new List<List<object>>();
            foreach (IEnumerable values in yValues)
            {
                List<object> list = new List<object>();
                foreach (object y in values)
                {
                    list.Add(y);
                }
                ys.Add(list);
            }
            for (int i = 0; i < xs.Count; i++)
            {
                double[] point = new double[ys.Count];
                for (int j = 0; j < ys.Count; j++)
                {
                    point[j] = i < ys[j].Count ? ToDouble(ys[j][i]) : double.NaN;
                }
                DataPoint dataPoint = new DataPoint(ToDouble(xs[i]), point);
                dataPoint.Owner = _series;
                Items.Add(dataPoint);
            }
            Chart.Touch(_series);
        }

        public void Clear()
        {
            Items.Clear();
            Chart.Touch(_series);
        }

        private static double ToDouble(object value)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToOADate();
            }
            return Convert.ToDouble(value);
        }
    }

    internal class CustomLabel
    {
        internal double FromPosition;
        internal double ToPosition;
        internal string Text;
    }

    public class CustomLabelsCollection
    {
        internal readonly List<CustomLabel> Items = new List<CustomLabel>();
        private readonly Axis _axis;

        internal CustomLabelsCollection(Axis axis)
        {
            _axis = axis;
        }

        public void Add(double fromPosition, double toPosition, string text)
        {
            // Returns nothing here, whereas MS Chart's Add(double, double, string) returns the
            // CustomLabel it creates.
            Items.Add(new CustomLabel { FromPosition = fromPosition, ToPosition = toPosition, Text = text });
            Chart.Touch(_axis.Area.Owner);
        }

        public void Clear()
        {
            Items.Clear();
            Chart.Touch(_axis.Area.Owner);
        }
    }
}

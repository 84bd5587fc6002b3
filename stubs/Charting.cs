// Stand-in for System.Windows.Forms.DataVisualization.Charting, whose Mono copy throws
// NotImplementedException: only the types and members that MainForm uses. Chart paints its first
// series as a doughnut, each point's share from YValues[0] in its Color, with the DoughnutRadius and
// PieStartAngle that the series' CustomProperties give.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
	public enum SeriesChartType
	{
		/// <summary>
		/// Only Doughnut exists here, while the library enum lists many chart types.
		/// </summary>
		Doughnut
	}

	public class Chart : Control, ISupportInitialize
	{
		public Chart()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			Series = new SeriesCollection(this);
		}

		public Collection<ChartArea> ChartAreas { get; } = new Collection<ChartArea>();

		public SeriesCollection Series { get; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			Invalidate();
		}

		/// <summary>
		/// Only Series[0] is drawn, always as a doughnut, and ChartArea.BackColor and ShadowOffset
		/// are ignored; the library chart paints every series in its area, fills the area's back
		/// colour and draws series shadows.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (Series.Count == 0)
				return;
			Series series = Series[0];
			double total = 0;
			foreach (DataPoint point in series.Points)
				total += point.YValues[0];
			if (total <= 0)
				return;

			float outer = Math.Min(ClientSize.Width, ClientSize.Height) / 2f - 1;
			float ring = outer * series.CustomProperty("DoughnutRadius", 60) / 100f;
			float radius = outer - ring / 2f;
			RectangleF circle = new RectangleF(ClientSize.Width / 2f - radius, ClientSize.Height / 2f - radius, 2 * radius, 2 * radius);
			float angle = series.CustomProperty("PieStartAngle", 0);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			foreach (DataPoint point in series.Points)
			{
				float sweep = (float)(point.YValues[0] / total * 360);
				if (sweep > 0)
				{
					using (Pen pen = new Pen(point.Color.IsEmpty ? series.Color : point.Color, ring))
						e.Graphics.DrawArc(pen, circle, angle, sweep);
				}
				angle += sweep;
			}
		}
	}

	public class ChartArea
	{
		public string Name { get; set; }
		public Color BackColor { get; set; }
	}

	public class SeriesCollection : Collection<Series>
	{
		private readonly Chart chart;

		public SeriesCollection(Chart chart)
		{
			this.chart = chart;
		}

		protected override void InsertItem(int index, Series item)
		{
			item.Chart = chart;
			base.InsertItem(index, item);
			chart.Invalidate();
		}
	}

	public class Series
	{
		public Series()
		{
			Points = new DataPointCollection(this);
		}

		internal Chart Chart { get; set; }

		public string Name { get; set; }
		public string ChartArea { get; set; }
		public SeriesChartType ChartType { get; set; }
		public Color Color { get; set; }
		public string CustomProperties { get; set; }
		public bool IsVisibleInLegend { get; set; }
		public int ShadowOffset { get; set; }
		public DataPointCollection Points { get; }

		//a number from CustomProperties such as "DoughnutRadius=5, PieStartAngle=270"
		internal float CustomProperty(string name, float defaultValue)
		{
			foreach (string pair in (CustomProperties ?? "").Split(','))
			{
				string[] parts = pair.Split('=');
				float value;
				if (parts.Length == 2 && parts[0].Trim() == name && float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
					return value;
			}
			return defaultValue;
		}
	}

	public class DataPointCollection : Collection<DataPoint>
	{
		private readonly Series series;

		public DataPointCollection(Series series)
		{
			this.series = series;
		}

		protected override void InsertItem(int index, DataPoint item)
		{
			item.Series = series;
			base.InsertItem(index, item);
		}
	}

	public class DataPoint
	{
		private double[] yValues;

		/// <summary>
		/// xValue is dropped here, whereas the library DataPoint keeps it as XValue.
		/// </summary>
		public DataPoint(double xValue, double yValue)
		{
			yValues = new double[] { yValue };
		}

		internal Series Series { get; set; }

		public Color Color { get; set; }

		public double[] YValues
		{
			get { return yValues; }
			set
			{
				yValues = value;
				if (Series != null && Series.Chart != null)
					Series.Chart.Invalidate();
			}
		}
	}
}

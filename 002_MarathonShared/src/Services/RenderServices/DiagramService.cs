/*
 * Draws sprint diagrams as bitmaps: a route map, a line chart of one node value against another,
 * and a bar chart of node values averaged in groups. The Draw...Async methods read the nodes into
 * arrays on the calling thread. They then pass a drawing closure to RenderAsync, which runs it on
 * the thread pool on a freshly cleared bitmap. RenderAsync then raises ImageRendered there with
 * the caller's item. DrawBarChart instead draws synchronously and returns its image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using Marathon.Shared.Model;

namespace Marathon.Shared.Services.RenderServices
{
    /// <summary>
    /// Renders the map, linear and bar diagrams of a sprint on a worker thread and hands each
    /// finished image back through ImageRendered, tagged with the item it was asked for.
    /// </summary>
    public class DiagramService<T>
    {
        public event EventHandler<DiagramEventArgs<T>> ImageRendered;

        public void DrawMapAsync(T item, Sprint sprint, Size size, Color lineColor, Color bgColor)
        {
            var nodes = sprint.ToList();
            // Longitude is scaled by the cosine of the sprint's mean latitude, the same for every node.
            var cos = Math.Cos(nodes.Select(n => n.Coordinates.Latitude).DefaultIfEmpty().Average() * Math.PI / 180);
            var x = nodes.Select(n => n.Coordinates.Longitude * cos).ToArray();
            // Latitude is negated because bitmap y grows downward, so north ends up at the top.
            var y = nodes.Select(n => -n.Coordinates.Latitude).ToArray();
            RenderAsync(item, size, bgColor, g =>
                {
                    // One scale for both axes keeps the track's shape.
                    double width = Math.Max(x.Max() - x.Min(), 1e-9), height = Math.Max(y.Max() - y.Min(), 1e-9);
                    // With a 2 px margin per side: a 200×100 image and a track 0.01 wide and 0.002
                    // high give min(19600, 48000) = 19600 px per unit, so x runs from 2 to 198;
                    // the 1e-9 floors keep a single point from dividing by zero.
                    double scale = Math.Min((size.Width - 4) / width, (size.Height - 4) / height);
                    var points = x.Select((v, i) => new Point(
                        2 + (int)((v - x.Min()) * scale), 2 + (int)((y[i] - y.Min()) * scale))).ToArray();
                    DrawLine(g, lineColor, points);
                });
        }

        public void DrawLinearChartAsync(T item, Sprint sprint, Func<SprintNode, long> x, Func<SprintNode, double> y,
            Size size, Color lineColor, Color bgColor, Color grayLineColor, Font font, IFormatProvider formatProvider, string format)
        {
            var nodes = sprint.ToList();
            var xs = nodes.Select(x).ToArray();
            var ys = nodes.Select(y).Select(Finite).ToArray();
            RenderAsync(item, size, bgColor, g =>
                {
                    double min = ys.Min(), max = ys.Max();
                    // Max maps to the top row and min to the bottom; with a height of 101, ys from
                    // 2 to 6 put the value 4 at row 50. NaN and infinite y values were already
                    // turned into 0 by Finite.
                    double range = Math.Max(max - min, 1e-9), xRange = Math.Max(xs.Max() - xs.Min(), 1);
                    var points = xs.Select((v, i) => new Point(
                        (int)((v - xs.Min()) * (size.Width - 1) / xRange),
                        size.Height - 1 - (int)((ys[i] - min) * (size.Height - 1) / range))).ToArray();
                    DrawAxes(g, size, grayLineColor, font, formatProvider, format, min, max);
                    DrawLine(g, lineColor, points);
                });
        }

        public void DrawBarChartAsync(T item, Sprint sprint, Func<SprintNode, double> value, int bars,
            Size size, Color lineColor, Color bgColor, Color grayLineColor, Font font, IFormatProvider formatProvider, string format)
        {
            var values = sprint.ToList().Select(value).Select(Finite).ToArray();
            // The bar count is clamped to between 1 and the node count; no nodes give one bar of
            // 0. With 10 nodes and 3 bars, the bounds 0, 3, 6, 10 make groups of 3, 3 and 4.
            bars = Math.Max(1, Math.Min(bars, values.Length));
            // Each bar is the mean of an equal share of the nodes, in time order.
            var means = Enumerable.Range(0, bars).Select(b => values
                .Skip(b * values.Length / bars).Take((b + 1) * values.Length / bars - b * values.Length / bars)
                .DefaultIfEmpty(0).Average()).ToArray();
            RenderAsync(item, size, bgColor, g =>
                {
                    // When every mean is 0 or below, max is 0 and DrawBars gives every bar zero
                    // height.
                    double max = Math.Max(means.Max(), 0);
                    DrawAxes(g, size, grayLineColor, font, formatProvider, format, 0, max);
                    DrawBars(g, means, max, size, lineColor);
                });
        }

        /// <summary>
        /// Takes at most count values but always keeps count slots, so fewer items leave empty bars
        /// on the right. The scale is the fixed maxValue; the caller owns the returned Bitmap.
        /// </summary>
        public static Image DrawBarChart<TItem>(IEnumerable<TItem> items, Func<TItem, double> value, int maxValue, int count, Size size, Color barColor, Color bgColor)
        {
            var values = items.Select(value).Take(count).ToArray();
            var image = new Bitmap(size.Width, size.Height);
            using (var g = Graphics.FromImage(image))
            {
                g.Clear(bgColor);
                var slots = new double[Math.Max(count, values.Length)];
                values.CopyTo(slots, 0);
                DrawBars(g, slots, maxValue, size, barColor);
            }
            return image;
        }

        private static void DrawBars(Graphics g, double[] values, double max, Size size, Color color)
        {
            if (values.Length == 0) return;
            // Widths are whole pixels: 100 px and 3 bars give 33 px each, leaving 1 px at the
            // right. Each bar is inset 1 px per side and is at least 1 px wide. Values above max
            // are capped at full height.
            int width = size.Width / values.Length;
            using (var brush = new SolidBrush(color))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    int height = max > 0 ? (int)(Math.Min(values[i], max) * size.Height / max) : 0;
                    g.FillRectangle(brush, i * width + 1, size.Height - height, Math.Max(width - 2, 1), height);
                }
            }
        }

        private static void DrawAxes(Graphics g, Size size, Color color, Font font, IFormatProvider formatProvider, string format, double min, double max)
        {
            using (var pen = new Pen(color))
            using (var brush = new SolidBrush(color))
            {
                // Lines are drawn at the top and the middle. The max label goes top left and the
                // min label bottom left, each formatted by the caller's composite format string
                // and provider.
                g.DrawLine(pen, 0, 0, size.Width, 0);
                g.DrawLine(pen, 0, size.Height / 2, size.Width, size.Height / 2);
                g.DrawString(string.Format(formatProvider, format, max), font, brush, 1, 1);
                g.DrawString(string.Format(formatProvider, format, min), font, brush, 1, size.Height - font.Height - 1);
            }
        }

        private static void DrawLine(Graphics g, Color color, Point[] points)
        {
            if (points.Length < 2) return;
            using (var pen = new Pen(color, 2))
                g.DrawLines(pen, points);
        }

        private void RenderAsync(T item, Size size, Color bgColor, Action<Graphics> draw)
        {
            ThreadPool.QueueUserWorkItem(state =>
                {
                    var image = new Bitmap(size.Width, size.Height);
                    using (var g = Graphics.FromImage(image))
                    {
                        g.Clear(bgColor);
                        draw(g);
                    }
                    // The local copy keeps an unsubscribe after the null check from nulling the
                    // call. Handlers run on the pool thread, so those touching UI need to marshal.
                    var handler = ImageRendered;
                    if (handler != null)
                        handler(this, new DiagramEventArgs<T>(item, image));
                });
        }

        private static double Finite(double value)
        {
            return double.IsNaN(value) || double.IsInfinity(value) ? 0 : value;
        }
    }
}

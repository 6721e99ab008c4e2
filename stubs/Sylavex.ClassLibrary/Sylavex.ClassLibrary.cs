// Working replacement for Sylavex.ClassLibrary, the maker's own geometry and interpolation library, which is not to be had.
// Written from this module's callers, with only the members that they call: points, straight or arc pieces and their
// crossings, linear interpolation in one- and two-way tables, and the area and centroid of a polygon.
using System;
using System.Collections.Generic;

namespace Sylavex.ClassLibrary
{
    public class Point
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Point()
        {
        }

        public Point(double x, double y, double z = 0)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    /// <summary>
    /// A piece from PointStart to PointEnd: a straight segment when Bulge is 0, else a circular arc whose Bulge is
    /// tan(θ/4) of its included angle θ, positive going counter-clockwise from start to end.
    /// </summary>
    public class Pline
    {
        private const double Eps = 1e-9;

        public Point PointStart { get; set; } = new Point();
        public Point PointEnd { get; set; } = new Point();
        public double Bulge { get; set; }

        public Pline()
        {
        }

        public Pline(double x1, double y1, double x2, double y2) : this(new Point(x1, y1), new Point(x2, y2))
        {
        }

        public Pline(Point start, Point end)
        {
            PointStart = start;
            PointEnd = end;
        }

        /// <summary>
        /// Makes the piece the counter-clockwise arc around center from PointStart to PointEnd.
        /// </summary>
        public void BulgeCal(Point center)
        {
            double theta = Sweep(Angle(center, PointStart), Angle(center, PointEnd));
            Bulge = Math.Tan(theta / 4);
        }

        /// <summary>
        /// A crossing of piece a (straight or arc) with the straight piece b, or null; other is set to a second crossing,
        /// or to null. With flag true a point counts only where it lies on both pieces; with flag false the straight
        /// pieces count as endless lines.
        /// </summary>
        public static Point IntersectOfPLine(Pline a, Pline b, ref Point other, bool flag)
        {
            other = null;
            double sx = b.PointStart.X, sy = b.PointStart.Y;
            double dx = b.PointEnd.X - sx, dy = b.PointEnd.Y - sy;
            var found = new List<Point>();
            if (a.Bulge == 0)
            {
                double ex = a.PointEnd.X - a.PointStart.X, ey = a.PointEnd.Y - a.PointStart.Y;
                double den = ex * dy - ey * dx;
                if (Math.Abs(den) < Eps) return null;
                double wx = sx - a.PointStart.X, wy = sy - a.PointStart.Y;
                double t = (wx * dy - wy * dx) / den;
                double s = (wx * ey - wy * ex) / den;
                if (!flag || (Within(t) && Within(s))) found.Add(new Point(sx + s * dx, sy + s * dy));
            }
            else
            {
                a.Circle(out double cx, out double cy, out double r);
                double fx = sx - cx, fy = sy - cy;
                double qa = dx * dx + dy * dy, qb = 2 * (fx * dx + fy * dy), qc = fx * fx + fy * fy - r * r;
                double disc = qb * qb - 4 * qa * qc;
                if (disc < 0) return null;
                double[] roots = disc == 0 ? [-qb / (2 * qa)] : [(-qb - Math.Sqrt(disc)) / (2 * qa), (-qb + Math.Sqrt(disc)) / (2 * qa)];
                foreach (double s in roots)
                {
                    var p = new Point(sx + s * dx, sy + s * dy);
                    if ((!flag || Within(s)) && a.OnArc(p)) found.Add(p);
                }
            }
            if (found.Count == 0) return null;
            if (found.Count > 1) other = found[1];
            return found[0];
        }

        private static bool Within(double s) => s >= -Eps && s <= 1 + Eps;

        private static double Angle(Point center, Point p) => Math.Atan2(p.Y - center.Y, p.X - center.X);

        /// <summary>The counter-clockwise turn from angle from to angle to, in [0, 2π).</summary>
        private static double Sweep(double from, double to)
        {
            double d = (to - from) % (2 * Math.PI);
            return d < 0 ? d + 2 * Math.PI : d;
        }

        private double Theta => 4 * Math.Atan(Bulge);

        private void Circle(out double cx, out double cy, out double r)
        {
            double mx = (PointStart.X + PointEnd.X) / 2, my = (PointStart.Y + PointEnd.Y) / 2;
            double ux = PointEnd.X - PointStart.X, uy = PointEnd.Y - PointStart.Y;
            double c = Math.Sqrt(ux * ux + uy * uy);
            double h = c / 2 / Math.Tan(Theta / 2);   // distance of the center to the left of the chord's midpoint
            cx = mx - uy / c * h;
            cy = my + ux / c * h;
            r = Math.Abs(c / (2 * Math.Sin(Theta / 2)));
        }

        private bool OnArc(Point p)
        {
            Circle(out double cx, out double cy, out _);
            var center = new Point(cx, cy);
            double start = Angle(center, PointStart), at = Angle(center, p);
            double turn = Bulge > 0 ? Sweep(start, at) : Sweep(at, start);
            return turn <= Math.Abs(Theta) + Eps || turn >= 2 * Math.PI - Eps;
        }
    }

    public static class SylavexClassLibrary
    {
        /// <summary>
        /// Linear interpolation in x of the given column of a table whose rows are {x, y1, y2, ...};
        /// an x beyond the first or last row takes that row's value.
        /// </summary>
        public static double InterPolationxy(double x, double[,] table, int column = 1)
        {
            return Interpolate(x, table.GetLength(0), i => table[i, 0], i => table[i, column]);
        }

        /// <summary>
        /// Two-way table: row 0 holds the column keys from index 1 on, column 0 the row keys from row 1 on.
        /// Linear in both keys, which may run up or down; a key beyond the ends takes the end.
        /// </summary>
        public static double LinearInterPolation(double[,] table, double rowKey, double columnKey)
        {
            int columns = table.GetLength(1) - 1;
            return Interpolate(rowKey, table.GetLength(0) - 1, i => table[i + 1, 0],
                i => Interpolate(columnKey, columns, j => table[0, j + 1], j => table[i + 1, j + 1]));
        }

        /// <summary>
        /// The area of the closed polygon through the points (the first point may be repeated at the end) and its centroid.
        /// </summary>
        public static Point GetAreaBaryCenterFromPoints(List<Point> points, out double area)
        {
            double a = 0, cx = 0, cy = 0;
            for (int i = 0; i < points.Count; i++)
            {
                Point p = points[i], q = points[(i + 1) % points.Count];
                double cross = p.X * q.Y - q.X * p.Y;
                a += cross;
                cx += (p.X + q.X) * cross;
                cy += (p.Y + q.Y) * cross;
            }
            a /= 2;
            area = Math.Abs(a);
            return new Point(cx / (6 * a), cy / (6 * a));
        }

        private static double Interpolate(double x, int count, Func<int, double> key, Func<int, double> value)
        {
            if (count == 1) return value(0);
            bool up = key(count - 1) >= key(0);
            if (up ? x <= key(0) : x >= key(0)) return value(0);
            for (int i = 1; i < count; i++)
            {
                if (up ? x <= key(i) : x >= key(i))
                    return value(i - 1) + (x - key(i - 1)) * (value(i) - value(i - 1)) / (key(i) - key(i - 1));
            }
            return value(count - 1);
        }
    }
}

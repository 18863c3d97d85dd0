// Stand-in for the CAD system's plug-in API (Mrx.Plugin), which can't be had here. It keeps
// the drawing in memory and does no solid modelling: a solid is only the points of the
// profiles it was made from, which is enough for its extent.
using System;
using System.Collections.Generic;
using System.Linq;
namespace Mrx.Plugin
{
    public struct Point
    {
        public double X, Y, Z;
        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public class DrawingObject
    {
        public List<Point> Points;
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public (byte R, byte G, byte B) Color;
    }

    public static class CCreateObject
    {
        public static readonly Dictionary<ulong, DrawingObject> Drawing = new Dictionary<ulong, DrawingObject>();
        private static ulong lastId;

        private static ulong Add(IEnumerable<Point> points)
        {
            Drawing[++lastId] = new DrawingObject { Points = points.ToList() };
            return lastId;
        }

        // The API takes `count` consecutive items of an array through a ref to the first one.
        private static unsafe T[] Read<T>(ref T first, int count) where T : unmanaged
        {
            var items = new T[count];
            fixed (T* p = &first)
            {
                for (int i = 0; i < count; i++)
                    items[i] = p[i];
            }
            return items;
        }

        public static ulong CreatePline(ref Point first, int count, bool closed)
        {
            return Add(Read(ref first, count));
        }

        public static ulong LoftSolid(ref ulong first, int count)
        {
            return Add(Read(ref first, count).SelectMany(id => Drawing[id].Points));
        }

        public static void ObjectDelete(ulong id)
        {
            Drawing.Remove(id);
        }

        public static ulong BoolUnion(ref ulong first, int count)
        {
            var ids = Read(ref first, count);
            var ret = Add(ids.SelectMany(id => Drawing[id].Points));
            foreach (var id in ids)
                Drawing.Remove(id);
            return ret;
        }

        public static void ObjectTransform_Z(ulong id, double angle)
        {
            double a = angle * Math.PI / 180.0, cos = Math.Cos(a), sin = Math.Sin(a);
            var o = Drawing[id];
            o.Points = o.Points.Select(p => new Point(p.X * cos - p.Y * sin, p.X * sin + p.Y * cos, p.Z)).ToList();
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            var o = Drawing[id];
            o.Points = o.Points.Select(p => new Point(p.X + to.X - from.X, p.Y + to.Y - from.Y, p.Z + to.Z - from.Z)).ToList();
        }
    }
}

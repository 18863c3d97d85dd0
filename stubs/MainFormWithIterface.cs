// Stand-in for the host program (MainFormWithIterface), which can't be had here: only what the
// draw methods use. Tools writes into the CAD stand-in's drawing; VolumeDiff only records the
// options, the host's volume computation is not rebuilt.
using System;
using System.Collections.Generic;
using Mrx.Plugin;
namespace MainFormWithIterface
{
    public interface IDrawMethod
    {
        (string[] names, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> action) DrawMethod();
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value)
        {
            CCreateObject.Drawing[id].XData[key] = value;
        }

        public static void SetObjectColor(ulong id, byte r, byte g, byte b)
        {
            CCreateObject.Drawing[id].Color = (r, g, b);
        }
    }

    public static class VolumeDiff
    {
        public static readonly List<(IDrawMethod method, ulong id, double station, string part, bool flag)> Options =
            new List<(IDrawMethod method, ulong id, double station, string part, bool flag)>();

        public static void SetDiffOption(IDrawMethod method, ulong id, double station, string part, bool flag)
        {
            Options.Add((method, id, station, part, flag));
        }
    }
}

// Does the host program's part: loads the plug-in, calls the named draw method with the
// parameters given as key=value, and prints what the drawing then holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using MainFormWithIterface;
using Mrx.Plugin;
namespace Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // Maps each name a draw method answers to to its action, so a later type giving the
            // same name replaces the earlier entry.
            var methods = new Dictionary<string, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>>();
            // The plug-in is found next to the running program, not in the current directory.
            var plugin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DrawMethod_DJZk.dll"));
            foreach (var type in plugin.GetTypes().Where(t => typeof(IDrawMethod).IsAssignableFrom(t)))
            {
                var method = ((IDrawMethod)Activator.CreateInstance(type)).DrawMethod();
                foreach (var name in method.names)
                    methods[name] = method.action;
            }

            var s = new Dictionary<string, string>();
            var d = new Dictionary<string, double>();
            // The first argument is the method name and each later one is key=value; splitting
            // into at most two parts keeps any further '=' in the value.
            foreach (var arg in args.Skip(1))
            {
                var kv = arg.Split(new[] { '=' }, 2);
                // Invariant parsing makes "L=10" or "ha=6e1" numbers in d, while "color=Red" stays
                // text in s.
                if (double.TryParse(kv[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double v))
                    d[kv[0]] = v;
                else
                    s[kv[0]] = kv[1];
            }
            // An unknown method name throws KeyNotFoundException here.
            methods[args[0]](s, d, new List<ulong>());

            // The draw method's results are read back from the shared static drawing, as each
            // object's extent on every axis rounded to three decimals.
            foreach (var o in CCreateObject.Drawing)
            {
                var p = o.Value.Points;
                Console.WriteLine($"object {o.Key}: x {p.Min(q => q.X):0.###} to {p.Max(q => q.X):0.###}, " +
                    $"y {p.Min(q => q.Y):0.###} to {p.Max(q => q.Y):0.###}, z {p.Min(q => q.Z):0.###} to {p.Max(q => q.Z):0.###}, " +
                    $"colour {o.Value.Color}");
                foreach (var x in o.Value.XData)
                    Console.WriteLine($"  {x.Key} = {x.Value}");
            }
            foreach (var option in VolumeDiff.Options)
                Console.WriteLine($"volume difference: {option}");
        }
    }
}

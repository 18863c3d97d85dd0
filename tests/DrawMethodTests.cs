using System;
using System.Collections.Generic;
using System.Linq;
using MainFormWithIterface;
using Mrx.Plugin;
using Xunit;
namespace Tests
{
    public class DrawMethodTests
    {
        [Fact]
        public void DJZkDrawsOneTurnedMovedColouredSolidWithItsParameters()
        {
            // Drawing and Options are static and outlive each test, so they are cleared first; ids
            // keep counting, so the asserts use solid.Key.
            CCreateObject.Drawing.Clear();
            VolumeDiff.Options.Clear();
            var method = new DrawMethod_DJZk.DrawMethod_DJZk();
            var (names, action) = method.DrawMethod();
            Assert.Equal(new[] { "DJZk" }, names);

            var s = new Dictionary<string, string> { ["color"] = "Red" };
            var d = new Dictionary<string, double>
            {
                ["h"] = 8, ["H1"] = 1.5, ["H2"] = 1.2, ["H3"] = 0.8, ["L"] = 10, ["L1"] = 0.8, ["L2"] = 2, ["L3"] = 3,
                ["W1"] = 0.6, ["W2"] = 0.4, ["ha"] = 60, ["va"] = 45, ["x"] = 100, ["y"] = 200, ["z"] = 10,
                ["北偏角"] = 90, ["桩号"] = 1250,
            };
            action(s, d, new List<ulong>());

            var solid = Assert.Single(CCreateObject.Drawing);
            var p = solid.Value.Points;
            // Before the turn the arm runs along -x from L cos(ha) = 5 to 5 + L1 + L2 + L3 = 10.8, is 2 * 2.8 wide
            // about y = 5 tan(ha) = 5 sqrt(3), and stands from z = 5 tan(va) + h - H1 - 0.1 to 1.5 higher;
            // 90 degrees turn (x, y) into (-y, x), then it moves by (100, 200, 10).
            Assert.Equal(100 - 5 * Math.Sqrt(3) - 2.8, p.Min(q => q.X), 6);
            Assert.Equal(100 - 5 * Math.Sqrt(3) + 2.8, p.Max(q => q.X), 6);
            // Before the turn x runs from -10.8 to -5; turned by 90 degrees that becomes y, so y
            // runs from 200 - 10.8 = 189.2 to 195.
            Assert.Equal(189.2, p.Min(q => q.Y), 6);
            Assert.Equal(195, p.Max(q => q.Y), 6);
            // 5 tan 45 + 8 - 1.5 - 0.1 = 11.4, plus z = 10 gives 21.4; 1.5 higher is 23.
            Assert.Equal(21.4, p.Min(q => q.Z), 6);
            Assert.Equal(23, p.Max(q => q.Z), 6);

            // Seventeen numbers and the colour name.
            Assert.Equal(18, solid.Value.XData.Count);
            Assert.Equal("Red", solid.Value.XData["color"]);
            foreach (var item in d)
                Assert.Equal(item.Value.ToString(), solid.Value.XData[item.Key]);
            Assert.Equal(((byte)255, (byte)0, (byte)0), solid.Value.Color);
            Assert.Equal((method, solid.Key, 1250.0, "路基", false), Assert.Single(VolumeDiff.Options));
        }
    }
}

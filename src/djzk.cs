/*
 * Builds one 3D solid for the "DJZk" draw method from a dictionary of numeric dimensions and a
 * dictionary of string settings, then tags the solid with those inputs. Draw first computes a few
 * derived offsets, then makes nine solids, each by lofting between two four-corner polylines and
 * deleting the polylines right away so that only the lofts remain. The nine lofts are merged by
 * one boolean union. Only that union is rotated, moved to the placement point, given XData,
 * colored and registered with VolumeDiff. All profile geometry is laid out in a local frame that
 * runs toward negative x from -L0, and placement happens only after the union.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using MainFormWithIterface;
using Mrx.Plugin;
namespace DrawMethod_DJZk
{
    /// <summary>
    /// Plugs into the host through IDrawMethod and has no fields, so each Draw call depends only on
    /// its arguments.
    /// </summary>
    public class DrawMethod_DJZk:IDrawMethod
    {
        /// <summary>
        /// Returns the name list and the delegate the host calls; here the single name "DJZk" is
        /// paired with Draw.
        /// </summary>
        public (string[] names, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> action) DrawMethod()
        {
            return (new string[] { "DJZk" }, Draw);
        }
        private void Draw(Dictionary<string, string> s, Dictionary<string, double> d, List<ulong> tempIds)
        {
            double h = d["h"];
            double H1 = d["H1"];
            double H2 = d["H2"];
            double H3 = d["H3"];
            double L = d["L"];
            double L1 = d["L1"];
            double L2 = d["L2"];
            double L3 = d["L3"];
            double W1 = d["W1"];
            double W2 = d["W2"];
            // ha and va are given in degrees and converted to radians here, because Math.Cos and
            // Math.Tan take radians.
            double ha = d["ha"] * Math.PI / 180.0;
            double va = d["va"] * Math.PI / 180.0;


            // vt is a 0.01 offset that moves several profile edges inward, so neighbouring lofts
            // overlap by that amount instead of only touching.
            double vt = 0.01;

            // H is the thickness of the bottom slab lofted from points18 to points28.
            double H = 0.5;
            // L0 is the horizontal projection of L at angle ha; with L = 10 and ha = 30°, L0 =
            // 8.660.
            double L0 = L * Math.Cos(ha);
            double b = 0.3;
            // w1, w2 and w3 are half-widths: profiles run from top_height - w to top_height + w,
            // so the full widths across y are W1, W2 and w_cm (5).
            double w1 = W1 / 2.0;
            double w2 = W2 / 2.0;
            int w_cm = 5;
            // k is the wall thickness added outside the half-widths; w4 and w5 are the outer edges
            // of the side walls, so W2 = 1 gives w4 = 0.8 and w5 = 2.8.
            double k = 0.3;
            double w3 = w_cm / 2.0;
            double w4 = W2 / 2.0 + k;
            double w5 = w_cm / 2.0 + k;
            // vt_k interpolates linearly from w3 toward w2 over the length L3, taken at distance b
            // from the w3 end; with W2 = 1 and L3 = 3, vt_k = 2.5 - 0.1 * 2.0 = 2.3. L3 = 0 makes
            // b / L3 infinite.
            double vt_k = w3 - b / L3 * (w3 - w2);
            // top_height is the local y of every profile's centerline; L0 * tan(ha) equals L *
            // sin(ha), which is 5.0 with the numbers above.
            double top_height = L0 * Math.Tan(ha);
            // vt_top_height is the base z for all profiles; with L0 = 8.660, va = 10°, h = 2 and
            // H1 = 1.5 it is about 2.027. Every other z is this value plus H1, H2 or H2 - H3, and
            // the slab subtracts H as well.
            double vt_top_height = L0 * Math.Tan(va) + h - H1;

            // x, y and z form the placement point, which is used only after the union and never
            // enters the profile coordinates.
            double x0 = d["x"];
            double y0 = d["y"];
            double z0 = d["z"];
            // pole_angle is passed straight to ObjectTransform_Z, with no degree conversion here,
            // unlike ha and va.
            double pole_angle = d["北偏角"];

            // First solid: a rectangular prism spanning x from -(L0 + L1) to -L0, W1 wide, rising
            // H1 from vt_top_height. Its upper rectangle points21 equals points19, so the ninth
            // loft starts from the prism's top face.
            Mrx.Plugin.Point[] points11 =
                { new Mrx.Plugin.Point(-(L0+L1), top_height-w1, vt_top_height),
                    new Mrx.Plugin.Point(-(L0), top_height-w1, vt_top_height),
                    new Mrx.Plugin.Point(-(L0), top_height+w1, vt_top_height),
                    new Mrx.Plugin.Point(-(L0+L1), top_height+w1, vt_top_height),
                };
            Mrx.Plugin.Point[] points21 =
                { new Mrx.Plugin.Point(-(L0+L1), top_height-w1, vt_top_height+H1),
                    new Mrx.Plugin.Point(-(L0), top_height-w1, vt_top_height+H1),
                    new Mrx.Plugin.Point(-(L0), top_height+w1, vt_top_height+H1),
                    new Mrx.Plugin.Point(-(L0+L1), top_height+w1, vt_top_height+H1),
                };
            // CreatePline receives the first array element by ref plus the count, so the array
            // must hold all corners contiguously; each profile here has four.
            ulong Pl11 = CCreateObject.CreatePline(ref points11[0], points11.Length, true);
            ulong Pl21 = CCreateObject.CreatePline(ref points21[0], points21.Length, true);
            ulong[] temp0 = { Pl11, Pl21 };
            // The loft turns the two outlines into a solid. The outlines are deleted right after,
            // because only the solid is kept for the union.
            ulong temp1 = CCreateObject.LoftSolid(ref temp0[0], temp0.Length);
            CCreateObject.ObjectDelete(Pl11);
            CCreateObject.ObjectDelete(Pl21);

            // Second solid: a sloping side wall of thickness k on the -y side. It runs from the
            // prism's top edge at height H1 out to the -w2 edge at height H2, over a length of L1
            // + L2. Its inner edge is shifted by +vt, so it reaches 0.01 into the prism's
            // footprint.
            Mrx.Plugin.Point[] points12 =
                { new Mrx.Plugin.Point(-(L0+L1),top_height-w1-k+vt ,vt_top_height+H1),
                    new Mrx.Plugin.Point(-(L0), top_height-w1-k+vt,vt_top_height+H1),
                    new Mrx.Plugin.Point(-(L0), top_height-w1+vt,vt_top_height+H1),
                    new Mrx.Plugin.Point(-(L0+L1),top_height-w1+vt ,vt_top_height+H1),
                };
            Mrx.Plugin.Point[] points22 =
                { new Mrx.Plugin.Point(-(L0+L1+L2), top_height-w2-k, vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0), top_height-w2-k, vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0), top_height-w2, vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0+L1+L2), top_height-w2, vt_top_height+H2),
                };
            ulong Pl12 = CCreateObject.CreatePline(ref points12[0], points12.Length, true);
            ulong Pl22 = CCreateObject.CreatePline(ref points22[0], points22.Length, true);
            ulong[] temp2 = { Pl12, Pl22 };
            ulong temp3 = CCreateObject.LoftSolid(ref temp2[0], temp2.Length);
            CCreateObject.ObjectDelete(Pl12);
            CCreateObject.ObjectDelete(Pl22);


            // Third solid mirrors the second on the +y side, with vt subtracted so that the
            // overlap again points inward.
            Mrx.Plugin.Point[] points13 =
                { new Mrx.Plugin.Point(-(L0+L1),top_height+w1-vt ,vt_top_height+H1),
                    new Mrx.Plugin.Point(-(L0), top_height+w1-vt,vt_top_height+H1),
                    new Mrx.Plugin.Point(-(L0), top_height+w1+k-vt,vt_top_height+H1),
                    new Mrx.Plugin.Point(-(L0+L1),top_height+w1+k-vt ,vt_top_height+H1),
                };
            Mrx.Plugin.Point[] points23 =
                { new Mrx.Plugin.Point(-(L0+L1+L2) ,  top_height+w2, vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0) , top_height+w2,vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0) , top_height+w2+k,vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0+L1+L2) , top_height+w2+k,vt_top_height+H2),
                };
            ulong Pl13 = CCreateObject.CreatePline(ref points13[0], points13.Length, true);
            ulong Pl23 = CCreateObject.CreatePline(ref points23[0], points23.Length, true);
            ulong[] temp4 = { Pl13, Pl23 };
            ulong temp5 = CCreateObject.LoftSolid(ref temp4[0], temp4.Length);
            CCreateObject.ObjectDelete(Pl13);
            CCreateObject.ObjectDelete(Pl23);

            // Fourth solid is lofted between two vertical cross sections. The first is the prism's
            // end face at x = -(L0 + L1 - vt), W1 wide and H1 tall. The second is a W2-wide
            // section, H3 tall, hanging below H2 at x = -(L0 + L1 + L2).
            Mrx.Plugin.Point[] points14 =
                 { new Mrx.Plugin.Point(-(L0+L1-vt),top_height-w1, vt_top_height+H1),
                    new Mrx.Plugin.Point(-(L0+L1-vt), top_height-w1, vt_top_height),
                    new Mrx.Plugin.Point(-(L0+L1-vt), top_height+w1, vt_top_height),
                    new Mrx.Plugin.Point(-(L0+L1-vt), top_height+w1, vt_top_height+H1),
                };
            Mrx.Plugin.Point[] points24 =
                { new Mrx.Plugin.Point(-(L0+L1+L2) , top_height-w2, vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0+L1+L2) , top_height-w2, vt_top_height+H2-H3),
                    new Mrx.Plugin.Point(-(L0+L1+L2) , top_height+w2, vt_top_height+H2-H3),
                    new Mrx.Plugin.Point(-(L0+L1+L2) , top_height+w2, vt_top_height+H2),
                };
            ulong Pl14 = CCreateObject.CreatePline(ref points14[0], points14.Length, true);
            ulong Pl24 = CCreateObject.CreatePline(ref points24[0], points24.Length, true);


            ulong[] temp6 = { Pl14, Pl24 };
            ulong temp7 = CCreateObject.LoftSolid(ref temp6[0], temp6.Length);
            CCreateObject.ObjectDelete(Pl14);
            CCreateObject.ObjectDelete(Pl24);

            // Fifth solid continues from that section, starting vt back, and widens from W2 to
            // w_cm (5) over the length L3.
            Mrx.Plugin.Point[] points15 =
                 { new Mrx.Plugin.Point(-(L0+L1+L2-vt), top_height-w2, vt_top_height+H2),
                new Mrx.Plugin.Point(-(L0+L1+L2-vt), top_height-w2, vt_top_height+H2-H3),
                    new Mrx.Plugin.Point(-(L0+L1+L2-vt) , top_height+w2, vt_top_height+H2-H3),
                    new Mrx.Plugin.Point(-(L0+L1+L2-vt) ,  top_height+w2, vt_top_height+H2),
                };
            Mrx.Plugin.Point[] points25 =
                {
                    new Mrx.Plugin.Point(-(L0+L1+L2+L3) , top_height-w3, vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0+L1+L2+L3) , top_height-w3, vt_top_height+H2-H3),
                    new Mrx.Plugin.Point(-(L0+L1+L2+L3) , top_height+w3, vt_top_height+H2-H3),
                    new Mrx.Plugin.Point(-(L0+L1+L2+L3),  top_height+w3, vt_top_height+H2),
                };
            ulong Pl15 = CCreateObject.CreatePline(ref points15[0], points15.Length, true);
            ulong Pl25 = CCreateObject.CreatePline(ref points25[0], points25.Length, true);
            ulong[] temp8 = { Pl15, Pl25 };
            ulong temp9 = CCreateObject.LoftSolid(ref temp8[0], temp8.Length);
            CCreateObject.ObjectDelete(Pl15);
            CCreateObject.ObjectDelete(Pl25);

            // Sixth solid is the -y wall of the flared part: a horizontal quad between the inner
            // edge (w2 to w3) and the outer edge (w4 to w5), lofted down through H3.
            Mrx.Plugin.Point[] points16 =
                { new Mrx.Plugin.Point(-(L0+L1+L2+L3),  top_height-w5, vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0+L1+L2-vt) ,top_height-w4 , vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0+L1+L2-vt) ,  top_height-w2, vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0+L1+L2+L3) , top_height-w3 , vt_top_height+H2),
                };
            Mrx.Plugin.Point[] points26 =
                {   new Mrx.Plugin.Point(-(L0+L1+L2+L3) , top_height-w5, vt_top_height+H2-H3),
                    new Mrx.Plugin.Point(-(L0+L1+L2-vt) , top_height-w4, vt_top_height+H2-H3),
                    new Mrx.Plugin.Point(-(L0+L1+L2-vt) ,  top_height-w2, vt_top_height+H2-H3),
                    new Mrx.Plugin.Point(-(L0+L1+L2+L3) , top_height-w3, vt_top_height+H2-H3),
                };

            ulong Pl16 = CCreateObject.CreatePline(ref points16[0], points16.Length, true);
            ulong Pl26 = CCreateObject.CreatePline(ref points26[0], points26.Length, true);
            ulong[] temp10 = { Pl16, Pl26 };
            ulong temp11 = CCreateObject.LoftSolid(ref temp10[0], temp10.Length);
            CCreateObject.ObjectDelete(Pl16);
            CCreateObject.ObjectDelete(Pl26);


            // Seventh solid mirrors the sixth on the +y side.
            Mrx.Plugin.Point[] points17 =
                { new Mrx.Plugin.Point(-(L0+L1+L2+L3) , top_height+w5, vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0+L1+L2-vt) , top_height+w4, vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0+L1+L2-vt) , top_height+w2, vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0+L1+L2+L3) , top_height+w3, vt_top_height+H2),
                };
            Mrx.Plugin.Point[] points27 =
                { new Mrx.Plugin.Point(-(L0+L1+L2+L3) , top_height+w5, vt_top_height+H2-H3),
                    new Mrx.Plugin.Point(-(L0+L1+L2-vt) , top_height+w4, vt_top_height+H2-H3),
                    new Mrx.Plugin.Point(-(L0+L1+L2-vt),  top_height+w2, vt_top_height+H2-H3),
                    new Mrx.Plugin.Point(-(L0+L1+L2+L3) , top_height+w3, vt_top_height+H2-H3),
                };
            ulong Pl17 = CCreateObject.CreatePline(ref points17[0], points17.Length, true);
            ulong Pl27 = CCreateObject.CreatePline(ref points27[0], points27.Length, true);

            ulong[] temp12 = { Pl17, Pl27 };
            ulong temp13 = CCreateObject.LoftSolid(ref temp12[0], temp12.Length);
            CCreateObject.ObjectDelete(Pl17);
            CCreateObject.ObjectDelete(Pl27);


            // Eighth solid is a slab H thick that reaches down from the H2 - H3 level under the
            // flared part. Its near end is vt_k wide on each side instead of w2.
            Mrx.Plugin.Point[] points18 = 
                { new Mrx.Plugin.Point(-(L0+L1+L2+L3) , top_height-w3, vt_top_height+H2-H3),
                    new Mrx.Plugin.Point(-(L0+L1+L2-vt) , top_height-vt_k, vt_top_height+H2-H3),
                    new Mrx.Plugin.Point(-(L0+L1+L2-vt) , top_height+vt_k, vt_top_height+H2-H3),
                    new Mrx.Plugin.Point(-(L0+L1+L2+L3) , top_height+w3, vt_top_height+H2-H3),
                };
            Mrx.Plugin.Point[] points28 =
                { new Mrx.Plugin.Point(-(L0+L1+L2+L3) , top_height-w3, vt_top_height+H2-H3-H),
                    new Mrx.Plugin.Point(-(L0+L1+L2-vt), top_height-vt_k, vt_top_height+H2-H3-H),
                    new Mrx.Plugin.Point(-(L0+L1+L2-vt), top_height+vt_k, vt_top_height+H2-H3-H),
                    new Mrx.Plugin.Point(-(L0+L1+L2+L3) , top_height+w3, vt_top_height+H2-H3-H),
                };

            ulong Pl18 = CCreateObject.CreatePline(ref points18[0], points18.Length, true);
            ulong Pl28 = CCreateObject.CreatePline(ref points28[0], points28.Length, true);
            ulong[] temp14 = { Pl18, Pl28 };
            ulong temp15 = CCreateObject.LoftSolid(ref temp14[0], temp14.Length);
            CCreateObject.ObjectDelete(Pl18);
            CCreateObject.ObjectDelete(Pl28);

            // Ninth solid caps the span. It lofts the prism's top rectangle (W1 wide at H1) to a
            // rectangle W2 + 2k wide at H2, which reaches from -L0 to -(L0 + L1 + L2).
            Mrx.Plugin.Point[] points19 =
                { new Mrx.Plugin.Point(-(L0+L1) , top_height-w1,vt_top_height+H1),
                    new Mrx.Plugin.Point(-(L0), top_height-w1, vt_top_height+H1),
                    new Mrx.Plugin.Point(-(L0), top_height+w1, vt_top_height+H1),
                    new Mrx.Plugin.Point(-(L0+L1), top_height+w1,vt_top_height+H1),
                };
            Mrx.Plugin.Point[] points29 =
                { new Mrx.Plugin.Point(-(L0+L1+L2) , top_height-w2-k, vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0), top_height-w2-k, vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0) , top_height+w2+k, vt_top_height+H2),
                    new Mrx.Plugin.Point(-(L0+L1+L2), top_height+w2+k, vt_top_height+H2),
                };
            ulong Pl19 = CCreateObject.CreatePline(ref points19[0], points19.Length, true);
            ulong Pl29 = CCreateObject.CreatePline(ref points29[0], points29.Length, true);
            ulong[] temp16 = { Pl19, Pl29 };
            ulong temp17 = CCreateObject.LoftSolid(ref temp16[0], temp16.Length);
            CCreateObject.ObjectDelete(Pl19);
            CCreateObject.ObjectDelete(Pl29);
            // All nine loft handles go into one array for the union; the returned handle ret is
            // the only object changed from here on.
            ulong[] tempx = { temp1, temp3, temp5, temp7, temp9, temp11, temp13, temp15, temp17 };
            var ret = CCreateObject.BoolUnion(ref tempx[0], tempx.Length);

            // The rotation is applied before the move, while the solid is still in its local
            // frame.
            CCreateObject.ObjectTransform_Z(ret, pole_angle);
            // The move from the origin to (x0, y0, z0) shifts the solid so that its local origin
            // lands on the placement point.
            CCreateObject.ObjectMove(ret, new Mrx.Plugin.Point(0, 0, 0), new Mrx.Plugin.Point(x0, y0, z0));

            // Every entry of s, including "color", is attached as XData under its own key.
            foreach (var item in s)
            {
                Tools.AddXData(ret, item.Key, item.Value);
            }

            foreach (var item in d)
            {
                // Numeric values are stored as text through ToString(), which uses the current
                // culture's number format.
                Tools.AddXData(ret, item.Key, item.Value.ToString());
            }

            // WebColorConverter accepts color names as well as "#RRGGBB" strings. Only the R, G
            // and B bytes are passed on, so any alpha is dropped.
            Color c = (Color)new System.Web.UI.WebControls.WebColorConverter().ConvertFromString(s["color"]);
            Tools.SetObjectColor(ret, c.R, c.G, c.B);
            // Registers the union with VolumeDiff, using the 桩号 value from d and the fixed label
            // "路基". s["color"] and d["桩号"] are read only at the end, so if either key is missing,
            // the KeyNotFoundException comes after the union already exists.
            VolumeDiff.SetDiffOption(this, ret, d["桩号"], "路基", false);
        }
    }
}

/*
 * Static, stateless helpers for a 3D editor. Some scale base-unit floats by 1000, snap them to
 * steps of 0.5 or 0.1 and format them for display. Others parse typed numbers or arithmetic into
 * values. The rest do geometry: face normals, quaternion-to-Euler conversion, mapping between 3D
 * points and window pixels, directional decimal rounding and tolerant quaternion comparison. No
 * call order is required; the only internal reuse is the quad GetNormal calling the triangle one,
 * and the quaternion comparison calling NearlyEqual.
 */
using OpenTK;
using System;
using System.Text.RegularExpressions;
using caDiy3D;
using System.Data;

namespace caDiy3D
{
    public static class _2xMath
    {
        public static float d2mm(double value)
        {
            // Scales to thousandths, then rounds a fifth of that to one decimal and multiplies
            // back, so the result snaps to a multiple of 0.5; e.g. 0.0123 gives 12.3, 2.46, 2.5
            // and 12.5. Math.Round uses banker's rounding at exact midpoints.
            return (float)Math.Round((float)(value * 1000) / 5, 1) * 5;
        }
        public static float f2mm(float value)
        {
            return (float)Math.Round((value * 1000) / 5, 1) * 5;
        }
        public static string f2mmStr(float value)
        {
            float iPCBSize = (float)Math.Round((value * 1000) / 5, 1) * 5;
            // Multiplying by 10 exposes the snapped half step: 12.5 gives 125 % 10 == 5 and prints
            // "12.5", while 12.0 prints "12".
            if ((iPCBSize * 10) % 10 == 5f)
            {
                return string.Format("{0:F1}", iPCBSize);
            }
            return string.Format("{0:0}", iPCBSize);
        }
        public static string f2Str(float value)
        {
            // The fraction is tested after truncating value*10 to an int, so 3.04 prints "3" but
            // 3.1 prints "3.1".
            if(((int)(value * 10)) % 10 != 0)
            {
                return string.Format("{0:F1}", value);
            }
            return string.Format("{0:0}", value);
        }

        public static string f2mmStrFullmm(float value)
        {
            float iPCBSize = (float)Math.Round((value * 1000) / 5, 1) * 5;
            return string.Format("{0:F1}mm", iPCBSize);
        }
        public static string f2mmStrFull(float value)
        {
            float iPCBSize = (float)Math.Round((value * 1000) / 5, 1) * 5;
            return string.Format("{0:F1}", iPCBSize);
        }
        public static string Rad2DegStrFull(float value)
        {
            float iPCBSize = (float)Math.Round((value * 180/ (float)Math.PI), 1);
            return string.Format("{0:F1}°", iPCBSize);
        }
        public static string DegStrFull(float value)
        {
            float iPCBSize = (float)Math.Round((value), 1);
            return string.Format("{0:F1}", iPCBSize);
        }

        public static bool GetText2Float(string str, ref float num)
        {
            float buff = 0;
            // Keeps only signs, dots, digits and newlines, and also removes a newline at the very
            // start.
            var reg = new Regex(@"[^-+.0-9\n]|^\n");
            // The long-vowel mark "ー" is converted to an ASCII minus before filtering, so text
            // typed with it still parses as negative.
            string expression = str.Replace("ー", "-");
            expression = reg.Replace(expression, "");
            bool ret = float.TryParse(expression, out buff);
            // On a failed parse TryParse leaves buff at 0, so num is set to 0 and false is
            // returned.
            num = buff;
            return ret;
        }
        public static bool GetText2CalcResult(float original_size, string input_str, ref float output_num)
        {
            var reg = new Regex(@"[^-+*/.0-9\n]|^\n");
            string expression = reg.Replace(input_str, "");

          
            // Rejects stacked operators or dots before digits (e.g. "5+-3", "5..3"), numbers with
            // more than one dot ("1.2.3") and any trailing operator or dot.
            if (Regex.IsMatch(expression, @"(\d*)([-|+|*|/|.])([-|+|*|/|.]+)(\d+)") ||
                Regex.IsMatch(expression, @"(\d+\.\d+)(\.\d+)+") ||
                Regex.IsMatch(expression, @"[-+*/.]+$"))
            {
                output_num = 0;
                return false;
            }
            if(Regex.IsMatch(expression, @"^\d+"))
            {
               
            }
            else if(Regex.IsMatch(expression, @"^[-+*/]?"))
            {
                // Input that doesn't start with a digit is read as relative to the current size,
                // scaled to thousandths; original_size 0.01 with "+5" becomes "10+5", which gives
                // 15. Empty input becomes just the current size.
                original_size = original_size * 1000;
                string result_string = string.Format("{0}", original_size);
                expression = expression.Insert(0, result_string);
            }
            else
            {
                output_num = 0;
                return false;
            }
            DataTable dt = new DataTable();
            // DataTable.Compute evaluates the remaining arithmetic string as an expression,
            // honoring operator precedence.
            string ret_string = dt.Compute(expression, "").ToString();

            float buff = 0;
            bool ret = float.TryParse(ret_string, out buff);
            if(ret == false)
            {
                output_num = 0;
                return false;
            }
            output_num = buff;
            return ret;
        }
        public static Vector3 GetNormal(Vector3 v0, Vector3 v1, Vector3 v2)
        {
            // The cross product of the two edges from v0, divided by its length, gives the unit
            // normal; winding order decides its direction.
            Vector3 dv1 = v1 - v0;
            Vector3 dv2 = v2 - v0;
            Vector3 cross = new Vector3(
                dv1.Y * dv2.Z - dv1.Z * dv2.Y,
                dv1.Z * dv2.X - dv1.X * dv2.Z,
                dv1.X * dv2.Y - dv1.Y * dv2.X);

            float n = (float)Math.Sqrt(cross.X * cross.X +
                                       cross.Y * cross.Y +
                                       cross.Z * cross.Z);
            // For a degenerate triangle the length is 0 and the components become NaN, which the
            // four-point overload checks for.
            cross /= n;

            return cross;
        }

        public static Vector3 GetNormal(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
        {
            Vector3 n0 = GetNormal(v0, v1, v2);
            // Splits the quad into triangles (v0,v1,v2) and (v2,v3,v0); a degenerate half is
            // zeroed so it adds nothing to the summed normal.
            Vector3 n1 = GetNormal(v2, v3, v0);
            if (float.IsNaN(n0.Length)) n0 = new Vector3();
            if (float.IsNaN(n1.Length)) n1 = new Vector3();
            Vector3 n = n0 + n1;
            n.Normalize();
            return n;
        }
        
        //クォータニオン->オイラー角
        public static Vector3 QuaternionToEuler(Quaternion tq)
        {
            Vector3 euler;
            euler = new Vector3();
            // Twice (XZ + WY) is the sine of the Y angle; the identity quaternion gives 0 here and
            // 0 for X and Z, all in radians.
            double tq2 = 2.0f * (tq.X * tq.Z + tq.W * tq.Y);
            euler.X = (float)Math.Atan2(-2f * (tq.Y * tq.Z - tq.W * tq.X), tq.W * tq.W - tq.X * tq.X - tq.Y * tq.Y + tq.Z * tq.Z);
            // Asin is only defined on [-1, 1]. Rounding can push tq2 slightly past that, and the Y
            // angle is then set to plus or minus 90 degrees by its sign.
            if (tq2 < -1.0f || 1.0f < tq2)
            {
                euler.Y = (float)(Math.Sign(tq2) * Math.PI / 2);
            }
            else
            {
                euler.Y = (float)Math.Asin(tq2);
            }
            euler.Z = (float)Math.Atan2(-2f * (tq.X * tq.Y - tq.W * tq.Z), tq.W * tq.W + tq.X * tq.X - tq.Y * tq.Y - tq.Z * tq.Z);
            return euler;
        }

        public static float RadToDeg(float rad)
        {
            return rad * 180 / (float)Math.PI;
        }
        public static float DegToRad(float deg)
        {
            return deg * (float)Math.PI / 180;
        }

        //回転角度の範囲を制限する
        public static float MaxMin(float value, float limit, float offset)
        {
            // Zero takes the else branch and is returned unchanged.
            if (value > 0)
            {
                if (value > limit)
                {
                    // An out-of-range value is pulled just inside the limit by offset; with limit
                    // 90 and offset 1, 95 becomes 89 and -95 becomes -89.
                    value = limit - offset;
                }
            }
            else
            {
                if (value < -limit)
                {
                  value = -limit + offset;
                }
            }
            return value;
        }

        //3D座標系->2D座標系
        public static bool Project(ref Vector3 v, ref float[] modelview, ref float[] projection, ref int[] viewport, out Vector3 win)
        {
            win = new Vector3();

            float aspect = viewport[2] / (float)viewport[3];
            // The 16 floats are read in array order into OpenTK's row-by-row constructor, so the
            // matrices pair with row-vector Vector4.Transform below.
            Matrix4 p = new Matrix4(
                projection[0], projection[1], projection[2], projection[3],
                projection[4], projection[5], projection[6], projection[7],
                projection[8], projection[9], projection[10], projection[11],
                projection[12], projection[13], projection[14], projection[15]);
            Matrix4 m = new Matrix4(
                modelview[0], modelview[1], modelview[2], modelview[3],
                modelview[4], modelview[5], modelview[6], modelview[7],
                modelview[8], modelview[9], modelview[10], modelview[11],
                modelview[12], modelview[13], modelview[14], modelview[15]);
            Vector4 in4 = new Vector4(v, 1f);

            // Modelview is applied first and projection second, giving clip coordinates.
            in4 = Vector4.Transform(in4, m);
            in4 = Vector4.Transform(in4, p);

            if (in4.W != 0f)
            {
                in4.X /= in4.W;
                in4.Y /= in4.W;
                in4.Z /= in4.W;

                // After the divide by W, normalized coordinates from -1 to 1 map onto the
                // viewport; x = 0 in an 800-wide viewport at origin 0 gives pixel 400. Depth maps
                // to 0 to 1.
                win.X = viewport[0] + (in4.X + 1f) * viewport[2] / 2f;
                win.Y = viewport[1] + (in4.Y + 1f) * viewport[3] / 2f;
                win.Z = (in4.Z + 1f) / 2f;

                return true;
            }
            else
            {
                // When W is 0 the divide is skipped, and win stays the zero vector.
                return false;
            }
        }
        //2D座標系->3D座標系
        public static Vector4 Unproject(ref float[] modelview, ref float[] projection, ref int[] viewport, Vector2 mouse)
        {
            Vector4 vec;

            vec.X = 2.0f * mouse.X / (float)viewport[2] - 1;
            // Y is flipped because mouse coordinates grow downward; mouse (400,300) in an 800x600
            // viewport gives (0,0).
            vec.Y = -(2.0f * mouse.Y / (float)viewport[3] - 1);
            // Z of 0 in normalized coordinates is the midpoint of the depth range.
            vec.Z = 0;
            vec.W = 1.0f;

            Matrix4 m = new Matrix4(
                projection[0], projection[1], projection[2], projection[3],
                projection[4], projection[5], projection[6], projection[7],
                projection[8], projection[9], projection[10], projection[11],
                projection[12], projection[13], projection[14], projection[15]);

            Matrix4 view = new Matrix4(
                modelview[0], modelview[1], modelview[2], modelview[3],
                modelview[4], modelview[5], modelview[6], modelview[7],
                modelview[8], modelview[9], modelview[10], modelview[11],
                modelview[12], modelview[13], modelview[14], modelview[15]);

            Matrix4 A = Matrix4.Invert(view);
            Matrix4 pInv = Matrix4.Invert(m);

            // Inverse projection is applied first and inverse modelview second, undoing Project's
            // order.
            Vector4.Transform(ref vec, ref pInv, out vec);
            Vector4.Transform(ref vec, ref A, out vec);

            // The divide by W is skipped when W is within float.Epsilon of zero. W itself is left
            // undivided in the returned vector.
            if (vec.W > float.Epsilon || vec.W < -float.Epsilon)
            {
                vec.X /= vec.W;
                vec.Y /= vec.W;
                vec.Z /= vec.W;
            }
            return vec;
        }

        public static double ToRoundDown(double dValue, int iDigits)
        {
            double dCoef = System.Math.Pow(10, iDigits);

            // Truncates toward zero at iDigits decimals: (1.239, 2) gives 1.23, and -1.239 gives
            // -1.23.
            return dValue > 0 ? System.Math.Floor(dValue * dCoef) / dCoef : System.Math.Ceiling(dValue * dCoef) / dCoef;
        }

        public static double ToRoundUp(double dValue, int iDigits)
        {
            double dCoef = System.Math.Pow(10, iDigits);

            // Rounds away from zero at iDigits decimals: (1.231, 2) gives 1.24, and -1.231 gives
            // -1.24.
            return dValue > 0 ? System.Math.Ceiling(dValue * dCoef) / dCoef : System.Math.Floor(dValue * dCoef) / dCoef;
        }

        public static bool IsCadiyQuaternionEqual(Quaternion Q1, Quaternion Q2, float threshold = 0.00001f)
        {
            // Exact equality returns early, before the per-component tolerance check.
            if (Q1 == Q2)
            {
                return true;
            }

            // Check if x, y, z, and w are approximately equal
            if (!NearlyEqual(Q1.X, Q2.X, threshold) ||
                !NearlyEqual(Q1.Y, Q2.Y, threshold) ||
                !NearlyEqual(Q1.Z, Q2.Z, threshold) ||
                !NearlyEqual(Q1.W, Q2.W, threshold))
            {
                return false;
            }

            return true;
        }

        public static bool NearlyEqual(float a, float b, float threshold)
        {
            return _2xUtility.floatEqual(a, b, threshold);
        }


        //Units using 0.001 as the base unit

        public static float f1mm(float value)
        {
            // Scales to thousandths and rounds to 0.1 without the 0.5 snapping of the f2 methods;
            // 0.01234 gives 12.3.
            return (float)Math.Round((float)(value * 1000), 1);
        }

        public static string f1mmStr(float value)
        {
            float iPCBSize = (float)Math.Round((float)(value * 1000), 1);
            return string.Format("{0:F1}", iPCBSize);
        }

        public static string f1mmStrFullmm(float value)
        {
            float iPCBSize = (float)Math.Round((float)(value * 1000), 1);
            return string.Format("{0:F1}mm", iPCBSize);
        }
        public static string f1mmStrFull(float value)
        {
            float iPCBSize = (float)Math.Round((float)(value * 1000), 1);
            return string.Format("{0:F1}", iPCBSize);
        }

        public static string ShowDisplayWithoutZero(float value)
        {
            float iPCBSize = (float)Math.Round((float)(value * 1000), 1);
            // Picks the pattern by whether the rounded value's default string contains a dot after
            // its first character, so 12.3 prints "12.3" and 12.0 prints "12".
            string iDisplayString = iPCBSize.ToString().IndexOf('.') > 0 ? "{0:F1}" : "{0:0}";
            return string.Format(iDisplayString, iPCBSize);
        }
    }
}

/*
 * Static helpers for a Unity game: a quadratic solver, copy-and-modify edits of Vector3, Vector2
 * and Color32 values, range checks and clamps, easing curves, weighted random choice, hex colour
 * parsing and a segment–circle intersection in the XZ plane. The vector and colour helpers take
 * structs by value, so each edits its own copy and returns it, and callers must assign the result
 * back. ChoiceRandom sorts its cases and passes their weights to GetRandom, then runs the case at
 * the index it returns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MyMath {
    public static QuadraticSolution SolveQuadratic(double a, double b, double c) {

        //compute descriminat
        double disc = b * b - 4 * a * c;

        //store um, roots
        double x1, x2, realPart, imaginaryPart;
        QuadraticSolution Sol = new QuadraticSolution(null);
        // The sign of the discriminant picks the case: positive gives two real roots, negative a
        // conjugate pair with real part -b/2a, and zero a single repeated root.
        if (disc > 0) {
            //computed x+ and x-
            x1 = (-b + System.Math.Sqrt(disc)) / (2 * a);
            x2 = (-b - System.Math.Sqrt(disc)) / (2 * a);
            Sol = new QuadraticSolution(new QuadraticRoot(x1, true, 0), new QuadraticRoot(x2, true, 0));
        } else
            if (disc < 0) {
            // Negating makes the discriminant positive so Sqrt returns the size of the imaginary
            // part instead of NaN.
            disc = -disc;
            realPart = (-b) / (2 * a);
            imaginaryPart = System.Math.Sqrt(disc) / (2 * a);
            Sol = new QuadraticSolution(new QuadraticRoot(realPart, false, imaginaryPart), new QuadraticRoot(realPart, false, -imaginaryPart));
        } else {
            //computed x+ = x-
            x1 = (-b + System.Math.Sqrt(disc)) / (2 * a);
            // Zero discriminant: only one root is stored, since both roots are equal.
            Sol = new QuadraticSolution(new QuadraticRoot(x1, true, 0));
        }
        return Sol;
    }

    /// <summary>
    /// Vector3 is a struct, so this changes a copy; writing only setX(v, 1) leaves the caller's v
    /// as it was.
    /// </summary>
    public static Vector3 setX(Vector3 v, float x) {
        v.x = x;
        return v;
    }

    public static Vector3 setY(Vector3 v, float y) {
        v.y = y;
        return v;
    }

    public static Vector3 setZ(Vector3 v, float z) {
        v.z = z;
        return v;
    }

    public static Vector3 addX(Vector3 v, float x) {
        v.x += x;
        return v;
    }

    public static Vector3 addY(Vector3 v, float y) {
        v.y += y;
        return v;
    }

    public static Vector3 addZ(Vector3 v, float z) {
        v.z += z;
        return v;
    }

    public static Vector3 setXYZ(Vector3 v, float x, float y, float z) {
        v.x = x;
        v.y = y;
        v.z = z;
        return v;
    }

    public static Vector3 clampY(Vector3 v, float minY, float maxY) {
        v.y = Mathf.Clamp(v.y, minY, maxY);
        return v;
    }
    public static Vector3 clampX(Vector3 v, float minX, float maxX) {
        v.x = Mathf.Clamp(v.x, minX, maxX);
        return v;
    }
    public static Vector3 clampZ(Vector3 v, float minZ, float maxZ) {
        v.z = Mathf.Clamp(v.z, minZ, maxZ);
        return v;
    }

    /// <summary>
    /// Returns the smaller of the two; when they are equal either value is the same.
    /// </summary>
    public static float getLower(float a, float b) {
        if (a >= b) return b;
        return a;
    }
    public static float getUpper(float a, float b) {
        if (a <= b) return b;
        return a;
    }


    public static float LerpUnclamped(float from, float to, float value) {
        return (1.0f - value) * from + value * to;
    }

    /// <summary>
    /// Example: from 2, to 6, value 8 gives 1.5, so results outside 0..1 are kept; from equal to to
    /// divides by zero and gives infinity or NaN.
    /// </summary>
    public static float InverseLerpUnclamped(float from, float to, float value) {
        return (value - from) / (to - from);
    }

    public static Vector3 Vector3LerpUnClamped(Vector3 v1, Vector3 v2, float value)
    {
        return new Vector3(v1.x + (v2.x - v1.x) * value, v1.y + (v2.y - v1.y) * value, v1.z + (v2.z - v1.z) * value);
    }

    public static Vector3 tripleInverseLerp(Vector3 min, Vector3 max, Vector3 pt)
    {
        return new Vector3(InverseLerpUnclamped(min.x, max.x, pt.x), InverseLerpUnclamped(min.y, max.y, pt.y), InverseLerpUnclamped(min.z, max.z, pt.z));
    }

    public static float easeInQuad(float start, float end, float value)
    {
        // end becomes the range, so the result is start + range * value squared.
        end -= start;
        return end * value * value + start;
    }

    public static float easeOutQuart(float start, float end, float value)
    {
        // Gives start + range * (1 - (value-1)^4); at value 0.5 that is 1 - 0.0625 = 0.9375 of the
        // range.
        value -= 1;
        end -= start;
        return -end * (value * value * value * value - 1) + start;
    }

    public static float customEasing(float start, float end, float value, params float[] pts)
    {
        // Keeping value below 1 keeps index at most pts.Length - 2, so pts[index + 1] stays inside
        // the array.
        value = Mathf.Clamp(value, 0.0001f, 0.999f);
        if(pts.Length < 2)
        {
          return  Mathf.Lerp(start, end, value);
        }
        // Example: pts {0, 0.5, 1} and value 0.75 give 1.5, so index 1 and t 0.5, blending 0.5 and
        // 1 of the range to 0.75 of it.
        value *= pts.Length - 1;
        int index = (int)value;

        float t = value - index;
        end -= start;

        float pointB = pts[index] * end;
        float pointA = pts[index + 1] * end;

        return Mathf.Lerp(pointB, pointA, t) + start;
    }
    public static Vector3 mulX(Vector3 v, float x) {
        v.x *= x;
        return v;
    }

    public static Vector3 mulY(Vector3 v, float y) {
        v.y *= y;
        return v;
    }

    public static Vector3 mulZ(Vector3 v, float z) {
        v.z *= z;
        return v;
    }

    public static Vector3 mulXYZ(Vector3 v, float x, float y, float z) {
        v.x *= x;
        v.y *= y;
        v.z *= z;
        return v;
    }

    public static Vector2 V3toV2xy(Vector3 v) {
        return new Vector2(v.x, v.y);
    }
    public static Vector2 V3toV2xz(Vector3 v) {
        return new Vector2(v.x, v.z);
    }
    /// <summary>
    /// Swaps the y and z components, such as between a y-up point and an xz-plane layout.
    /// </summary>
    public static Vector3 V3SwapYZ(Vector3 v) {
        float y = v.y;
        v.y = v.z;
        v.z = y;
        return v;
    }

    public static Vector2 setX(Vector2 v, float x) {
        v.x = x;
        return v;
    }
    public static Vector2 setY(Vector2 v, float y) {
        v.y = y;
        return v;
    }

    /// <summary>
    /// Bounds may be given in either order; skinWidth widens both ends and the ends themselves stay
    /// excluded.
    /// </summary>
    public static bool isBetween(float a, float b, float x, float skinWidth) {
        return ((x > (a - skinWidth) && x < (b + skinWidth)) || (x > (b - skinWidth) && x < (a + skinWidth)));
    }
    public static bool isBetween(float a, float b, float x) {
        return ((x > (a) && x < (b)) || (x > (b) && x < (a)));
    }
    public static bool isBetweenDeviation(float center, float distance, float x) {
        // True only strictly inside (center - distance, center + distance).
        return (x - center < distance && x - center > -distance);
    }

    public static float clamp(float a, float b, float x) {
        float small = a;
        float big = b;
        // Swaps the bounds when they are reversed, because Mathf.Clamp expects min before max.
        if (small > big) {
            small = b;
            big = a;
        }
        return Mathf.Clamp(x, small, big);
    }

    public static float AngleVectorPlane(Vector3 vector, Vector3 normal) {

        // Acos needs the dot product inside -1..1, so both vectors should be unit length; the
        // result is in radians, with a vector along the normal giving pi/2.
        float angle = Mathf.Acos(Vector3.Dot(vector, normal));
        return (90 * Mathf.Deg2Rad) - angle;

    }

    public static float DistanceXZ(Vector3 v1, Vector3 v2) {
        v1.y = 0.0f;
        v2.y = 0.0f;
        return Vector3.Distance(v1, v2);
    }

    public static float AngleAroundAxis(Vector3 v1, Vector3 v2, Vector3 v3) {
        // Returns only a sign: -1 when the cross product points away from v3 or is perpendicular
        // to it, as for parallel v1 and v2.
        if ((Vector3.Dot(Vector3.Cross(v1, v2), v3)) <= 0.0f) {
            return -1.0f;
        }
        return 1.0f;
    }

    public static int getIndexOf(object[] arr, object searchItem, int defaultIndex = -1) {
        for (int i = 0; i < arr.Length; i++) {
            // The static Equals accepts nulls in the array or as the search item; the first match
            // wins.
            if (Equals(arr[i], searchItem)) {
                return i;
            }
        }
        return defaultIndex;
    }

    public static Color setAlpha(Color32 c, float a) {
        // a is a 0..255 byte value and the cast drops any fraction; the Color32 to Color
        // conversion then scales the channels to 0..1.
        c.a = (byte)a;
        return c;
    }

    public static Color setColorGray(Color32 c, float rgb) {
        c.r = (byte)rgb;
        c.b = (byte)rgb;
        c.g = (byte)rgb;
        return c;
    }

    public static float clampToArrayPoints(float num, float[] clampPoints) {
        // Returns the first point strictly greater than num, so the points should ascend; with {1,
        // 2, 5}, 1.5 gives 2, 2 gives 5 and 7 falls through to 5.
        for (int i = 0; i < clampPoints.Length; i++) {
            if (num < clampPoints[i]) {
                return clampPoints[i];
            }
        }
        // Needs at least one point, since an empty array has no last element.
        return clampPoints[clampPoints.Length - 1];
    }

    public static float clampToArrayPoints(float num, float[] clampPoints, out int index) {
        for (int i = 0; i < clampPoints.Length; i++) {
            if (num < clampPoints[i]) {
                index = i;
                return clampPoints[i];
            }
        }
        index = clampPoints.Length - 1;
        return clampPoints[clampPoints.Length - 1];

    }

    public static Vector3 ClampVector(Vector3 vector, Vector3 min, Vector3 max) {
        vector.x = Mathf.Clamp(vector.x, min.x, max.x);
        vector.y = Mathf.Clamp(vector.y, min.y, max.y);
        vector.z = Mathf.Clamp(vector.z, min.z, max.z);
        return vector;
    }

    /// <summary>
    /// Selection sort: each pass finds the smallest remaining value and swaps it to position i,
    /// making the same swap in o so pairs stay aligned; o must be at least as long as val.
    /// </summary>
    public static void sortObjArrayByFArrayAscending(Object[] o, float[] val) {
        float k = float.MaxValue;
        int p = 0;
        for (var i = 0; i < val.Length - 1; i++) {
            k = float.MaxValue;
            for (var j = i; j < val.Length; j++) {
                if (val[j] < k) {
                    k = val[j];
                    p = j;
                }
            }

            var temp = val[p];
            val[p] = val[i];
            val[i] = temp;

            var o_temp = o[p];
            o[p] = o[i];
            o[i] = o_temp;
        }
    }

    public static string trimName(string value, int limit) {
        string trimmed = value;
        if (value.Length > limit) {
            trimmed = value.Substring(0, limit);
        }
        // The ".." suffix is added even when value fits within limit.
        return trimmed + "..";
    }

    public static System.Collections.Generic.List<string> arrayToList(string[] array) {
        return System.Linq.Enumerable.ToList(array);
    }

    public static System.Collections.Generic.List<int> arrayToList(int[] array) {
        return System.Linq.Enumerable.ToList(array);
    }

    public static System.Collections.Generic.List<float> arrayToList(float[] array) {
        return System.Linq.Enumerable.ToList(array);
    }

    public static System.TimeSpan epocToTimeSpan(int epocValue) {

        System.DateTime startTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
        // Seconds since the Unix epoch become a local DateTime; the TimeSpan built from its Ticks
        // counts from year 1, not from the epoch.
        startTime = startTime.AddSeconds((double)epocValue).ToLocalTime();

        return System.TimeSpan.FromTicks(startTime.Ticks);
    }

    public static int RandomSign() {
        // Random.Range with int arguments excludes the upper bound, so it returns only 0 or 1,
        // each half the time.
        if (Random.Range(0, 2) == 0)
            return -1;

        return 1;
    }
    /// <summary>
    /// Joins the clock ticks, a nine-digit random number and the time since startup, so two calls
    /// in the same tick still tend to differ.
    /// </summary>
    public static string getUniqueKey() {
        return System.DateTime.Now.Ticks.ToString() + ":" +
        Random.Range(100000000, 999999999).ToString() + ":" +
        Time.realtimeSinceStartup.ToString();
    }

    //The chord that is formed by the cicle and line intersection 
    public static Vector3 getLineCircleIntersectionPoint(float centerInX, float centerInY, float radius, Vector3 startingPoint, Vector3 endPoint) {
        // t of the intersection between a line with center as circle center and end point and the line made
        //Returns a vector on the largest chord (lefter most) of the line starting from center
        float directionVectorX = endPoint.x - startingPoint.x;
        // Only x and z are used: the circle's second centre coordinate is matched against z, and
        // the y of any point this returns is 0.
        float directionVectorY = endPoint.z - startingPoint.z;

        // Putting start + t * direction into the circle equation gives parA*t^2 + parB*t + parC =
        // 0, and the roots are where the line meets the circle.
        float parA = directionVectorX * directionVectorX + directionVectorY * directionVectorY;
        float parB = 2f * (directionVectorX * (startingPoint.x - centerInX) + directionVectorY * (startingPoint.z - centerInY));
        float parC = (startingPoint.x - centerInX) * (startingPoint.x - centerInX) +
            (startingPoint.z - centerInY) * (startingPoint.z - centerInY) - radius * radius;

        float s = parB * parB - 4f * parA * parC;

        // A zero-length segment or a negative discriminant means no intersection and returns a NaN
        // vector, which CorrectNaN can turn into zeros.
        if (parA <= 0.0000001f || s < 0) {
            return new Vector3(float.NaN, float.NaN, float.NaN);
        } else if (s == 0) {
            float t = -parB / (2f * parA);
            return new Vector3((float)(startingPoint.x + t * directionVectorX), 0f, (float)(startingPoint.z + t * directionVectorY));
        } else {
            // With parA positive, adding the square root gives the larger t, the intersection
            // farther along the direction.
            float t = (float)((-parB + Mathf.Sqrt(s)) / (2f * parA));

            // The point is used only when t lies strictly between the start (0) and the end (1) of
            // the segment.
            if (t > 0 && t < 1) {
                return new Vector3((float)(startingPoint.x + t * directionVectorX), 0f, (float)(startingPoint.z + t * directionVectorY));
            } else {
                return startingPoint.normalized * 65f;
            }
        }
    }

    [System.Serializable]
    public class Case {
        [Range(0, 100)]
        public float percent;
        public System.Action case_execute;
        public Case(float percent, System.Action case_execute) {
            this.percent = percent;
            this.case_execute = case_execute;
        }
        public void Execute() {
            if (case_execute != null)
                case_execute();
        }

        public float Percent
        {
            // The stored 0..100 percentage becomes a 0..1 weight for GetRandom.
            get { return percent / 100f; }
        }
        public int CompareTo(object obj) {
            return (Percent.CompareTo(((Case)obj).Percent));
        }
    }
    public static void ChoiceRandom(params Case[] items) {
        // Negating the comparison sorts cases from the highest Percent to the lowest before
        // choosing.
        System.Array.Sort(items, (Case x, Case y) => { return -x.CompareTo(y); });
        float[] a = new float[items.Length];
        for (int i = 0; i < items.Length; i++) {
            a[i] = items[i].Percent;
        }
        var choice = GetRandom(a);
        items[choice].Execute();
    }

    public static int GetRandom(float[] probability) {
        float total = 0;
        for (int i = 0; i < probability.Length; i++) {
            total += probability[i];
        }

        // Only logs the error and carries on; the random point is scaled by total, so the weights
        // work as relative weights anyway.
        if (total > 1.1f) {
            Debug.LogError("Overall probability is greater than 1");
        }

        float randomPoint = Random.value * total;

        // Walks the weights and subtracts each one passed; with {0.5, 0.3, 0.2} and a random point
        // of 0.6, index 0 is skipped and 0.1 falls in index 1.
        for (int i = 0; i < probability.Length; i++) {
            if (randomPoint <= probability[i]) {
                return i;
            } else {
                randomPoint -= probability[i];
            }
        }
        // Reached when float rounding leaves the point just past the last weight, and also for an
        // empty array, where it returns -1.
        return probability.Length - 1;
    }


    public static int ParseInt(string value, int defaultValue = 0) {
        // A null string returns the default without logging; a string that fails to parse logs its
        // message and also returns the default.
        if (value == null) {
            return defaultValue;
        }
        int ret;
        try {
            ret = int.Parse(value);
        }
        catch (System.Exception ex) {
            Debug.Log("Invalid String" + ex.Message);
            return defaultValue;
        }
        return ret;
    }

    public static Color GetColorFromString(string hexString) {
        //"FFFFFF00"
        float r = MyMath.HexToFloatNormalized(hexString.Substring(0, 2));
        float g = MyMath.HexToFloatNormalized(hexString.Substring(2, 2));
        float b = MyMath.HexToFloatNormalized(hexString.Substring(4, 2));
        float a = 1;
        if (hexString.Length > 6) {
            a = MyMath.HexToFloatNormalized(hexString.Substring(6, 2));
        }
        return new Color(r, g, b, a);
    }

    public static int HexToDec(string hex) {
        return System.Convert.ToInt32(hex, 16);
    }

    public static float HexToFloatNormalized(string hex) {
        // Divides by 255 so that a two-digit hex byte maps to 0..1, with "FF" giving 1.
        float ConversionFloat = 1f / 255f;
        return HexToDec(hex) * ConversionFloat;
    }

    internal static Vector3 CorrectNaN(Vector3 temp) {
        // Each NaN component becomes 0 and the others stay, which clears the NaN vector from
        // getLineCircleIntersectionPoint.
        return new Vector3(float.IsNaN(temp.x) ? 0f : temp.x, float.IsNaN(temp.y) ? 0f : temp.y, float.IsNaN(temp.z) ? 0f : temp.z);
    }
}

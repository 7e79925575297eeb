// Stand-in for the Unity engine's math types: Rect, RectOffset, Bounds, Ray, Plane, AnimationCurve and Keyframe.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;

namespace UnityEngine
{
    [Serializable]
    public struct Rect : IEquatable<Rect>, IFormattable
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Rect(Vector2 position, Vector2 size) { x = position.x; y = position.y; width = size.x; height = size.y; }
        public Rect(Rect source) { x = source.x; y = source.y; width = source.width; height = source.height; }

        public static Rect zero => new Rect(0f, 0f, 0f, 0f);
        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) => new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
        public void Set(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        [JsonIgnore] public Vector2 position { get { return new Vector2(x, y); } set { x = value.x; y = value.y; } }
        [JsonIgnore] public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } set { x = value.x - width / 2f; y = value.y - height / 2f; } }
        [JsonIgnore] public Vector2 min { get { return new Vector2(xMin, yMin); } set { xMin = value.x; yMin = value.y; } }
        [JsonIgnore] public Vector2 max { get { return new Vector2(xMax, yMax); } set { xMax = value.x; yMax = value.y; } }
        [JsonIgnore] public Vector2 size { get { return new Vector2(width, height); } set { width = value.x; height = value.y; } }
        /// <summary>
        /// xMin and yMin give the smaller edge and xMax and yMax the larger even when width or
        /// height is negative, unlike Unity, where xMin is x and xMax is x + width: Rect(10, 0, -4,
        /// 1) has xMin 6 and xMax 10 here but xMin 10 and xMax 6 in Unity, so Contains, Overlaps,
        /// min and max differ for inverted rects.
        /// </summary>
        [JsonIgnore] public float xMin { get { return Math.Min(x, x + width); } set { float oldxmax = xMax; x = value; width = oldxmax - x; } }
        [JsonIgnore] public float yMin { get { return Math.Min(y, y + height); } set { float oldymax = yMax; y = value; height = oldymax - y; } }
        [JsonIgnore] public float xMax { get { return Math.Max(x, x + width); } set { width = value - x; } }
        [JsonIgnore] public float yMax { get { return Math.Max(y, y + height); } set { height = value - y; } }

        public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        public bool Contains(Vector3 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        /// <summary>
        /// allowInverse is ignored by both overloads that take it; in Unity, false makes an
        /// inverted rect test against its unordered edges, while here the edges above are always
        /// ordered, so true and false behave alike.
        /// </summary>
        public bool Contains(Vector3 point, bool allowInverse) => Contains(point);

        public bool Overlaps(Rect other) => other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
        public bool Overlaps(Rect other, bool allowInverse) => Overlaps(other);

        public static bool operator ==(Rect lhs, Rect rhs) => lhs.x == rhs.x && lhs.y == rhs.y && lhs.width == rhs.width && lhs.height == rhs.height;
        public static bool operator !=(Rect lhs, Rect rhs) => !(lhs == rhs);
        public override bool Equals(object other) => other is Rect r && Equals(r);
        public bool Equals(Rect other) => this == other;
        public override int GetHashCode() => x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1);
        public override string ToString() => ToString(null, null);
        public string ToString(string format) => ToString(format, null);
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrEmpty(format)) format = "F2";
            if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture.NumberFormat;
            return string.Format("(x:{0}, y:{1}, width:{2}, height:{3})", x.ToString(format, formatProvider), y.ToString(format, formatProvider), width.ToString(format, formatProvider), height.ToString(format, formatProvider));
        }
    }

    [Serializable]
    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;

        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }

        [JsonIgnore] public int horizontal => left + right;
        [JsonIgnore] public int vertical => top + bottom;

        public Rect Add(Rect rect) => new Rect(rect.x - left, rect.y - top, rect.width + left + right, rect.height + top + bottom);
        public Rect Remove(Rect rect) => new Rect(rect.x + left, rect.y + top, rect.width - left - right, rect.height - top - bottom);
        public override string ToString() => string.Format("RectOffset (l:{0} r:{1} t:{2} b:{3})", left, right, top, bottom);
    }

    [Serializable]
    public struct Bounds : IEquatable<Bounds>
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        [JsonIgnore] public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
        [JsonIgnore] public Vector3 min { get { return center - extents; } set { SetMinMax(value, max); } }
        [JsonIgnore] public Vector3 max { get { return center + extents; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            extents = (max - min) * 0.5f;
            center = min + extents;
        }

        public void Encapsulate(Vector3 point) => SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
        public void Encapsulate(Bounds bounds)
        {
            Encapsulate(bounds.center - bounds.extents);
            Encapsulate(bounds.center + bounds.extents);
        }

        public void Expand(float amount) { amount *= 0.5f; extents += new Vector3(amount, amount, amount); }
        public void Expand(Vector3 amount) { extents += amount * 0.5f; }

        public bool Contains(Vector3 point)
        {
            Vector3 lo = min, hi = max;
            return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
        }

        public bool Intersects(Bounds bounds)
        {
            Vector3 aMin = min, aMax = max, bMin = bounds.min, bMax = bounds.max;
            return aMin.x <= bMax.x && aMax.x >= bMin.x && aMin.y <= bMax.y && aMax.y >= bMin.y && aMin.z <= bMax.z && aMax.z >= bMin.z;
        }

        public Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 lo = min, hi = max;
            return new Vector3(Mathf.Clamp(point.x, lo.x, hi.x), Mathf.Clamp(point.y, lo.y, hi.y), Mathf.Clamp(point.z, lo.z, hi.z));
        }

        public float SqrDistance(Vector3 point) => (ClosestPoint(point) - point).sqrMagnitude;

        public static bool operator ==(Bounds lhs, Bounds rhs) => lhs.center == rhs.center && lhs.extents == rhs.extents;
        public static bool operator !=(Bounds lhs, Bounds rhs) => !(lhs == rhs);
        public override bool Equals(object other) => other is Bounds b && Equals(b);
        public bool Equals(Bounds other) => center.Equals(other.center) && extents.Equals(other.extents);
        public override int GetHashCode() => center.GetHashCode() ^ (extents.GetHashCode() << 2);
        public override string ToString() => string.Format("Center: {0}, Extents: {1}", center, extents);
    }

    [Serializable]
    public struct Ray
    {
        Vector3 m_Origin;
        Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

        public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

        public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;
        public override string ToString() => string.Format("Origin: {0}, Dir: {1}", m_Origin, m_Direction);
    }

    [Serializable]
    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
        public Plane(Vector3 inNormal, float d) { normal = inNormal.normalized; distance = d; }
        public Plane(Vector3 a, Vector3 b, Vector3 c) { normal = Vector3.Cross(b - a, c - a).normalized; distance = -Vector3.Dot(normal, a); }

        [JsonIgnore] public Plane flipped => new Plane { normal = -normal, distance = -distance };

        public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
        public void Set3Points(Vector3 a, Vector3 b, Vector3 c) { this = new Plane(a, b, c); }
        public void Flip() { normal = -normal; distance = -distance; }

        public float GetDistanceToPoint(Vector3 point) => Vector3.Dot(normal, point) + distance;
        public bool GetSide(Vector3 point) => Vector3.Dot(normal, point) + distance > 0f;
        public bool SameSide(Vector3 inPt0, Vector3 inPt1) { float d0 = GetDistanceToPoint(inPt0), d1 = GetDistanceToPoint(inPt1); return (d0 > 0f && d1 > 0f) || (d0 <= 0f && d1 <= 0f); }
        public Vector3 ClosestPointOnPlane(Vector3 point) => point - normal * (Vector3.Dot(normal, point) + distance);

        public bool Raycast(Ray ray, out float enter)
        {
            float vdot = Vector3.Dot(ray.direction, normal);
            float ndot = -Vector3.Dot(ray.origin, normal) - distance;
            if (Mathf.Approximately(vdot, 0f)) { enter = 0f; return false; }
            enter = ndot / vdot;
            return enter > 0f;
        }

        public override string ToString()
            => string.Format("(normal:{0}, distance:{1})", normal, distance.ToString("F2", CultureInfo.InvariantCulture.NumberFormat));
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    // Evaluates as straight lines between keys (tangents are kept but not used), held flat past the ends.
    [Serializable]
    public class AnimationCurve
    {
        readonly List<Keyframe> list = new List<Keyframe>();

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get { return list.ToArray(); }
            set
            {
                list.Clear();
                if (value != null) list.AddRange(value);
                list.Sort((p, q) => p.time.CompareTo(q.time));
            }
        }

        [JsonIgnore] public int length => list.Count;
        public Keyframe this[int index] => list[index];

        public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));
        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < list.Count && list[i].time < key.time) i++;
            if (i < list.Count && list[i].time == key.time) return -1;
            list.Insert(i, key);
            return i;
        }

        public int MoveKey(int index, Keyframe key)
        {
            list.RemoveAt(index);
            // If another key already sits at key.time, AddKey refuses it, so the old key is
            // removed, nothing is inserted and -1 is returned; Unity instead keeps the moved key
            // and puts it at the old key's time.
            int i = AddKey(key);
            return i;
        }

        public void RemoveKey(int index) => list.RemoveAt(index);

        /// <summary>
        /// Unity interpolates between keys as a cubic Hermite using the tangents, so values between
        /// keys differ from this straight line unless both tangents equal the segment's slope, as
        /// in curves made by Linear.
        /// </summary>
        public float Evaluate(float time)
        {
            int n = list.Count;
            if (n == 0) return 0f;
            if (time <= list[0].time) return list[0].value;
            if (time >= list[n - 1].time) return list[n - 1].value;
            for (int i = 1; i < n; i++)
            {
                Keyframe k1 = list[i];
                if (time <= k1.time)
                {
                    Keyframe k0 = list[i - 1];
                    float span = k1.time - k0.time;
                    if (span <= 0f) return k1.value;
                    return k0.value + (k1.value - k0.value) * ((time - k0.time) / span);
                }
            }
            return list[n - 1].value;
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value) => Linear(timeStart, value, timeEnd, value);

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        /// <summary>
        /// With Evaluate ignoring tangents, this curve runs as a straight line between its two keys
        /// here, while in Unity its zero tangents make it start and end flat.
        /// </summary>
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }
    }
}

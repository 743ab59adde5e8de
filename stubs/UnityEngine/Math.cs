// Stand-in for the Unity engine: vectors, colors, rectangles and Mathf, with the members the scripts use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x_, float y_)
        {
            x = x_;
            y = y_;
        }

        public static implicit operator Vector3(Vector2 vector_)
        {
            return new Vector3(vector_.x, vector_.y, 0f);
        }

        public static implicit operator Vector2(Vector3 vector_)
        {
            return new Vector2(vector_.x, vector_.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x_, float y_, float z_)
        {
            x = x_;
            y = y_;
            z = z_;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }

        public float magnitude
        {
            get { return MathF.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a_, Vector3 b_)
        {
            return new Vector3(a_.x + b_.x, a_.y + b_.y, a_.z + b_.z);
        }

        public static Vector3 operator *(Vector3 a_, float d_)
        {
            return new Vector3(a_.x * d_, a_.y * d_, a_.z * d_);
        }

        public static Vector3 ClampMagnitude(Vector3 vector_, float maxLength_)
        {
            return vector_.magnitude > maxLength_ ? vector_ * (maxLength_ / vector_.magnitude) : vector_;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r_, float g_, float b_, float a_)
        {
            r = r_;
            g = g_;
            b = b_;
            a = a_;
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }

        public static Color black
        {
            get { return new Color(0f, 0f, 0f, 1f); }
        }

        public static Color Lerp(Color a_, Color b_, float t_)
        {
            t_ = Mathf.Clamp01(t_);
            return new Color(a_.r + (b_.r - a_.r) * t_, a_.g + (b_.g - a_.g) * t_, a_.b + (b_.b - a_.b) * t_, a_.a + (b_.a - a_.a) * t_);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x_, float y_, float width_, float height_)
        {
            x = x_;
            y = y_;
            width = width_;
            height = height_;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value_, float min_, float max_)
        {
            // Math.Clamp throws ArgumentException when min_ is greater than max_, unlike Unity's
            // Mathf.Clamp, which only compares and never throws.
            return Math.Clamp(value_, min_, max_);
        }

        public static float Clamp01(float value_)
        {
            return Math.Clamp(value_, 0f, 1f);
        }

        public static float Lerp(float a_, float b_, float t_)
        {
            return a_ + (b_ - a_) * Clamp01(t_);
        }

        public static int Min(int a_, int b_)
        {
            return Math.Min(a_, b_);
        }

        public static int Max(int a_, int b_)
        {
            return Math.Max(a_, b_);
        }
    }
}

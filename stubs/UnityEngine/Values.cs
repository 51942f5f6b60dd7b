// A plain stand-in for the Unity engine: vectors and colours.
namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public static Vector2 zero = new Vector2(0, 0);
    public static Vector2 right = new Vector2(1, 0);

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 operator +(Vector2 a, Vector2 b)
    {
        return new Vector2(a.x + b.x, a.y + b.y);
    }

    public static Vector2 operator *(Vector2 a, float d)
    {
        return new Vector2(a.x * d, a.y * d);
    }

    public static implicit operator Vector2(Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }

    public static implicit operator Vector3(Vector2 v)
    {
        return new Vector3(v.x, v.y, 0);
    }

    /// <summary>
    /// Prints each float in full as .NET formats it, where Unity's Vector2, Vector3 and Color round
    /// to a fixed number of decimals.
    /// </summary>
    public override string ToString()
    {
        return $"({x}, {y})";
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public override string ToString()
    {
        return $"({x}, {y}, {z})";
    }
}

public struct Color
{
    public float r, g, b, a;
    public static Color white = new Color(1, 1, 1, 1);

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public override string ToString()
    {
        return $"RGBA({r}, {g}, {b}, {a})";
    }
}

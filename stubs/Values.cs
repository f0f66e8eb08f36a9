// Stand-in for Unity's value types and services (not rebuilt): only the members that the scripts and the start call.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 right => new Vector2(1, 0);
    /// <summary>
    /// A zero vector gives NaN here, whereas Unity's normalized returns zero.
    /// </summary>
    public Vector2 normalized => this * (1 / MathF.Sqrt(x * x + y * y));

    public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
    public static Vector2 operator -(Vector2 v) => v * -1;
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y;

    public Vector3(float x, float y) { this.x = x; this.y = y; }

    public static Vector3 up => new Vector3(0, 1);

    public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f);
    public static Vector3 operator -(Vector3 v) => v * -1;
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
}

public static class Mathf
{
    public static float Min(float a, float b) => Math.Min(a, b);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
    public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
}

public static class Time
{
    public static float time, deltaTime;
}

public static class Input
{
    // Held axes, set by the start.
    public static Dictionary<string, float> axes = new Dictionary<string, float>();

    /// <summary>
    /// An unset axis gives 0 here, whereas Unity throws for an axis it does not know.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public static class Application
{
    public static bool hasQuit;

    public static void Quit() { hasQuit = true; }
}

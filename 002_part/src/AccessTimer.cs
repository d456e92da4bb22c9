/*
 * Reading value, or converting the timer to T, calls autoUpdate only once interval seconds of
 * Time.time have passed, and otherwise returns the stored result.
 */
using System;
using UnityEngine;

// A value that autoUpdate computes again at most once an interval.
public class AccessTimer<T>
{
    T m_value;
    /// <summary>
    /// Starting at MinValue makes the first read compute, since Time.time minus it exceeds any
    /// finite interval.
    /// </summary>
    float updated = float.MinValue;

    public static implicit operator T(AccessTimer<T> timer)
    {
        return timer.value;
    }
    public AccessTimer(float interval, bool b, string name)
    {
        this.interval = interval;
    }
    public float interval { get; set; }
    public Func<T> autoUpdate { get; set; }
    public T value
    {
        get
        {
            if (Time.time - updated >= interval)
            {
                updated = Time.time;
                m_value = autoUpdate();
            }
            return m_value;
        }
    }
}

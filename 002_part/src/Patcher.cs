/*
 * Method-call logging with Harmony. EnableMethodLog installs one prefix, Log, on the methods
 * declared by Base and its subclasses, and the prefix prints a line only while the setting is on.
 */
using System;
using System.Linq;
using System.Reflection;
using HarmonyLib;
using UnityEngine;

// Logs each call of the game's own behaviours' methods while settings.enableMethodLog is on.
public static class Patcher
{
    /// <summary>
    /// ThreadStatic gives each thread its own guard.
    /// </summary>
    [ThreadStatic] static bool logging;

    public static void EnableMethodLog()
    {
        // Patching happens once per process; a later call finds the methodLog patches and returns.
        if (Harmony.HasAnyPatches("methodLog")) return;
        var h = new Harmony("methodLog");
        var prefix = new HarmonyMethod(typeof(Patcher).GetMethod(nameof(Log), BindingFlags.Static | BindingFlags.NonPublic));
        foreach (var t in typeof(Base).Assembly.GetTypes().Where(a => typeof(Base).IsAssignableFrom(a) && !a.ContainsGenericParameters))
            foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!m.IsAbstract && !m.ContainsGenericParameters && m.GetMethodBody() != null)
                    h.Patch(m, prefix);
    }

    static void Log(MethodBase __originalMethod)
    {
        // The guard stops recursion: reading Base.settings runs a patched Base getter, which would
        // call Log again.
        if (logging) return;
        logging = true;
        if (Base.settings && Base.settings.enableMethodLog)
            Debug.Log("call " + __originalMethod.DeclaringType.Name + "." + __originalMethod.Name);
        logging = false;
    }
}

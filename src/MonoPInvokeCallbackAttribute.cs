/*
 * Declares an attribute whose constructor accepts a type but keeps nothing, so its whole effect is
 * the marker it leaves on a method for the runtime to find.
 */
using System;
using UnityEngine;

/// Provides optimization for Mono on mobile platforms. P/Invoke methods which are marked with this
/// attribute will not marshal through a generic delegate. The class parameter should be passed to the
/// constructor in order to determine the method during initialization.
/// http://www.mono-project.com/docs/advanced/pinvoke/#reverse-p/invoke-performance
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(System.Type type) {}
}

/*
 * Passes error messages unchanged to Unity's Debug.LogError.
 */
using UnityEngine;

namespace Galletor.Framework.Log
{
    public static class MLogger
    {
        public static void LogError(string message)
        {
            Debug.LogError(message);
        }
    }
}

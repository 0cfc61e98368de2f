/*
 * Static wrappers over Unity's Debug logging. Calls to Log are compiled out unless the VERBOSE
 * symbol is defined, while the warning, error and exception variants always log.
 */
using System.Diagnostics;

using UnityEngine;
using Debug = UnityEngine.Debug;

public static class PlexDebug 
{
        [Conditional("VERBOSE")]
        public static void Log(string message, Object obj = null)
        {
            Debug.Log(message,obj);
        }

        public static void LogWarning(string message, Object obj = null)
        {

            Debug.LogWarning(message, obj);

        }

        public static void LogError(string message, Object obj = null)
        {

            Debug.LogError(message, obj);

        }
        /// <summary>
        /// Logs only the exception's message, as an error.
        /// </summary>
        public static void LogException(System.Exception e)
        {

            Debug.LogError(e.Message);

        }
    
}

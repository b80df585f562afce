/*
 * Provides static logging entry points whose bodies are empty, so calls through this class produce
 * no output.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.lib
{
	public static class Debug
	{
        public static void Log(object obj)
        {
        }

        public static void LogError(object msg)
        {
        }

        public static void LogException(Exception msg)
        {
        }
    }
}

/*
 * Holds process-wide helpers: a debug writer to standard error, a shared list of translation
 * forms, and a code table keyed by tool id and key that IsiListKode fills and ProsesCode reads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsalin
{
    public static class App
    {
        private static readonly Dictionary<(int, string), string> Codes = new();

        public static List<Form> TranslateForms { get; } = new();

        public static bool IsDevelopment => true;

        public static void Debug(string message, string tag)
        {
            Console.Error.WriteLine("[" + tag + "] " + message);
        }

        /// <summary>
        /// The type argument is not used, and storing the same tool id and key again overwrites the
        /// earlier value.
        /// </summary>
        public static void IsiListKode(int toolId, int type, string key, string value)
        {
            Codes[(toolId, key)] = value;
        }

        /// <summary>
        /// Throws KeyNotFoundException for a pair that IsiListKode never stored.
        /// </summary>
        public static string ProsesCode(int toolId, string key)
        {
            return Codes[(toolId, key)];
        }
    }
}

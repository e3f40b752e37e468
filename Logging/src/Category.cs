/*
 * String constants naming log categories; Information is UIListener's default category.
 */
using System;

namespace Logging
{
    public struct Category
    {
        public const String Information = "Information";
        public const String Warning = "Warning";
        public const String Error = "Error";
    }
}

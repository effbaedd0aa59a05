/*
 * Holds a regex constant that matches digit-only text, including the empty string.
 */
using System;

namespace TorsaRen.Extend
{
    public static class ExRegex
    {
        public const String cOnlyNumber = @"^[0-9]*$";
    }
}

/*
 * Shared literal strings and a char: CharBackSlash and StringBackSlash are one backslash, and
 * StringTwoBackSlash is two, the prefix of store paths.
 */
namespace QUARENOR.SplitPST
{
    static class StringConstants
    {
        internal const string StringZero = "0";
        internal const string StringComma = ",";
        internal const char CharBackSlash = '\\';
        internal const string StringBackSlash = "\\";
        internal const string StringTwoBackSlash = "\\\\";
        internal const string StringUnderScore = "_";
    }
}

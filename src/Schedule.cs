/*
 * Weekday bit flags that combine, for example Mon|Fri equals 2+32 = 34.
 */
using System;

namespace CyviRo
{
    [Flags] public enum Schedule
    {
        Never = 0,
        NoDays = 0,
        Sun = 1,
        Mon = 2,
        Tue = 4,
        Wed = 8,
        Thu = 16,
        Fri = 32,
        Sat = 64,
    }
}

/*
 * Power-of-two flags, so several consumable messages can be combined in one value.
 */
using System;

[Flags]
public enum ConsumableMessage
{
   Continue = 1,
   DoubleScore = 2,
   HeadStart = 4
}

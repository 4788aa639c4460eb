/*
 * Holds slot data for mesh combining, and region codes whose powers of two can be OR-combined,
 * e.g. Left|Top = 5.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public struct CombineMeshInfo
    {
        public UnitySlot proxySlot;
        public List<CombineInstance> combines;
        public List<UnitySlot> slots;
    }

    internal enum OutCode
    {
        InSide = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
    }
}

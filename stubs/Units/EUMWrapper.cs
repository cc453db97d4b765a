/*
 * Stand-in for the unit library wrapper (LANNOLOR.Generic.MikeZero.EUMWrapper): a small table of the
 * items and units the module asks for. It never throws; an unknown item or unit gives false.
 */
using System.Collections.Generic;

namespace LANNOLOR.Generic.MikeZero
{
    public static class EUMWrapper
    {
        private const int Metre = 1000;

        // item -> its user unit
        private static readonly Dictionary<int, int> _itemUnits = new Dictionary<int, int>
        {
            { 100183, Metre }   // geometry
        };

        // unit -> its abbreviation
        private static readonly Dictionary<int, string> _unitAbbreviations = new Dictionary<int, string>
        {
            { Metre, "m" }
        };

        /// <summary>The user unit of an item; false and -1 when the item is unknown.</summary>
        public static bool eumGetItemUserUnit(int item, out int unit)
        {
            if (_itemUnits.TryGetValue(item, out unit))
                return true;
            unit = -1;
            return false;
        }

        /// <summary>The abbreviation of a unit; false and an empty string when the unit is unknown.</summary>
        public static bool eumGetUnitAbbreviation(int unit, out string abbreviation)
        {
            if (_unitAbbreviations.TryGetValue(unit, out abbreviation))
                return true;
            abbreviation = string.Empty;
            return false;
        }
    }
}

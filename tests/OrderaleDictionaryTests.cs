/*
 * Checks that the ordered dictionary's moves change the order its enumeration gives, while lookups
 * by key still return their values.
 */
using System.Collections.Generic;
using System.Linq;
using LANNOLOR.Amelia.Tools.ImportUI;
using Xunit;

namespace ImportUI.Tests
{
    public class OrderaleDictionaryTests
    {
        private static List<string> _Keys(OrderaleDictionary<string, int> dictionary)
        {
            var keys = new List<string>();
            foreach (string key in dictionary)
                keys.Add(key);
            return keys;
        }

        [Fact]
        public void MovesKeepTheOrderThatEnumerationGives()
        {
            var dictionary = new OrderaleDictionary<string, int>();
            foreach (var key in new[] { "a", "b", "c", "d" })
                dictionary.Add(key, key[0]);

            // Trace: MoveUp swaps c with b, MoveDown swaps a with c, and MoveBottom and MoveTop
            // send c and d to the ends.
            dictionary.MoveUp("c");
            Assert.Equal(new[] { "a", "c", "b", "d" }, _Keys(dictionary));
            dictionary.MoveDown("a");
            Assert.Equal(new[] { "c", "a", "b", "d" }, _Keys(dictionary));
            dictionary.MoveBottom("c");
            Assert.Equal(new[] { "a", "b", "d", "c" }, _Keys(dictionary));
            dictionary.MoveTop("d");
            Assert.Equal(new[] { "d", "a", "b", "c" }, _Keys(dictionary));
            // Moving the first key up or the last key down leaves the order unchanged.
            dictionary.MoveUp("d");
            dictionary.MoveDown("c");
            Assert.Equal(new[] { "d", "a", "b", "c" }, _Keys(dictionary));
            Assert.Equal('b', dictionary["b"]);
        }
    }
}

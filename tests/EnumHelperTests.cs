using System;
using System.Collections.Generic;
using System.Linq;
using LANNOLOR.Amelia.Infrastructure.Interface.Enum;
using LANNOLOR.Amelia.Tools.ImportUI.Data;
using Xunit;

namespace ImportUI.Tests
{
    public class EnumHelperTests
    {
        [Fact]
        public void TargetTypesListLeavesOutCadWithTheirDescriptions()
        {
            var list = EnumHelper.ToList(typeof(DataProviderType), DataProviderType.CADFile).Cast<KeyValuePair<Enum, string>>().ToList();

            Assert.DoesNotContain(list, x => x.Key.Equals(DataProviderType.CADFile));
            Assert.Equal(6, list.Count);
            Assert.Equal(DataProviderType.ShapeFile, list[0].Key);
            Assert.Equal("Excel file", list.Single(x => x.Key.Equals(DataProviderType.ExcelFile)).Value);
            Assert.Equal(DataProviderType.AmeliaDB, list.Last().Key);
        }
    }
}

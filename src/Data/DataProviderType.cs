using System;
using LANNOLOR.Amelia.Infrastructure.Interface.Enum;

namespace LANNOLOR.Amelia.Tools.ImportUI.Data {
    /// <summary>
    /// Type of data provider
    /// </summary>
    public enum DataProviderType {
        /// <summary>
        /// Shape file
        /// </summary>
       [EnumDescAttribute("Shape file")]
        ShapeFile = 0,
        /// <summary>
        /// Excel file
        /// </summary>
        [EnumDescAttribute("Excel file")]
        ExcelFile = 1,
        /// <summary>
        /// CAD file
        /// </summary>
        [EnumDescAttribute("CAD file")]
        CADFile = 2,
        /// <summary>
        /// Geodatabase
        /// </summary>
        [EnumDescAttribute("Geodatabase")]
        Geodatabse = 3,
        /// <summary>
        /// ODBC
        /// </summary>
        [EnumDescAttribute("ODBC")]
        ODBC = 4,
        /// <summary>
        /// Isybau file
        /// </summary>
        [EnumDescAttribute("Isybau file")]
        XMLFile = 5,
        /// <summary>
        /// MIKE URBAN DB
        /// </summary>
        [EnumDescAttribute("MIKE URBAN DB")]
        AmeliaDB = 6
    }
}

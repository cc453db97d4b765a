/*
 * A data column with a settable flag saying whether it supports a field description; the flag
 * defaults to false.
 */
namespace LANNOLOR.Amelia.Tools.ImportUI.UserControls
{
    public class DataColumnExtension : System.Data.DataColumn
    {
        public DataColumnExtension()
        { }

        public DataColumnExtension(string columnName)
            :base(columnName)
        { }

        public bool SupportFieldDescription { get; set; }
    }
}

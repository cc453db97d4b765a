using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LANNOLOR.Amelia.DataModule.Interface.Services;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    /// <summary>
    /// The source rows of a mapping group, ready to be mapped: a copy of the source table with one column per
    /// job variable and per expression, evaluated row by row, then filtered, sorted, made distinct and limited.
    /// Reading never changes the source. What cannot be read is listed, not thrown.
    /// </summary>
    internal class GroupRows
    {
        private const string ExpressionColumnPrefix = "\u0001expression";

        private readonly MappingGroup _group;
        private readonly DataTable _work;
        private readonly Dictionary<Mapping, DataColumn> _expressionColumns = new Dictionary<Mapping, DataColumn>();

        /// <summary>
        /// Reads the group's source rows; onRowRead is called once per source row read.
        /// A limit above zero keeps only the first rows.
        /// </summary>
        public GroupRows(object srcData, MappingGroup group, IDictionary<string, Type> variables, int limit, Action onRowRead)
        {
            _group = group;
            MissingColumns = new List<string>();
            ExpressionErrors = new List<KeyValuePair<string, string>>();
            RowErrors = new List<KeyValuePair<string, string>>();
            Rows = new List<DataRow>();

            DataTable source = _ReadSource(srcData, group.SourceTableName);
            SourceFound = source != null;
            if (source == null)
                return;

            _work = source.Clone();
            foreach (DataColumn column in _work.Columns)
            {
                column.Expression = string.Empty;
                column.ReadOnly = false;
            }
            foreach (KeyValuePair<string, Type> variable in variables)
            {
                if (!_work.Columns.Contains(variable.Key))
                    _work.Columns.Add(variable.Key, variable.Value);
            }
            foreach (Mapping mapping in group.VariableMappings)
            {
                if (!source.Columns.Contains(mapping.TargetColumn))
                    _SetExpression(_work.Columns[mapping.TargetColumn], mapping, source);
            }
            foreach (Mapping mapping in group.AllMappings)
            {
                if (mapping.Expression != null)
                {
                    DataColumn column = _work.Columns.Add(ExpressionColumnPrefix + _expressionColumns.Count, typeof(object));
                    _expressionColumns.Add(mapping, column);
                }
                _SetExpression(_expressionColumns.ContainsKey(mapping) ? _expressionColumns[mapping] : null, mapping, source);
            }

            _CopyRows(source, limit, onRowRead);
            _SelectRows(limit);
        }

        /// <summary>
        /// Gets whether the source table exists.
        /// </summary>
        public bool SourceFound { get; private set; }

        /// <summary>
        /// Gets the mapped source columns the source table lacks.
        /// </summary>
        public List<string> MissingColumns { get; private set; }

        /// <summary>
        /// Gets the expressions (and filter, sort, distinct) that cannot be used, with the reason.
        /// </summary>
        public List<KeyValuePair<string, string>> ExpressionErrors { get; private set; }

        /// <summary>
        /// Gets the reason and the MUID (or null) of each source row whose expressions failed; such rows are left out.
        /// </summary>
        public List<KeyValuePair<string, string>> RowErrors { get; private set; }

        /// <summary>
        /// Gets the rows to map, in order.
        /// </summary>
        public List<DataRow> Rows { get; private set; }

        /// <summary>
        /// Gets the value a mapping takes from a row: its expression's or its source column's; DBNull when unreadable.
        /// </summary>
        public object GetValue(DataRow row, Mapping mapping)
        {
            DataColumn column;
            if (_expressionColumns.TryGetValue(mapping, out column))
                return row[column];
            return mapping.SourceColumn != null && _work.Columns.Contains(mapping.SourceColumn)
                ? row[mapping.SourceColumn]
                : DBNull.Value;
        }

        /// <summary>
        /// Gets the type of a mapping's values: its source column's, or that of its first value; string when unknown.
        /// </summary>
        public Type GetValueType(Mapping mapping)
        {
            if (_work != null && !_expressionColumns.ContainsKey(mapping) && mapping.SourceColumn != null
                && _work.Columns.Contains(mapping.SourceColumn))
            {
                return _work.Columns[mapping.SourceColumn].DataType;
            }
            object first = Rows.Select(x => GetValue(x, mapping)).FirstOrDefault(x => x != DBNull.Value);
            return first != null ? first.GetType() : typeof(string);
        }

        /// <summary>
        /// Gets the MUID a row is imported with, or null when the group has no key.
        /// </summary>
        public string GetMuid(DataRow row)
        {
            if (_group.PrimaryMapping == null)
                return null;
            object value = GetValue(row, _group.PrimaryMapping);
            return value == DBNull.Value ? null : value.ToString();
        }

        /// <summary>
        /// A copy of a source table: a DataSet's table, or a model table's rows, where the point and link tables
        /// also get their coordinate columns (X, Y or FromX…ToY) from the geometry. Null when there is no such table.
        /// </summary>
        private static DataTable _ReadSource(object srcData, string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
                return null;
            DataSet dataSet = srcData as DataSet;
            if (dataSet != null)
                return dataSet.Tables.Contains(tableName) ? dataSet.Tables[tableName] : null;
            IDataTableContainer container = srcData as IDataTableContainer;
            if (container == null || container.GetCSTable(tableName) == null)
                return null;

            DataTable table = container.DataSource.GetRows(tableName);
            string[] coordinateFields = FunctionHelper.GetCoordinateFields(tableName);
            if (coordinateFields.Length == 0 || !table.Columns.Contains(FunctionHelper.GeometryField))
                return table;
            foreach (string field in coordinateFields)
                table.Columns.Add(field, typeof(double));
            foreach (DataRow row in table.Rows)
            {
                List<double> vertices = FunctionHelper.ParseWktCoordinates(row[FunctionHelper.GeometryField] as string);
                if (vertices.Count < 2)
                    continue;
                // A point's x, y; a link's first and last vertex.
                row[coordinateFields[0]] = vertices[0];
                row[coordinateFields[1]] = vertices[1];
                if (coordinateFields.Length == 4)
                {
                    row[coordinateFields[2]] = vertices[vertices.Count - 2];
                    row[coordinateFields[3]] = vertices[vertices.Count - 1];
                }
            }
            return table;
        }

        /// <summary>
        /// Makes a column compute the mapping's value: its expression, or for a variable also its source column.
        /// A mapped source column that does not exist is listed; so is an expression that does not compile.
        /// </summary>
        private void _SetExpression(DataColumn column, Mapping mapping, DataTable source)
        {
            string expression = mapping.Expression;
            if (expression == null)
            {
                if (!source.Columns.Contains(mapping.SourceColumn))
                {
                    MissingColumns.Add(mapping.SourceColumn);
                    return;
                }
                if (column == null)
                    return;
                expression = "[" + mapping.SourceColumn.Replace(@"\", @"\\").Replace("]", @"\]") + "]";
            }
            try
            {
                column.Expression = expression;
            }
            catch (Exception ex)
            {
                ExpressionErrors.Add(new KeyValuePair<string, string>(expression, ex.Message));
            }
        }

        /// <summary>
        /// Copies the source rows, which evaluates the expressions row by row; a row that fails is left out.
        /// Without filter, sort or distinct, copying stops at the limit.
        /// </summary>
        private void _CopyRows(DataTable source, int limit, Action onRowRead)
        {
            bool stopAtLimit = limit > 0 && string.IsNullOrEmpty(_group.Filter) && string.IsNullOrEmpty(_group.Sort)
                               && _group.Distinct == null;
            foreach (DataRow sourceRow in source.Rows)
            {
                if (stopAtLimit && _work.Rows.Count >= limit)
                    break;
                if (sourceRow.RowState == DataRowState.Deleted)
                    continue;
                onRowRead();
                int count = _work.Rows.Count;
                try
                {
                    _work.Rows.Add(sourceRow.ItemArray);
                }
                catch (Exception ex)
                {
                    if (_work.Rows.Count > count)
                        _work.Rows.RemoveAt(count);
                    object muid = _group.PrimaryMapping != null && _group.PrimaryMapping.SourceColumn != null
                                  && source.Columns.Contains(_group.PrimaryMapping.SourceColumn)
                        ? sourceRow[_group.PrimaryMapping.SourceColumn]
                        : null;
                    RowErrors.Add(new KeyValuePair<string, string>(ex.Message, muid != null ? muid.ToString() : null));
                }
            }
        }

        /// <summary>
        /// Applies the filter and the sort, keeps the first row of each distinct key, and stops at the limit.
        /// </summary>
        private void _SelectRows(int limit)
        {
            DataView view = new DataView(_work);
            try
            {
                view.RowFilter = _group.Filter;
            }
            catch (Exception ex)
            {
                ExpressionErrors.Add(new KeyValuePair<string, string>(_group.Filter, ex.Message));
            }
            try
            {
                view.Sort = _group.Sort;
            }
            catch (Exception ex)
            {
                ExpressionErrors.Add(new KeyValuePair<string, string>(_group.Sort, ex.Message));
            }

            List<string> distinctColumns = _GetDistinctColumns();
            HashSet<string> keys = new HashSet<string>();
            foreach (DataRowView rowView in view)
            {
                if (limit > 0 && Rows.Count >= limit)
                    break;
                if (distinctColumns != null
                    && !keys.Add(string.Join("\u0001", distinctColumns.Select(x => rowView.Row[x].ToString()))))
                {
                    continue;
                }
                Rows.Add(rowView.Row);
            }
        }

        /// <summary>
        /// The columns that make a row distinct: none when Distinct is not set or "False", all source columns
        /// when it is empty or "True", else the listed ones (an unknown one is listed as an error).
        /// </summary>
        private List<string> _GetDistinctColumns()
        {
            bool all;
            if (_group.Distinct == null || (bool.TryParse(_group.Distinct, out all) && !all))
                return null;
            if (_group.Distinct.Trim().Length == 0 || bool.TryParse(_group.Distinct, out all))
            {
                return _work.Columns.Cast<DataColumn>().Where(x => !_expressionColumns.ContainsValue(x))
                    .Select(x => x.ColumnName).ToList();
            }
            List<string> columns = _group.Distinct.Split(',').Select(x => x.Trim()).ToList();
            if (columns.Any(x => !_work.Columns.Contains(x)))
            {
                ExpressionErrors.Add(new KeyValuePair<string, string>(_group.Distinct, _group.Distinct));
                return null;
            }
            return columns;
        }
    }
}

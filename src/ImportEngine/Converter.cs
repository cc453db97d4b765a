using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using LANNOLOR.Amelia.DataModule.Interface.Services;
using LANNOLOR.Amelia.Tools.ImportUI.Data;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    /// <summary>
    /// Converts source tables into target tables by mapping groups, one per table mapping or job section.
    /// The target is the model database (written in place by the transfer mode) or a DataSet (created when
    /// null) for file targets and previews. A job section's group writes by the section's SelectionMode; every
    /// other group by the transfer mode passed to Convert (the form's mode or the job's JobMode).
    /// </summary>
    public partial class Converter
    {
        /// <summary>
        /// What a conversion is for.
        /// </summary>
        public enum PreviewModeEnum
        {
            /// <summary>
            /// A real conversion.
            /// </summary>
            None = 0,
            /// <summary>
            /// A preview of the first CountLimit rows of each source table.
            /// </summary>
            SourceSample,
            /// <summary>
            /// A preview of all source rows.
            /// </summary>
            SOURCE_NUM
        }

        private const string MuidField = "MUID";

        /// <summary>
        /// The job variables by name, with the system type of their values.
        /// </summary>
        private readonly Dictionary<string, Type> _variables = new Dictionary<string, Type>();

        private Converter(TransferMode mode)
        {
            TransferMode = mode;
            MappingGroups = new List<MappingGroup>();
            Tracer = new TraceManager(new LogWriter());
        }

        #region Properties and events

        /// <summary>
        /// Gets or sets whether the point and link tables get their geometry built from the coordinates.
        /// </summary>
        public bool GeometryEnable { get; set; }

        public PreviewModeEnum PreviewMode { get; set; }

        /// <summary>
        /// Gets or sets how many rows of each source table a SourceSample preview takes.
        /// </summary>
        public int CountLimit { get; set; }

        /// <summary>
        /// Gets the transfer mode: the Simple form's mode, or the job's JobMode.
        /// </summary>
        public TransferMode TransferMode { get; private set; }

        public TraceManager Tracer { get; private set; }

        /// <summary>
        /// Gets the mapping groups, in the order they are converted.
        /// </summary>
        public List<MappingGroup> MappingGroups { get; private set; }

        /// <summary>
        /// Raised once for each source row that Validation or Convert reads.
        /// </summary>
        public event EventHandler<MappingGroupRowDataImportedEventArgs> TableDataImporting;

        /// <summary>
        /// Snap tolerance of link ends when the job's topology is on; null when off.
        /// </summary>
        private double? _snapTolerance;

        /// <summary>
        /// Whether link geometry comes from the points it connects (job topology).
        /// </summary>
        private bool _geoFromConnection;

        #endregion

        #region Create

        /// <summary>
        /// Creates a converter with one mapping group per table mapping. The key is the field marked as key,
        /// or else the field mapped to MUID.
        /// </summary>
        public static Converter CreateConvert(List<TableFieldsDefinition> tableFieldsDefs, TransferMode mode)
        {
            Converter converter = new Converter(mode);
            foreach (TableFieldsDefinition tableFields in tableFieldsDefs)
            {
                MappingGroup group = new MappingGroup(tableFields.Table.Source, tableFields.Table.Target, mode);
                FieldMappingDefinition key = tableFields.Fields.Find(x => x.IsKey)
                                             ?? tableFields.Fields.Find(x => _IsMuid(x.Target));
                foreach (FieldMappingDefinition field in tableFields.Fields)
                {
                    if (!string.IsNullOrEmpty(field.Target))
                        group.AddMapping(_NewMapping(field.Source, field.Expression, field.Target), field == key);
                }
                converter.MappingGroups.Add(group);
            }
            return converter;
        }

        /// <summary>
        /// Creates a converter for a job: its TransferMode is the JobMode, geometry is built when the
        /// TargetType needs it, and there is one mapping group per enabled section, in order, with the section's
        /// SelectionMode as its transfer mode (none when the job is disabled). Assignments to enabled job variables compute the variables, which the
        /// expressions, the Filter and the Sort may use.
        /// </summary>
        public static Converter CreateConvert(JobConfiguration job, List<SectionConfiguration> sections)
        {
            TransferMode mode;
            if (!Enum.TryParse(_GetValue(job["JobMode"]), out mode))
                mode = TransferMode.Update;
            Converter converter = new Converter(mode) { GeometryEnable = IsGeoMandatory(_GetValue(job["TargetType"])) };
            if (!_IsEnabled(job.Job))
                return converter;
            if (_IsEnabled(job["Variables"]))
            {
                foreach (JobPropertyValue variable in job.JobProps.FindAll(x => x.JobNodeType == JobNodeType.JobPropertyVariable
                                                                                && !string.IsNullOrEmpty(x.Property)))
                {
                    converter._variables[variable.Property] = _GetVariableType(variable.Value);
                }
            }
            if (_IsEnabled(job["Topology"]))
            {
                JobPropertyValue snap = job.JobProps.Find(x => x.JobNodeType == JobNodeType.JobPropertyTopology
                                                               && x.Property == ImportPropertyJobTopologyConst.SnapTolerance);
                double tolerance;
                if (snap != null && double.TryParse(snap.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out tolerance))
                    converter._snapTolerance = tolerance;
                converter._geoFromConnection = job.JobProps.Exists(x => x.JobNodeType == JobNodeType.JobPropertyTopology
                                                                        && x.Property == ImportPropertyJobTopologyConst.GeoFromConnection
                                                                        && _IsEnabled(x));
            }

            foreach (SectionConfiguration section in sections)
            {
                if (!_IsEnabled(section.Section.Value))
                    continue;
                MappingGroup group = new MappingGroup(_GetValue(section["Source"]), _GetValue(section["Target"]), mode)
                {
                    Filter = _GetValue(section["Filter"]),
                    Sort = _GetValue(section["Sort"]),
                    Distinct = section["Distinct"] != null ? section["Distinct"].Value ?? string.Empty : null
                };
                TransferMode selectionMode;
                if (Enum.TryParse(_GetValue(section["SelectionMode"]), out selectionMode))
                    group.SelectionMode = group.TransferMode = selectionMode;
                foreach (TablePropertyValue assignment in section.GetAllPropertyValuesByType(TableNodeType.Field))
                {
                    if (string.IsNullOrEmpty(assignment.Property) || string.IsNullOrEmpty(assignment.Value))
                        continue;
                    Mapping mapping = assignment.IsExpression
                        ? new Mapping(null, assignment.Value, assignment.Property)
                        : new Mapping(assignment.Value, null, assignment.Property);
                    if (converter._variables.ContainsKey(assignment.Property))
                        group.VariableMappings.Add(mapping);
                    else
                        group.AddMapping(mapping, group.PrimaryMapping == null && _IsMuid(assignment.Property));
                }
                converter.MappingGroups.Add(group);
            }
            return converter;
        }

        /// <summary>
        /// Whether a target needs geometry built: only the model database ("AmeliaDB") does.
        /// </summary>
        public static bool IsGeoMandatory(string providerTypeName)
        {
            return providerTypeName == "AmeliaDB";
        }

        private static Mapping _NewMapping(string source, string expression, string target)
        {
            return string.IsNullOrEmpty(expression) ? new Mapping(source, null, target) : new Mapping(null, expression, target);
        }

        private static bool _IsMuid(string field)
        {
            return string.Equals(field, MuidField, StringComparison.OrdinalIgnoreCase);
        }

        private static string _GetValue(JobPropertyValue property)
        {
            return property != null ? property.Value : null;
        }

        private static string _GetValue(TablePropertyValue property)
        {
            return property != null ? property.Value : null;
        }

        /// <summary>
        /// A row is enabled unless its Value is "False"; a missing row is not.
        /// </summary>
        private static bool _IsEnabled(JobPropertyValue property)
        {
            return property != null && _IsEnabled(property.Value);
        }

        private static bool _IsEnabled(string value)
        {
            bool enabled;
            return !bool.TryParse(value, out enabled) || enabled;
        }

        private static Type _GetVariableType(string typeName)
        {
            switch (typeName)
            {
                case "double":
                    return typeof(double);
                case "int":
                    return typeof(int);
                case "bool":
                    return typeof(bool);
                case "datetime":
                    return typeof(DateTime);
                default:
                    return typeof(string);
            }
        }

        #endregion

        #region Convert

        /// <summary>
        /// Converts every group in order. Into the model database (not in a preview): Append inserts the rows,
        /// Update changes the rows with the same MUID and inserts the rest, Replace clears the table first;
        /// EffectedImportedDataCount counts the rows inserted or changed. Otherwise into the DataSet in
        /// target.Data, created when null: rows are added to the existing tables and columns, or to a new table
        /// per target with the mapped columns. A SourceSample preview takes the first CountLimit rows.
        /// </summary>
        public void Convert(ADataSet src, ADataSet target, TransferMode mode)
        {
            IDataTableContainer container = PreviewMode == PreviewModeEnum.None ? target.Data as IDataTableContainer : null;
            DataSet dataSet = target.Data as DataSet;
            if (container == null && dataSet == null)
            {
                dataSet = new DataSet();
                target.Data = dataSet;
            }
            List<string> clearedTables = new List<string>();
            foreach (MappingGroup group in MappingGroups)
            {
                group.TransferMode = group.SelectionMode ?? mode;
                group.EffectedImportedDataCount = 0;
                GroupRows rows = _ReadRows(src, group);
                if (container != null)
                    _WriteToModel(container, group, rows, clearedTables);
                else
                    _WriteToDataSet(dataSet, group, rows);
            }
        }

        private GroupRows _ReadRows(ADataSet src, MappingGroup group)
        {
            int limit = PreviewMode == PreviewModeEnum.SourceSample ? CountLimit : 0;
            return new GroupRows(src.Data, group, _variables, limit, () => _OnTableDataImporting(group));
        }

        private void _OnTableDataImporting(MappingGroup group)
        {
            if (TableDataImporting != null)
                TableDataImporting(this, new MappingGroupRowDataImportedEventArgs(group.SourceTableName));
        }

        private void _WriteToModel(IDataTableContainer container, MappingGroup group, GroupRows rows, List<string> clearedTables)
        {
            IMUTable table = container[group.TargetTableName];
            if (table == null)
                return;
            if (group.TransferMode == TransferMode.Replace && !clearedTables.Contains(table.TableName))
            {
                container.DataSource.ClearTable(table.TableName);
                clearedTables.Add(table.TableName);
            }
            Dictionary<string, double[]> points = null;
            if (FunctionHelper.IsLinkGeoTable(table.TableName) && (_snapTolerance.HasValue || _geoFromConnection))
                points = _ReadPoints(container);

            foreach (DataRow row in rows.Rows)
            {
                Dictionary<string, object> values = _GetTargetValues(group, rows, row, points);
                Dictionary<string, object> fields = new Dictionary<string, object>();
                foreach (KeyValuePair<string, object> value in values)
                {
                    Type type = _GetModelFieldType(table, value.Key);
                    if (type != null)
                        fields[value.Key] = _ChangeType(value.Value, type);
                }
                string muid = rows.GetMuid(row);
                if (group.TransferMode != TransferMode.Update || muid == null
                    || !container.DataSource.UpdateRow(table.TableName, muid, fields))
                {
                    container.DataSource.InsertRow(table.TableName, fields);
                }
                group.EffectedImportedDataCount++;
            }
        }

        private void _WriteToDataSet(DataSet dataSet, MappingGroup group, GroupRows rows)
        {
            DataTable table = string.IsNullOrEmpty(group.TargetTableName) || !dataSet.Tables.Contains(group.TargetTableName)
                ? null
                : dataSet.Tables[group.TargetTableName];
            if (table == null)
            {
                table = dataSet.Tables.Add(group.TargetTableName);
                foreach (Mapping mapping in group.AllMappings)
                {
                    if (!table.Columns.Contains(mapping.TargetColumn))
                        table.Columns.Add(mapping.TargetColumn, rows.GetValueType(mapping));
                }
            }
            foreach (DataRow row in rows.Rows)
            {
                DataRow newRow = table.NewRow();
                foreach (KeyValuePair<string, object> value in _GetTargetValues(group, rows, row, null))
                {
                    if (table.Columns.Contains(value.Key))
                        newRow[value.Key] = _ChangeType(value.Value, table.Columns[value.Key].DataType);
                }
                table.Rows.Add(newRow);
                group.EffectedImportedDataCount++;
            }
        }

        /// <summary>
        /// The target value of each mapping for a row; with GeometryEnable, also the geometry of a point or
        /// link from its coordinates (links moved by the job's topology when the points are given), unless
        /// the geometry is mapped itself.
        /// </summary>
        private Dictionary<string, object> _GetTargetValues(MappingGroup group, GroupRows rows, DataRow row,
                                                            Dictionary<string, double[]> points)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (Mapping mapping in group.AllMappings)
                values[mapping.TargetColumn] = rows.GetValue(row, mapping);
            string[] fields = FunctionHelper.GetCoordinateFields(group.TargetTableName);
            if (!GeometryEnable || fields.Length == 0 || values.ContainsKey(FunctionHelper.GeometryField))
                return values;
            double[] coordinates = new double[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                object value;
                coordinates[i] = values.TryGetValue(fields[i], out value) && value != DBNull.Value
                    ? System.Convert.ToDouble(value, CultureInfo.InvariantCulture)
                    : double.NaN;
            }
            if (points != null)
                _ApplyTopology(coordinates, values, points);
            if (!coordinates.Any(double.IsNaN))
                values[FunctionHelper.GeometryField] = FunctionHelper.ToWkt(coordinates);
            return values;
        }

        /// <summary>
        /// The type a model table stores a field in, or null when it has no such (writable) field.
        /// </summary>
        private static Type _GetModelFieldType(IMUTable table, string field)
        {
            if (field == FunctionHelper.GeometryField)
                return table is IMUGeomTable ? typeof(string) : null;
            IColumnDefinition column = table.Columns[field];
            return column != null && !column.IsDerived ? ADataTable.GetSystemType(column.DbType) : null;
        }

        /// <summary>
        /// A value as the given type: DBNull stays DBNull; throws when it cannot be converted.
        /// </summary>
        private static object _ChangeType(object value, Type type)
        {
            if (value == null || value == DBNull.Value)
                return DBNull.Value;
            if (type == typeof(object) || type.IsInstanceOfType(value))
                return value;
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LANNOLOR.Amelia.DataModule.Interface.Services;
using LANNOLOR.Amelia.Tools.ImportUI.Properties;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    public partial class Converter
    {
        /// <summary>
        /// Checks, without writing anything, what the forms do not: that the mapped source tables, fields and
        /// expressions (and filters, sorts, distinct columns) can be read for every row; and for the model
        /// database as target, that the target tables and fields exist, that the values fit their types, that
        /// the key is MUID with no MUID twice (nor, for Append, one already in the table), and that the point
        /// and link tables get complete coordinates. Returns false when an error is among the messages.
        /// </summary>
        public bool Validation(ADataSet src, ADataSet target, out List<ValidationMessage> messages)
        {
            messages = new List<ValidationMessage>();
            IDataTableContainer container = target.Data as IDataTableContainer;
            foreach (MappingGroup group in MappingGroups)
            {
                GroupRows rows = _ReadRows(src, group);
                _CheckSource(group, rows, messages);
                if (container == null)
                    continue;
                IMUTable table = container[group.TargetTableName];
                if (table == null)
                {
                    _AddMessage(messages, MsgPriority.Error,
                                string.Format(Resources.SimpleImportForm_Target_field_does_not_exist, group.TargetTableName));
                    continue;
                }
                _CheckTargetFields(table, group, rows, messages);
                _CheckKey(container, table, group, rows, messages);
                _CheckCoordinates(group, messages);
            }

            bool passed = !messages.Exists(x => x.Priority == MsgPriority.Error);
            if (!passed)
                _AddMessage(messages, MsgPriority.Error, Resources.AdvancedImportForm_Validation_Failed);
            else if (messages.Count > 0)
                _AddMessage(messages, MsgPriority.Passed, Resources.AdvancedImportForm_Validation_PassWithWarning);
            return passed;
        }

        private static void _CheckSource(MappingGroup group, GroupRows rows, List<ValidationMessage> messages)
        {
            if (!rows.SourceFound)
            {
                _AddMessage(messages, MsgPriority.Error,
                            string.Format(Resources.SimpleImportForm_Source_field_does_not_exist, group.SourceTableName));
                return;
            }
            foreach (string column in rows.MissingColumns)
            {
                _AddMessage(messages, MsgPriority.Error, string.Format(Resources.SimpleImportForm_Source_field_does_not_exist,
                                                                       group.SourceTableName + "." + column));
            }
            foreach (KeyValuePair<string, string> error in rows.ExpressionErrors)
            {
                _AddMessage(messages, MsgPriority.Error, string.Format(Resources.SimpleImportForm_Expression_is_not_valid,
                                                                       error.Key + ": " + error.Value));
            }
            foreach (KeyValuePair<string, string> error in rows.RowErrors)
            {
                _AddMessage(messages, MsgPriority.Error, string.Format(Resources.SimpleImportForm_Expression_is_not_valid, error.Value),
                            error.Value);
            }
        }

        /// <summary>
        /// Each mapped target must be a writable field of the table, or one of its coordinates or its geometry,
        /// and every value must convert to the field's type.
        /// </summary>
        private static void _CheckTargetFields(IMUTable table, MappingGroup group, GroupRows rows, List<ValidationMessage> messages)
        {
            foreach (Mapping mapping in group.AllMappings)
            {
                Type type = FunctionHelper.GetCoordinateFields(table.TableName).Contains(mapping.TargetColumn)
                    ? typeof(double)
                    : _GetModelFieldType(table, mapping.TargetColumn);
                if (type == null)
                {
                    _AddMessage(messages, MsgPriority.Error, string.Format(Resources.SimpleImportForm_Target_field_does_not_exist,
                                                                           table.TableName + "." + mapping.TargetColumn));
                    continue;
                }
                string message = string.Format(Resources.AdvanceImportForm_NotSupport_DataType,
                                               mapping.SourceColumn ?? mapping.Expression, mapping.TargetColumn);
                foreach (DataRow row in rows.Rows)
                {
                    try
                    {
                        _ChangeType(rows.GetValue(row, mapping), type);
                    }
                    catch (Exception)
                    {
                        _AddMessage(messages, MsgPriority.Error, message, rows.GetMuid(row));
                    }
                }
            }
        }

        /// <summary>
        /// The key should be given and must be MUID; a MUID may occur once, counting for Append the rows
        /// already in the table.
        /// </summary>
        private static void _CheckKey(IDataTableContainer container, IMUTable table, MappingGroup group, GroupRows rows,
                                      List<ValidationMessage> messages)
        {
            if (group.PrimaryMapping == null)
            {
                _AddMessage(messages, MsgPriority.Warning, Resources.SimpleImportForm_must_specify_primary_key_mapping);
                return;
            }
            if (!_IsMuid(group.PrimaryMapping.TargetColumn))
            {
                _AddMessage(messages, MsgPriority.Error, Resources.SimpleImportForm_Primary_key_of_target_table_must_be_MUID);
                return;
            }
            List<string> muids = rows.Rows.Select(rows.GetMuid).Where(x => x != null).ToList();
            if (group.TransferMode == TransferMode.Append)
            {
                DataTable existing = container.DataSource.GetRows(table.TableName);
                DataColumn column = existing.Columns.Cast<DataColumn>().FirstOrDefault(x => _IsMuid(x.ColumnName));
                if (column != null)
                {
                    muids.AddRange(existing.Rows.Cast<DataRow>().Where(x => x[column] != DBNull.Value)
                                       .Select(x => x[column].ToString()));
                }
            }
            foreach (IGrouping<string, string> muid in muids.GroupBy(x => x).Where(x => x.Count() > 1))
            {
                _AddMessage(messages, MsgPriority.Error,
                            string.Format(Resources.SimpleImportForm_Muid_Mapping_Error, muid.Key, muid.Count()), muid.Key);
            }
        }

        /// <summary>
        /// When geometry is built, a point or link table needs all its coordinates (or the geometry) mapped;
        /// none is fine only for Update, which keeps the geometry of the rows it changes, and for links whose
        /// geometry comes from their connection.
        /// </summary>
        private void _CheckCoordinates(MappingGroup group, List<ValidationMessage> messages)
        {
            string[] fields = FunctionHelper.GetCoordinateFields(group.TargetTableName);
            if (!GeometryEnable || fields.Length == 0 || (_geoFromConnection && fields.Length == 4)
                || group.AllMappings.Exists(x => x.TargetColumn == FunctionHelper.GeometryField))
            {
                return;
            }
            int mapped = fields.Count(x => group.AllMappings.Exists(y => y.TargetColumn == x));
            if (mapped < fields.Length && (mapped > 0 || group.TransferMode != TransferMode.Update))
            {
                _AddMessage(messages, MsgPriority.Error, fields.Length == 2
                                ? Resources.SimpleImportForm_All_fields_GeoX_GeoY_should_be_specified_mapping
                                : Resources.SimpleImportForm_All_fields_StartX_StartY_EndX_EndY_should_be_specified_mapping);
            }
        }

        /// <summary>
        /// Adds a message unless an equal one is listed, and adds the MUID (when given) to the listed one.
        /// </summary>
        private static void _AddMessage(List<ValidationMessage> messages, MsgPriority priority, string text, string muid = null)
        {
            ValidationMessage message = new ValidationMessage(priority, text);
            int index = messages.IndexOf(message);
            if (index < 0)
                messages.Add(message);
            else
                message = messages[index];
            if (muid != null && !message.Muids.Contains(muid))
                message.Muids.Add(muid);
        }
    }
}

/*
 * Stand-in for the shell's expression editor (LANNOLOR.Amelia.Tools.ExpressionEditor.ExpressionEditorForm):
 * a modal dialog to write an expression over the given fields and variables. It checks the expression in the
 * syntax the import engine evaluates (System.Data.DataColumn.Expression) on one row of sample values, and
 * refuses one that does not evaluate (or, with a strict return type, whose result does not convert).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using LANNOLOR.Amelia.SharedComponents;

namespace LANNOLOR.Amelia.Tools.ExpressionEditor
{
    /// <summary>Edits the expression that gives a target field its value.</summary>
    public class ExpressionEditorForm : Form
    {
        private readonly ListBox _fieldList = new ListBox { Dock = DockStyle.Left, Width = 200 };
        private readonly Label _targetLabel = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly TextBox _expressionBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
        private readonly Label _message = new Label { Dock = DockStyle.Bottom, Height = 40, ForeColor = System.Drawing.Color.Red };
        private readonly List<KeyValuePair<string, DbType>> _fields = new List<KeyValuePair<string, DbType>>();
        private DbType _targetType;
        private bool _strictReturnType;

        public ExpressionEditorForm()
        {
            var insertButton = new Button { Text = "&Insert field", AutoSize = true };
            insertButton.Click += (s, e) => _InsertField();
            _fieldList.DoubleClick += (s, e) => _InsertField();
            FlowLayoutPanel buttons = DialogFrame.Setup(this, "Expression editor", new System.Drawing.Size(600, 360), _Accept, insertButton);

            var editPanel = new Panel { Dock = DockStyle.Fill };
            editPanel.Controls.Add(_expressionBox);
            editPanel.Controls.Add(_message);
            editPanel.Controls.Add(_targetLabel);
            Controls.Add(editPanel);
            Controls.Add(_fieldList);
            Controls.Add(buttons);
            ActiveControl = _expressionBox;
        }

        /// <summary>The expression, as checked when the user chose OK.</summary>
        public string Expression { get; private set; }

        /// <summary>Sets the expression to edit, the target and the fields and variables it may use.</summary>
        public void Initialize(string expression, string targetName, Dictionary<string, DbType> sourceFieldTypes,
            DbType targetType, bool strictReturnType, Dictionary<string, DbType> variables)
        {
            Expression = expression;
            _expressionBox.Text = expression;
            _targetType = targetType;
            _strictReturnType = strictReturnType;
            _targetLabel.Text = string.Format("{0} ({1}) =", targetName, targetType);
            _fields.Clear();
            _fieldList.Items.Clear();
            foreach (var fields in new[] { sourceFieldTypes, variables })
            {
                if (fields == null)
                    continue;
                foreach (KeyValuePair<string, DbType> field in fields)
                {
                    if (_fields.Exists(f => f.Key == field.Key))
                        continue;
                    _fields.Add(field);
                    _fieldList.Items.Add(string.Format("{0} ({1})", field.Key, field.Value));
                }
            }
        }

        private void _InsertField()
        {
            if (_fieldList.SelectedIndex < 0)
                return;
            string name = _fields[_fieldList.SelectedIndex].Key;
            _expressionBox.SelectedText = "[" + name.Replace("\\", "\\\\").Replace("]", "\\]") + "]";
            _expressionBox.Focus();
        }

        private void _Accept()
        {
            string error = _Check(_expressionBox.Text.Trim());
            if (error != null)
            {
                _message.Text = error;
                _expressionBox.Focus();
                return;
            }
            Expression = _expressionBox.Text.Trim();
            DialogResult = DialogResult.OK;
        }

        // Evaluates the expression on one row of sample values; returns why it fails, or null.
        private string _Check(string expression)
        {
            if (expression.Length == 0)
                return "Enter an expression.";
            var table = new DataTable { Locale = CultureInfo.InvariantCulture };
            foreach (KeyValuePair<string, DbType> field in _fields)
                table.Columns.Add(field.Key, _ClrType(field.Value));
            DataRow row = table.NewRow();
            foreach (DataColumn column in table.Columns)
                row[column] = _SampleValue(column.DataType);
            table.Rows.Add(row);
            object result;
            try
            {
                result = row[table.Columns.Add(null, typeof(object), expression)];
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            if (_strictReturnType && result != DBNull.Value)
            {
                try
                {
                    Convert.ChangeType(result, _ClrType(_targetType), CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return string.Format("The result ({0}) can not be converted to {1}.", result, _targetType);
                }
            }
            return null;
        }

        private static Type _ClrType(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.AnsiString:
                case DbType.AnsiStringFixedLength:
                case DbType.String:
                case DbType.StringFixedLength:
                case DbType.Xml:
                    return typeof(string);
                case DbType.Boolean: return typeof(bool);
                case DbType.Byte: return typeof(byte);
                case DbType.SByte: return typeof(sbyte);
                case DbType.Int16: return typeof(short);
                case DbType.Int32: return typeof(int);
                case DbType.Int64: return typeof(long);
                case DbType.UInt16: return typeof(ushort);
                case DbType.UInt32: return typeof(uint);
                case DbType.UInt64: return typeof(ulong);
                case DbType.Single: return typeof(float);
                case DbType.Double: return typeof(double);
                case DbType.Currency:
                case DbType.Decimal:
                case DbType.VarNumeric:
                    return typeof(decimal);
                case DbType.Date:
                case DbType.DateTime:
                case DbType.DateTime2:
                    return typeof(DateTime);
                case DbType.Guid: return typeof(Guid);
                default: return typeof(object);
            }
        }

        private static object _SampleValue(Type type)
        {
            if (type == typeof(DateTime))
                return DateTime.Today;
            if (type == typeof(Guid))
                return Guid.Empty;
            if (type == typeof(object))
                return "1";
            return Convert.ChangeType(1, type, CultureInfo.InvariantCulture);
        }
    }
}

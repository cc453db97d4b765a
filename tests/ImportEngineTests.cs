using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine;
using LANNOLOR.Amelia.Tools.ImportUI;
using LANNOLOR.Amelia.Tools.ImportUI.Data;
using LANNOLOR.Amelia.Tools.ImportUI.DataProvider;
using Xunit;

namespace ImportUI.Tests
{
    public class ImportEngineTests
    {
        /// <summary>
        /// A source provider whose data set gives the field types, as a parsed file does.
        /// </summary>
        private class TypedProvider : DataTableSourceProviderBase
        {
            public TypedProvider(DataSet typed)
            {
                _ds = typed;
            }

            public override DataProviderType ProviderType
            {
                get { return DataProviderType.ExcelFile; }
            }
        }

        /// <summary>
        /// A table "Pipes" with the columns (name:type) and rows given.
        /// </summary>
        internal static DataSet Pipes(string[] columns, params object[][] rows)
        {
            DataTable table = new DataTable("Pipes");
            foreach (string column in columns)
            {
                string[] nameType = column.Split(':');
                table.Columns.Add(nameType[0], nameType.Length > 1 ? Type.GetType("System." + nameType[1]) : typeof(string));
            }
            foreach (object[] row in rows)
                table.Rows.Add(row);
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(table);
            return dataSet;
        }

        internal static List<TableFieldsDefinition> Definition(string source, string target, params FieldMappingDefinition[] fields)
        {
            TableFieldsDefinition definition = new TableFieldsDefinition
            {
                Table = new TableMappingDefinition(source, target, MappingDefinitionType.Map)
            };
            definition.Fields.AddRange(fields);
            return new List<TableFieldsDefinition> { definition };
        }

        internal static FieldMappingDefinition Field(string source, string target, string expression = null)
        {
            return new FieldMappingDefinition(source, target, MappingDefinitionType.MapwithExpression) { Expression = expression };
        }

        [Fact]
        public void CopiedDataSetTypesExcelStringsAndEmptiesWhatDoesNotParse()
        {
            DataSet excel = Pipes(new[] { "ID", "Length", "Built", "Name" },
                                  new object[] { "7", "12.5", "2020-03-01", "P1" },
                                  new object[] { "x", "abc", "never", "P2" });
            TypedProvider provider = new TypedProvider(Pipes(new[] { "ID:Int32", "Length:Double", "Built:DateTime", "Name" }));

            DataTable copied = WeakTypeDataSourceHelpFunctions.CreateCopiedDataSet(excel, provider).Tables["Pipes"];

            Assert.Equal(new[] { typeof(int), typeof(double), typeof(DateTime), typeof(string) },
                         copied.Columns.Cast<DataColumn>().Select(x => x.DataType));
            Assert.Equal(new object[] { 7, 12.5, new DateTime(2020, 3, 1), "P1" }, copied.Rows[0].ItemArray);
            Assert.Equal(new object[] { DBNull.Value, DBNull.Value, DBNull.Value, "P2" }, copied.Rows[1].ItemArray);
        }

        [Fact]
        public void FileTargetGetsNewDataSetWithTheMappedColumnsAndExpressionValues()
        {
            DataSet source = Pipes(new[] { "ID", "Length:Double" }, new object[] { "P1", 2.0 }, new object[] { "P2", 3.5 });
            Converter converter = Converter.CreateConvert(
                Definition("Pipes", "Out", Field("ID", "MUID"), Field(null, "Doubled", "Length * 2 + 1")), TransferMode.Update);
            List<string> events = new List<string>();
            converter.TableDataImporting += (sender, e) => events.Add(e.SrcTableName);
            ADataSet target = new ADataSet();

            converter.Convert(new ADataSet { Data = source }, target, converter.TransferMode);

            DataTable output = ((DataSet)target.Data).Tables["Out"];
            Assert.Equal(new[] { "MUID", "Doubled" }, output.Columns.Cast<DataColumn>().Select(x => x.ColumnName));
            Assert.Equal(new object[] { "P2", 8.0 }, output.Rows[1].ItemArray);
            Assert.Equal(new[] { "Pipes", "Pipes" }, events);
            Assert.Equal(2, converter.MappingGroups[0].EffectedImportedDataCount);
        }

        [Fact]
        public void SourceSampleTakesTheFirstCountLimitRows()
        {
            DataSet source = Pipes(new[] { "ID" }, new object[] { "P1" }, new object[] { "P2" }, new object[] { "P3" });
            Converter converter = Converter.CreateConvert(Definition("Pipes", "Out", Field("ID", "MUID")), TransferMode.Append);
            converter.PreviewMode = Converter.PreviewModeEnum.SourceSample;
            converter.CountLimit = 2;
            ADataSet target = new ADataSet();

            converter.Convert(new ADataSet { Data = source }, target, TransferMode.Append);

            Assert.Equal(new[] { "P1", "P2" }, ((DataSet)target.Data).Tables["Out"].Rows.Cast<DataRow>().Select(x => x[0]));
        }

        [Fact]
        public void JobFileKeepsJobsSectionsAndValues()
        {
            JobConfiguration job = new JobConfiguration { Job = new JobPropertyValue { JobNodeType = JobNodeType.Job, Property = "Job1", Value = "True" } };
            job.JobProps.Add(new JobPropertyValue { JobNodeType = JobNodeType.JobProperty, Property = "JobMode", Value = "Replace" });
            job.JobProps.Add(new JobPropertyValue { JobNodeType = JobNodeType.JobPropertyVariable, Property = "Source", Value = "double" });
            SectionConfiguration section = new SectionConfiguration { Section = new TablePropertyValue { TableNodeType = TableNodeType.Section, Property = "s1", Value = "False" } };
            section.SectionProps.Add(new TablePropertyValue { TableNodeType = TableNodeType.Field, Property = "MUID", Value = "ID + 'x'", IsExpression = true });
            var file = new AdvanceImportForm.AdvanceJobs { Jobs = new List<AdvanceImportForm.Job> { new AdvanceImportForm.Job(job, new List<SectionConfiguration> { section }) } };

            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(AdvanceImportForm.AdvanceJobs)).Serialize(writer, file);
            AdvanceImportForm.Job loaded = ((AdvanceImportForm.AdvanceJobs)new XmlSerializer(typeof(AdvanceImportForm.AdvanceJobs)).Deserialize(new StringReader(writer.ToString()))).Jobs.Single();

            Assert.Equal("Job1", loaded.JobConfig.Job.Property);
            Assert.Equal("Replace", loaded.JobConfig["JobMode"].Value);
            Assert.Null(loaded.JobConfig["Source"]);
            Assert.Equal(JobNodeType.JobPropertyVariable, loaded.JobConfig.JobProps[1].JobNodeType);
            Assert.Contains("<JobNodeType>JobPropertyVariable</JobNodeType>", writer.ToString());
            TablePropertyValue assignment = loaded.Sections.Single().GetAllPropertyValuesByType(TableNodeType.Field).Single();
            Assert.Equal(new object[] { "False", "MUID", "ID + 'x'", true },
                         new object[] { loaded.Sections[0].Section.Value, assignment.Property, assignment.Value, assignment.IsExpression });
        }
    }
}

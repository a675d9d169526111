// Stand-in for the legacy "Excel" namespace (ExcelDataReader 2.x, Excel.dll) that the game's scripts import,
// handing on to the NuGet package ExcelDataReader 3.6.0; AsDataSet builds the DataSet from the reader's rows.
using System;
using System.Data;
using System.IO;

namespace Excel
{
    /// <summary>
    /// Only AsDataSet is offered here. The library's reader is also an IDataReader, which can be
    /// read row by row and disposed.
    /// </summary>
    public interface IExcelDataReader
    {
        DataSet AsDataSet();
    }

    public static class ExcelReaderFactory
    {
        public static IExcelDataReader CreateOpenXmlReader(Stream fileStream)
        {
            return new OpenXmlReader(ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(fileStream));
        }
    }

    class OpenXmlReader : IExcelDataReader
    {
        readonly ExcelDataReader.IExcelDataReader reader;

        public OpenXmlReader(ExcelDataReader.IExcelDataReader reader)
        {
            this.reader = reader;
        }

        public DataSet AsDataSet()
        {
            DataSet set = new DataSet();
            do
            {
                DataTable table = set.Tables.Add(reader.Name);
                while (reader.Read())
                {
                    while (table.Columns.Count < reader.FieldCount)
                    {
                        table.Columns.Add(null, typeof(object));
                    }
                    DataRow row = table.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row[i] = reader.GetValue(i) ?? DBNull.Value;
                    }
                    table.Rows.Add(row);
                }
            } while (reader.NextResult());
            return set;
        }
    }
}

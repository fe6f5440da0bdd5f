/*
 * Builds an .xls workbook in memory with NPOI and sends it to the browser. Callers add column
 * mappings first, then each DataTable as a new sheet, and call WriteToClient last; the same
 * columns apply to every sheet.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Commons.Helpers
{
    /// <summary>
    /// Writes a DataTable to an .xls sheet: a header row of the column titles, then one row per
    /// data row, and sends it as a download.
    /// </summary>
    public class MyExport
    {
        /// <summary>
        /// Key is the DataTable column name, Value the header title; list order fixes sheet column
        /// order.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> _columns = new List<KeyValuePair<string, string>>();
        private readonly HSSFWorkbook _workbook = new HSSFWorkbook();

        public void AddColumn(string field, string title)
        {
            _columns.Add(new KeyValuePair<string, string>(field, title));
        }

        public void AddDataTable(DataTable table, string sheetName)
        {
            ISheet sheet = _workbook.CreateSheet(sheetName);
            IRow header = sheet.CreateRow(0);
            for (int c = 0; c < _columns.Count; c++)
                header.CreateCell(c).SetCellValue(_columns[c].Value);
            for (int r = 0; r < table.Rows.Count; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int c = 0; c < _columns.Count; c++)
                    row.CreateCell(c).SetCellValue(table.Rows[r][_columns[c].Key].ToString());
            }
        }

        public void WriteToClient(HttpResponse response, string fileName)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                _workbook.Write(ms);
                response.Clear();
                response.ContentType = "application/vnd.ms-excel";
                response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(fileName));
                response.BinaryWrite(ms.ToArray());
                response.End();
            }
        }
    }
}

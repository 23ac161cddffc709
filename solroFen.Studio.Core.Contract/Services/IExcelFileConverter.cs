/*
 * Writes a DataTable to an Excel file at a path, returning success.
 */
using System.Data;

namespace solroFen.Studio.Core.Contract.Services
{
    public interface IExcelFileConverter
    {
        bool ConvertDataTableToExcel(DataTable dataTable, string filePath);
    }
}

/*
 * Saves a DataTable as a one-sheet Excel workbook through ClosedXML and reports success as a
 * boolean instead of throwing.
 */
using System;
using solroFen.Studio.Core.Contract.Services;
using System.Data;
using ClosedXML.Excel;

namespace solroFen.Studio.Core.ExcelHandling;

public class ExcelFileConverter : IExcelFileConverter
{
    #region Implementation of IExcelFileConverter

    public bool ConvertDataTableToExcel(DataTable dataTable, string filePath)
    {
        var result = false;

        try
        {
            using var excelGenerator = new XLWorkbook();
            excelGenerator.Worksheets.Add(dataTable, "Sheet1");
            excelGenerator.SaveAs(filePath);
            // This is reached only after SaveAs returns. Any exception while adding or saving
            // skips it and is swallowed, so callers see false with no error detail.
            result = true;
        }
        catch (Exception)
        {
            //ignored
        }
        
        return result;
    }

    #endregion
}

/*
 * Exports a small DataTable through the core services' Excel converter and reads the file back
 * with ClosedXML to check the header row and both data rows. The test is in the TemporaryHome
 * collection because it changes HOME.
 */
using System.Data;
using ClosedXML.Excel;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Tests.Core;

[Collection(nameof(TemporaryHome))]
public class ExcelExportTests
{
    [Fact]
    public void ExportsATranslationTableToXlsx()
    {
        using var home = new TemporaryHome();
        // The kernel is built after the TemporaryHome, so whatever it writes under HOME lands in
        // the temporary folder.
        var converter = new CoreServicesKernel().Resolve<IExcelFileConverter>();
        var table = new DataTable();
        table.Columns.Add("Key");
        table.Columns.Add("de-DE");
        table.Columns.Add("en-US");
        table.Rows.Add("Customer", "Kunde", "Customer");
        table.Rows.Add("Order", "Bestellung", "Order");
        var path = Path.Combine(home.Path, "20250101_translations.xlsx");

        Assert.True(converter.ConvertDataTableToExcel(table, path));

        using var workbook = new XLWorkbook(path);
        var sheet = workbook.Worksheet("Sheet1");
        // Row 1 holds the column names, so the data starts at row 2, and an empty row 4 shows
        // nothing extra was written.
        Assert.Equal(["Key", "de-DE", "en-US"], sheet.Row(1).Cells(1, 3).Select(c => c.GetString()));
        Assert.Equal(["Customer", "Kunde", "Customer"], sheet.Row(2).Cells(1, 3).Select(c => c.GetString()));
        Assert.Equal(["Order", "Bestellung", "Order"], sheet.Row(3).Cells(1, 3).Select(c => c.GetString()));
        Assert.True(sheet.Row(4).IsEmpty());
        // A path that cannot be written reports failure instead of throwing.
        Assert.False(converter.ConvertDataTableToExcel(table, Path.Combine(path, "t.xlsx")));
    }
}

/*
 * The practice template that ResLibraryWindow saves for the user to fill in: an .xlsx whose first
 * row holds the columns its Excel import reads (the item's title, then Answer and Ext1 to Ext4).
 */
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

public static class TemplateData
{
    public static byte[] GetResLibraryTemplate()
    {
        string[] headers = { "题干", "Answer", "Ext1", "Ext2", "Ext3", "Ext4" };
        XSSFWorkbook workbook = new XSSFWorkbook();
        IRow header = workbook.CreateSheet().CreateRow(0);
        for (int i = 0; i < headers.Length; i++)
        {
            header.CreateCell(i).SetCellValue(headers[i]);
        }
        using (MemoryStream stream = new MemoryStream())
        {
            workbook.Write(stream);
            return stream.ToArray();
        }
    }
}

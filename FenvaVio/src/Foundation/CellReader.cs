/*
 * Excel files through NPOI. ExportGrid asks where to save and writes a data grid to a new .xlsx
 * sheet: the column headers in the first row, then one row per item with each bound column's value.
 * GetArea reads one cell as the text it shows, empty where the row or the cell is missing.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Win32;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

public static class CellReader
{
    public static string GetArea(ISheet sheet, int row, int col)
    {
        IRow cells = sheet.GetRow(row);
        return new DataFormatter().FormatCellValue(cells == null ? null : cells.GetCell(col));
    }

    public static void ExportGrid(DataGrid grid)
    {
        SaveFileDialog dialog = new SaveFileDialog();
        dialog.Filter = "Excel|*.xlsx";
        if (dialog.ShowDialog() != true)
        {
            return;
        }
        XSSFWorkbook workbook = new XSSFWorkbook();
        ISheet sheet = workbook.CreateSheet();
        IRow header = sheet.CreateRow(0);
        for (int j = 0; j < grid.Columns.Count; j++)
        {
            header.CreateCell(j).SetCellValue(Convert.ToString(grid.Columns[j].Header));
        }
        int i = 1;
        foreach (object item in grid.Items)
        {
            IRow row = sheet.CreateRow(i++);
            for (int j = 0; j < grid.Columns.Count; j++)
            {
                Binding binding = (Binding)((DataGridBoundColumn)grid.Columns[j]).Binding;
                row.CreateCell(j).SetCellValue(Convert.ToString(TypeDescriptor.GetProperties(item)[binding.Path.Path].GetValue(item)));
            }
        }
        using (FileStream stream = File.Create(dialog.FileName))
        {
            workbook.Write(stream);
        }
    }
}

/*
 * Turns one NPOI cell into display text, evaluating formulas through the supplied workbook and
 * formatting numbers, dates and booleans.
 */
using System;
using NPOI.SS.UserModel;

namespace Commons.Helpers
{
    public static class CellExtensions
    {
        /// <summary>
        /// The cell's text: formulas are evaluated, numbers are written without exponent or
        /// trailing decimals, and an absent cell gives "".
        /// </summary>
        public static string GetValue(this ICell cell, IWorkbook workbook)
        {
            if (cell == null)
                return "";
            CellType type = cell.CellType;
            if (type == CellType.Formula)
            {
                // A fresh evaluator is created on every call; the result carries the formula's
                // computed type.
                CellValue value = workbook.GetCreationHelper().CreateFormulaEvaluator().Evaluate(cell);
                switch (value.CellType)
                {
                    // Decimal avoids exponent notation: the double 1E+20 prints as
                    // 100000000000000000000 and 12.0 as 12; values beyond decimal's range throw
                    // OverflowException.
                    case CellType.Numeric: return ((decimal)value.NumberValue).ToString();
                    case CellType.Boolean: return value.BooleanValue.ToString();
                    case CellType.String: return value.StringValue;
                    default: return "";
                }
            }
            switch (type)
            {
                case CellType.Numeric:
                    // Date-formatted numbers print as year-month-day with 24-hour time instead of
                    // a serial number.
                    if (DateUtil.IsCellDateFormatted(cell))
                        return cell.DateCellValue.ToString("yyyy-MM-dd HH:mm:ss");
                    return ((decimal)cell.NumericCellValue).ToString();
                case CellType.Boolean: return cell.BooleanCellValue.ToString();
                case CellType.String: return cell.StringCellValue;
                default: return "";
            }
        }
    }
}

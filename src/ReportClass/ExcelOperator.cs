/*
 * Gets the active workbook's file name without its extension, which is the template name used as
 * the key in ReportXml.
 */
using System.IO;

namespace EldeBex.ReportClass
{
    public class ExcelOperator
    {
        //获取活动工作簿不带扩展名的名称(即模板名称)
        public static string getActiveWorkBookNameNoExtension()
        {
            return Path.GetFileNameWithoutExtension(Globals.ThisAddIn.Application.ActiveWorkbook.Name);
        }
    }
}

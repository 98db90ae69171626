/*
 * Keeps the state of each open template in ReportInfo.xml under tempReportPath: a <reports> root
 * with one <template> element per template, holding TEMPLATE_ID and TEMPLATE_NAME attributes and,
 * as its text, the template's structure XML. Nothing is cached. Each read loads the file again,
 * and each change loads it, edits it and saves the whole file back, so a change is seen at once by
 * the next call. Inside the structure XML, cells sit under a sheet element matched by its name
 * attribute, and are matched themselves by row and col attributes. Every cell operation does
 * nothing for a name that has no entry with an ID.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Report.Com;
using Report.Model;
using Field = Report.Model.enumReport.Element_DefineField;

namespace EldeBex.ReportClass
{
    //打开的报表模板的信息(编号、名称、报表结构)，按模板名称保存在临时报表文件夹的XML文件里，保存时才上传
    public class ReportXml
    {
        //临时报表文件夹
        public static string tempReportPath = "c://TempReport";

        private static string infoFile
        {
            // Built on every access, so assigning tempReportPath also moves the info file.
            get { return Path.Combine(tempReportPath, "ReportInfo.xml"); }
        }

        //加载模板信息文件
        private static XmlDocument loadInfo()
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(infoFile))
            {
                doc.LoadXml(File.ReadAllText(infoFile));
            }
            else
            {
                // When the file is missing, an empty root is used, so callers can always rely on
                // DocumentElement.
                doc.LoadXml("<reports/>");
            }
            return doc;
        }

        //查找模板节点
        private static XmlElement findTemplate(XmlDocument doc, string templateName)
        {
            // Matching is by name, not by ID, so two templates with the same name share one entry.
            // Only direct children of the root are searched.
            return doc.DocumentElement.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.GetAttribute("TEMPLATE_NAME") == templateName);
        }

        //获取报表信息; 不是模板的工作簿得到空值的报表信息
        public static modelReport getReportInfo(string templateName)
        {
            modelReport report = new modelReport();
            XmlElement template = findTemplate(loadInfo(), templateName);
            // For an unknown name, the defaults from modelReport remain: empty strings, and null
            // content.
            if (template != null)
            {
                report.TEMPLATE_ID = template.GetAttribute("TEMPLATE_ID");
                report.TEMPLATE_NAME = templateName;
                // InnerText returns the unescaped structure XML that was stored as text.
                report.TEMPLATE_DEFINE = template.InnerText;
            }
            return report;
        }

        //更新报表信息; 没有编号的不是模板，不记录
        public static void updateReportInfo(modelReport report)
        {
            if (string.IsNullOrEmpty(report.TEMPLATE_ID))
            {
                return;
            }
            XmlDocument doc = loadInfo();
            // An existing entry with this name is overwritten with the new ID and structure.
            XmlElement template = findTemplate(doc, report.TEMPLATE_NAME);
            if (template == null)
            {
                template = doc.CreateElement("template");
                doc.DocumentElement.AppendChild(template);
            }
            template.SetAttribute("TEMPLATE_ID", report.TEMPLATE_ID);
            template.SetAttribute("TEMPLATE_NAME", report.TEMPLATE_NAME);
            // The InnerText setter escapes the markup, so the structure is stored as text, not as
            // child elements.
            template.InnerText = report.TEMPLATE_DEFINE;
            // Needed before the first Save. CreateDirectory does nothing if the folder exists.
            Directory.CreateDirectory(tempReportPath);
            doc.Save(infoFile);
        }

        //查找单元格节点; create 为 true 时没有就添加
        private static XmlElement findCell(XmlDocument define, string sheetName, int row, int col, bool create)
        {
            // The sheet is found by its name attribute among the root's direct children; the
            // element name itself is not checked.
            XmlElement sheet = define.DocumentElement.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.GetAttribute(Field.name.ToString()) == sheetName);
            if (sheet == null && create)
            {
                sheet = define.CreateElement(Field.sheet.ToString());
                sheet.SetAttribute(Field.name.ToString(), sheetName);
                define.DocumentElement.AppendChild(sheet);
            }
            // Row and column are compared as decimal strings, e.g. row 3, col 5 matches row="3"
            // col="5" but not row="03". The null-conditional yields null when the sheet is missing
            // and create is false.
            XmlElement cell = sheet?.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.GetAttribute(Field.row.ToString()) == row.ToString() && e.GetAttribute(Field.col.ToString()) == col.ToString());
            if (cell == null && create)
            {
                cell = define.CreateElement(Field.cell.ToString());
                cell.SetAttribute(Field.row.ToString(), row.ToString());
                cell.SetAttribute(Field.col.ToString(), col.ToString());
                // When create is true, the sheet was added above if it was missing, so it is not
                // null here.
                sheet.AppendChild(cell);
            }
            return cell;
        }

        //加载报表结构; 不是模板时为 null
        private static XmlDocument loadDefine(modelReport report)
        {
            if (string.IsNullOrEmpty(report.TEMPLATE_ID))
            {
                return null;
            }
            XmlDocument define = new XmlDocument();
            // TEMPLATE_DEFINE must be well-formed XML with a root element, or LoadXml throws.
            define.LoadXml(report.TEMPLATE_DEFINE);
            return define;
        }

        //获取单元格属性; 没有时为空字符串
        public static string getCellProperty(string templateName, string sheetName, int row, int col, string property)
        {
            XmlDocument define = loadDefine(getReportInfo(templateName));
            XmlElement cell = define == null ? null : findCell(define, sheetName, row, col, false);
            // A missing attribute also gives "" from GetAttribute, so callers cannot tell it apart
            // from a missing cell.
            return cell == null ? "" : cell.GetAttribute(property);
        }

        //设置单元格属性
        public static void setCellProperty(string templateName, string sheetName, int row, int col, string property, string value)
        {
            modelReport report = getReportInfo(templateName);
            XmlDocument define = loadDefine(report);
            if (define != null)
            {
                // create is true, so the sheet and cell are added when they are missing before the
                // value is set.
                findCell(define, sheetName, row, col, true).SetAttribute(property, value);
                report.TEMPLATE_DEFINE = MyXmlHelper.ConvertXmlToString(define);
                // The whole structure is serialized again and the info file is rewritten for every
                // property that is set.
                updateReportInfo(report);
            }
        }

        //删除单元格的全部属性
        public static void deleteCellProperty(string templateName, string sheetName, int row, int col)
        {
            modelReport report = getReportInfo(templateName);
            XmlDocument define = loadDefine(report);
            XmlElement cell = define == null ? null : findCell(define, sheetName, row, col, false);
            if (cell != null)
            {
                // Only the cell element is removed; its sheet element stays, even if it is left
                // empty.
                cell.ParentNode.RemoveChild(cell);
                report.TEMPLATE_DEFINE = MyXmlHelper.ConvertXmlToString(define);
                updateReportInfo(report);
            }
        }
    }
}

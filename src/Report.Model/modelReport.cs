/*
 * Carries one template between the server and the local info file.
 */
namespace Report.Model
{
    //报表模板
    public class modelReport
    {
        /// <summary>
        /// An empty ID is how ReportXml recognizes a workbook that is not a template.
        /// </summary>
        public string TEMPLATE_ID { get; set; } = "";
        public string TEMPLATE_NAME { get; set; } = "";
        //报表结构(XML)
        public string TEMPLATE_DEFINE { get; set; } = "";
        //工作簿文件内容
        public byte[] TEMPLATE_CONTENT { get; set; }
    }
}

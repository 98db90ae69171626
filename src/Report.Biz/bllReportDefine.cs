/*
 * Reads and writes the report server's MySQL tables: user login, template and dataset lists, one
 * template's full record, and template uploads. Every call opens its own connection from the
 * "report" connection string and closes it before returning, so no connection state is kept
 * between calls. Datasets store their own SQL text; GetDataByDataSetId runs that text as a second
 * query, and callers read its column names as the dataset's fields. GetNodeAttrValue is a small
 * XML helper that does not touch the database.
 */
using System.Configuration;
using System.Data;
using System.Xml;
using MySqlConnector;
using Report.Model;

namespace Report.Biz
{
    //报表服务器: 用户、报表模板和数据集
    public class bllReportDefine
    {
        /// <summary>
        /// Read from the configuration on every access; if there is no "report" entry,
        /// ConnectionStrings returns null and reading ConnectionString throws.
        /// </summary>
        private static string connectionString
        {
            get { return ConfigurationManager.ConnectionStrings["report"].ConnectionString; }
        }

        //执行查询，返回结果表
        private static DataTable Query(string sql, params MySqlParameter[] parameters)
        {
            using (MySqlConnection conn = new MySqlConnection(connectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parameters);
                conn.Open();
                DataTable dt = new DataTable();
                // DataTable.Load takes its columns from the reader's schema, so the table has
                // columns even when no rows match. The reader is disposed before the connection.
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    dt.Load(reader);
                }
                return dt;
            }
        }

        //登陆验证
        public static bool Login(string userName, string password)
        {
            string sql = "SELECT USER_NAME FROM REPORT_USER WHERE USER_NAME = @name AND PASSWORD = @password";
            // Succeeds only on exactly one matching row, so two rows with the same name and
            // password give false, just as no match does.
            return Query(sql, new MySqlParameter("@name", userName), new MySqlParameter("@password", password)).Rows.Count == 1;
        }

        //报表模板列表
        public static DataTable GetTemplateList()
        {
            return Query("SELECT TEMPLATE_ID, TEMPLATE_NAME FROM REPORT_TEMPLATE ORDER BY TEMPLATE_ID");
        }

        //数据集列表
        public static DataTable GetDataSetList()
        {
            return Query("SELECT DATASET_ID, DATASET_NAME FROM REPORT_DATASET ORDER BY DATASET_ID");
        }

        //获取报表模板
        public static modelReport GetReportById(string templateId)
        {
            // Rows[0] throws IndexOutOfRangeException when the ID matches no row.
            DataRow row = Query("SELECT * FROM REPORT_TEMPLATE WHERE TEMPLATE_ID = @id", new MySqlParameter("@id", templateId)).Rows[0];
            modelReport report = new modelReport();
            report.TEMPLATE_ID = row["TEMPLATE_ID"].ToString();
            report.TEMPLATE_NAME = row["TEMPLATE_NAME"].ToString();
            report.TEMPLATE_DEFINE = row["TEMPLATE_DEFINE"].ToString();
            // A NULL TEMPLATE_CONTENT comes back as DBNull, and this cast then throws
            // InvalidCastException.
            report.TEMPLATE_CONTENT = (byte[])row["TEMPLATE_CONTENT"];
            return report;
        }

        //上传报表模板: 报表结构、工作簿内容、更新人和时间
        public static bool UpdateReport(modelReport report, string userName)
        {
            // TEMPLATE_NAME is not written, and the server's NOW() sets UPDATE_TIME. If no row has
            // this ID, nothing changes and the method returns false.
            string sql = "UPDATE REPORT_TEMPLATE SET TEMPLATE_DEFINE = @define, TEMPLATE_CONTENT = @content, UPDATE_USER = @user, UPDATE_TIME = NOW() WHERE TEMPLATE_ID = @id";
            using (MySqlConnection conn = new MySqlConnection(connectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("@define", report.TEMPLATE_DEFINE);
                cmd.Parameters.AddWithValue("@content", report.TEMPLATE_CONTENT);
                cmd.Parameters.AddWithValue("@user", userName);
                cmd.Parameters.AddWithValue("@id", report.TEMPLATE_ID);
                conn.Open();
                // True when ExecuteNonQuery reports at least one row.
                return cmd.ExecuteNonQuery() > 0;
            }
        }

        //按数据集编号取数据: 执行数据集的SQL，列名即字段编号
        public static DataTable GetDataByDataSetId(string datasetId)
        {
            DataTable dataset = Query("SELECT DATASET_SQL FROM REPORT_DATASET WHERE DATASET_ID = @id", new MySqlParameter("@id", datasetId));
            // The stored SQL is run exactly as written, with no parameters. It throws when the
            // dataset ID is unknown (Rows[0]).
            return Query(dataset.Rows[0]["DATASET_SQL"].ToString());
        }

        //获取节点属性值; 没有该属性时为空字符串
        public static string GetNodeAttrValue(XmlNode node, string attrName)
        {
            // Attributes is null for nodes that are not elements, so node must be an element.
            XmlAttribute attr = node.Attributes[attrName];
            return attr == null ? "" : attr.Value;
        }
    }
}

/*
 * Holds the names and choices of a cell's report settings.
 */
namespace Report.Model
{
    public class enumReport
    {
        //报表结构的元素和属性名
        public enum Element_DefineField
        {
            /// <summary>
            /// ReportXml turns these members into strings with ToString() and uses them as element
            /// and attribute names in the stored structure XML (sheet, cell, name, row, col).
            /// Renaming a member changes which saved XML can still be found.
            /// </summary>
            report, sheet, cell, name, row, col,
            dataset_id, dataset_name, field_id, field_name,
            expansion_direction, expansion_mode, data_config, sum_type
        }

        //扩展方向
        public enum Cell_ExpansionDirection
        {
            从上至下 = 0,
            从左至右 = 1,
            不扩展 = 2
        }

        //扩展方式
        public enum Cell_ExpansionMode
        {
            插入 = 0,
            覆盖 = 1
        }

        //数据设置
        public enum Cell_DataConfig
        {
            分组 = 0,
            列表 = 1,
            汇总 = 2
        }

        //汇总方式
        public enum Cell_SumType
        {
            无 = 0,
            求和 = 1,
            平均值 = 2,
            最大值 = 3,
            最小值 = 4
        }
    }
}

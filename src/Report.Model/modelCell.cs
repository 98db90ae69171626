/*
 * Holds one cell's data binding as plain strings.
 */
namespace Report.Model
{
    //单元格属性
    public class modelCell
    {
        public string sheet { get; set; }
        public string dataset_id { get; set; }
        public string dataset_name { get; set; }
        /// <summary>
        /// When ucResources fills it, field_id and field_name both hold the dataset's column name.
        /// </summary>
        public string field_id { get; set; }
        public string field_name { get; set; }
        public string expansion_direction { get; set; }
        public string expansion_mode { get; set; }
        public string data_config { get; set; }
        public string sum_type { get; set; }
    }
}

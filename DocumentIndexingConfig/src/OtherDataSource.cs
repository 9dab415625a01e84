namespace DocumentIndexingConfig
{
    public class OtherDataSource
    {
        /// <summary>
        /// connection string
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// table name
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// selection mode
        /// table mode or sql
        /// </summary>
        public string QueryType { get; set; }

        /// <summary>
        /// sql query 
        /// </summary>
        public string SqlQuery { get; set; }

        /// <summary>
        /// display field name
        /// </summary>
        public string TextField { get; set; }

        /// <summary>
        /// value field name
        /// </summary>
        public string ValueField { get; set; }
    }
}

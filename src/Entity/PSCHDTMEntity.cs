/*
 * Describes one PSCHDTM header row as an entity, where each property carries an AttributeMapping
 * that names its table and column, so code working from those mappings can move values between the
 * row and the object. String properties start as "", so a new entity holds no null strings, while
 * the DateTime and int properties start at DateTime.MinValue and 0 until they are set.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>One document header row of PSCHDTM, with its audit stamps and security codes.</summary>
    public class PSCHDTMEntity : EntityObject
    {
        /// <summary>
        /// Same column name as PSCDTLMEntity.PSC_NO, the value by which detail lines point to this
        /// header.
        /// </summary>
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "PSC_NO")]
        public String PSC_NO { get; set; } = "";
        /// <summary>
        /// Column name matches ZNCOMPTMEntity.COMP_CODE; likewise ODTP_CODE matches ZUODTPTMEntity
        /// and WH_CODE matches WHCDTBMEntity.
        /// </summary>
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "COMP_CODE")]
        public String COMP_CODE { get; set; } = "";
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ODTP_CODE")]
        public String ODTP_CODE { get; set; } = "";
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ODTP_STATUS")]
        public String ODTP_STATUS { get; set; } = "";
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "WH_CODE")]
        public String WH_CODE { get; set; } = "";
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "REFX_NO")]
        public String REFX_NO { get; set; } = "";
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ODTP_RMKS")]
        public String ODTP_RMKS { get; set; } = "";
        /// <summary>
        /// Has no initializer, so an entity that was created but not loaded or set holds
        /// DateTime.MinValue here; the same holds for ZCHG_DATE.
        /// </summary>
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE { get; set; }
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ZADD_USER")]
        public String ZADD_USER { get; set; } = "";
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE { get; set; }
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ZCHG_USER")]
        public String ZCHG_USER { get; set; } = "";
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ZSECURITY_CODE1")]
        public String ZSECURITY_CODE1 { get; set; } = "";
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ZSECURITY_CODE2")]
        public String ZSECURITY_CODE2 { get; set; } = "";
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ZSECURITY_CODE3")]
        public String ZSECURITY_CODE3 { get; set; } = "";
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ZSECURITY_CODE4")]
        public String ZSECURITY_CODE4 { get; set; } = "";
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ZSECURITY_CODE5")]
        public String ZSECURITY_CODE5 { get; set; } = "";
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ZSECURITY_CODE6")]
        public String ZSECURITY_CODE6 { get; set; } = "";
        /// <summary>
        /// The only int column of the header; it reads 0 until it is set.
        /// </summary>
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT { get; set; }
    }
}

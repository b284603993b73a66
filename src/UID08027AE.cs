/*
 * Holds one PSCHDTM row as an entity. It has seven mapped columns, each tied by AttributeMapping
 * to a column of the same name. It also carries state that is not mapped to any column: a data
 * status, activity codes, a Wxf object, an exception list, and security and audit fields. Every
 * string field starts as an empty string rather than null, so callers can compare with ""
 * directly. The UI action treats only a DATA_STATUS_CODE of "Verified" as a successful retrieve,
 * and an empty Exceptions list as a successful write.
 */
using System;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using System.Collections.Generic;

namespace Ixlelin.UserPanel
{
    public class UID08027AE : EntityObject
    {
        #region "Attribute Columns"


        /// <summary>
        /// PSC_NO acts as the key: PK_DATA builds its encoded value from this field alone, and the
        /// PICKUP and ACTIVETAB paths of the UI action fill only PSC_NO before asking the model to
        /// retrieve.
        /// </summary>
        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "PSC_NO")]
        public String PSC_NO
        {
            get
            {
                return _PSC_NO;
            }
            set
            {
                _PSC_NO = value;
            }
        }

        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "COMP_CODE")]
        public String COMP_CODE
        {
            get
            {
                return _COMP_CODE;
            }
            set
            {
                _COMP_CODE = value;
            }
        }

        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ODTP_CODE")]
        public String ODTP_CODE
        {
            get
            {
                return _ODTP_CODE;
            }
            set
            {
                _ODTP_CODE = value;
            }
        }

        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ODTP_STATUS")]
        public String ODTP_STATUS
        {
            get
            {
                return _ODTP_STATUS;
            }
            set
            {
                _ODTP_STATUS = value;
            }
        }

        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "WH_CODE")]
        public String WH_CODE
        {
            get
            {
                return _WH_CODE;
            }
            set
            {
                _WH_CODE = value;
            }
        }

        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "REFX_NO")]
        public String REFX_NO
        {
            get
            {
                return _REFX_NO;
            }
            set
            {
                _REFX_NO = value;
            }
        }

        [AttributeMapping(TableName = "PSCHDTM", ColumnName = "ODTP_RMKS")]
        public String ODTP_RMKS
        {
            get
            {
                return _ODTP_RMKS;
            }
            set
            {
                _ODTP_RMKS = value;
            }
        }


        #endregion

        #region "Mutator"

        /// <summary>
        /// Not mapped to a column; the value comes from the model, and the UI copies a retrieved
        /// entity into its view only when this equals "Verified".
        /// </summary>
        public String DATA_STATUS_CODE
        {
            get
            {
                return _DATA_STATUS_CODE;
            }
            set
            {
                _DATA_STATUS_CODE = value;
            }
        }

        public String DATA_ATVT_CODE
        {
            get
            {
                return _DATA_ATVT_CODE;
            }
            set
            {
                _DATA_ATVT_CODE = value;
            }
        }

        public String ATVT_CODE
        {
            get
            {
                return _ATVT_CODE;
            }
            set
            {
                _ATVT_CODE = value;
            }
        }

        public String P_DATA
        {
            get
            {
                return _P_DATA;
            }
            set
            {
                _P_DATA = value;
            }
        }

        /// <summary>
        /// The backing field starts as a new Wxf instance, so a fresh entity returns an object here
        /// rather than null until someone assigns null.
        /// </summary>
        public Wxf Wxf
        {
            get
            {
                return _Wxf;
            }
            set
            {
                _Wxf = value;
            }
        }

        /// <summary>
        /// Read-only and computed on every access, so it always follows the current PSC_NO. The
        /// string "PSC_NO=" plus the key is passed to ZZGeneral.Base64Encoder; for PSC_NO "A1" the
        /// encoder receives "PSC_NO=A1", and for an unset key it receives "PSC_NO=".
        /// </summary>
        public String PK_DATA
        {
            get
            {
                return ZZGeneral.Base64Encoder("PSC_NO=" + this.PSC_NO);
            }
        }

        /// <summary>
        /// A public field rather than a property, starting empty on each new entity; callers judge
        /// a model call by its Count, and the UI hands this same list on to the view.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();

        #endregion

        private String _PSC_NO = "";
        private String _COMP_CODE = "";
        private String _ODTP_CODE = "";
        private String _ODTP_STATUS = "";
        private String _WH_CODE = "";
        private String _REFX_NO = "";
        private String _ODTP_RMKS = "";
        private String _DATA_ATVT_CODE = "";
        /// <summary>
        /// Starts as "Unproven", which is not "Verified", so an entity that the model never touched
        /// does not count as a successful retrieve.
        /// </summary>
        private String _DATA_STATUS_CODE = "Unproven";
        private String _ATVT_CODE = "";
        private String _P_DATA = "";
        private Wxf _Wxf = new Wxf();

        #region "Security"

        /// <summary>
        /// Six security code strings with plain get and set; nothing in this class reads or checks
        /// them.
        /// </summary>
        public String USECURITY_CODE1
        {
            get
            {
                return _USECURITY_CODE1;
            }
            set
            {
                _USECURITY_CODE1 = value;
            }
        }

        public String USECURITY_CODE2
        {
            get
            {
                return _USECURITY_CODE2;
            }
            set
            {
                _USECURITY_CODE2 = value;
            }
        }

        public String USECURITY_CODE3
        {
            get
            {
                return _USECURITY_CODE3;
            }
            set
            {
                _USECURITY_CODE3 = value;
            }
        }

        public String USECURITY_CODE4
        {
            get
            {
                return _USECURITY_CODE4;
            }
            set
            {
                _USECURITY_CODE4 = value;
            }
        }

        public String USECURITY_CODE5
        {
            get
            {
                return _USECURITY_CODE5;
            }
            set
            {
                _USECURITY_CODE5 = value;
            }
        }

        public String USECURITY_CODE6
        {
            get
            {
                return _USECURITY_CODE6;
            }
            set
            {
                _USECURITY_CODE6 = value;
            }
        }

        /// <summary>
        /// The only int in the security region; its starting value is set on _USECURITY_RIGHT
        /// below.
        /// </summary>
        public int USECURITY_RIGHT
        {
            get
            {
                return _USECURITY_RIGHT;
            }
            set
            {
                _USECURITY_RIGHT = value;
            }
        }

        /// <summary>
        /// Audit dates are kept as strings, so this class applies no parsing or date format to
        /// them.
        /// </summary>
        public String UZADD_DATE
        {
            get
            {
                return _UZADD_DATE;
            }

            set
            {
                _UZADD_DATE = value;
            }
        }

        public String UZADD_USER
        {
            get
            {
                return _UZADD_USER;
            }

            set
            {
                _UZADD_USER = value;
            }

        }

        public String UZCHG_DATE
        {
            get
            {
                return _UZCHG_DATE;
            }

            set
            {
                _UZCHG_DATE = value;
            }
        }

        public String UZCHG_USER
        {
            get
            {
                return _UZCHG_USER;
            }

            set
            {
                _UZCHG_USER = value;
            }

        }

        private String _USECURITY_CODE1 = "";
        private String _USECURITY_CODE2 = "";
        private String _USECURITY_CODE3 = "";
        private String _USECURITY_CODE4 = "";
        private String _USECURITY_CODE5 = "";
        private String _USECURITY_CODE6 = "";
        private int _USECURITY_RIGHT = 50;
        private String _UZADD_DATE = "";
        private String _UZADD_USER = "";
        private String _UZCHG_DATE = "";
        private String _UZCHG_USER = "";

        #endregion
    }
}

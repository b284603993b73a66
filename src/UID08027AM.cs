/*
 * Validates, defaults, searches, pages through, creates, updates and deletes header records of
 * PSCHDTMEntity keyed by PSC_NO, and deletes their PSCDTLMEntity detail rows along with them.
 * Every public entry point except Verify, Default and UserDefine first checks a document right for
 * "UID08027A", then works through the base class's Trans. Verify is shared by AddNew and Update
 * and reports most problems by adding LogisticException items to the entity's Exceptions list, but
 * it throws for a missing or posted header. The query scratch fields and the TABLE_NAME of the
 * data-permission helper are shared and overwritten by whichever method runs, and Initialize must
 * run before any other call so the helpers receive Trans, ZZLiveBlock and the logon id.
 */
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using System;
using System.Collections.Generic;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Business-logic object for screen "UID08027A"; every public method takes and returns the same
    /// UID08027AE instance, so callers read results and errors from that returned object.
    /// </summary>
    public class UID08027AM : BLogic
    {
        /// <summary>
        /// Used as the tag on ZZTrace.Debug calls in Retrieves.
        /// </summary>
        private const string ZFILE_NAME = "UID08027AM";
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// Scratch query objects reused by Verify, Retrieves, Update and Delete; each method builds
        /// a new query into them, so their contents after a call reflect only the last query built.
        /// </summary>
        private CriteriaRetrieve objRetrieveEntity;
        private List<EntityObject> objEntityContainer;
        private Condition objCondition;

        /// <summary>
        /// Helper objects created with the instance; apart from the UID_CODE set in the
        /// constructor, they get their Trans, ZZLiveBlock and logon id only when Initialize runs.
        /// </summary>
        private ZZDefault objDefault = new ZZDefault();
        private ZZDataPermission _DataPermission = new ZZDataPermission();
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        private ZZSetting _Setting = new ZZSetting();
        private XConvert _Convert = new XConvert();
        
        public UID08027AM()
        {
            // Default values are looked up under this screen code, which is the same code used for
            // the document-right checks below.
            objDefault.UID_CODE = "UID08027A";
        }

        /// <summary>
        /// Copies the transaction, live block and logon id from the base class into each helper;
        /// call it after those base properties are set and before any other method, or the helpers
        /// work without a transaction.
        /// </summary>
        public void Initialize()
        {
            objDefault.ZZLiveBlock = this.ZZLiveBlock;
            objDefault.Trans = this.Trans;
            objDefault.ZZLOGON_ID = this.ZZLOGON_ID;

            _Convert.ZZLiveBlock = this.ZZLiveBlock;
            _Convert.Trans = this.Trans;

            _DataPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DataPermission.Trans = this.Trans;
            // PSCHDTM is the header table; DataAccessRight loads the caller's access rights for
            // it, and AddNew later reads the security codes from those rights.
            _DataPermission.TABLE_NAME = "PSCHDTM";
            _DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
            _DataPermission.DataAccessRight();

            this._DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
            this._DocsPermission.Trans = this.Trans;

            this._Setting.ZZLOGON_ID = this.ZZLOGON_ID;
            this._Setting.Trans = this.Trans;

        }

        /// <summary>
        /// Checks one entity in place and returns the same instance. Missing COMP_CODE or ODTP_CODE
        /// adds "DataMiss". A non-empty COMP_CODE, ODTP_CODE or WH_CODE that has no permitted,
        /// verified row adds "DataNotFd". A found row replaces the entity's code with the stored
        /// one.
        /// </summary>
        public UID08027AE Verify(UID08027AE _Entity)
        {
            // PSC_NO must not be null here, because Trim is called on it before any other check.
            _Entity.PSC_NO = _Entity.PSC_NO.Trim();

            // Only COMP_CODE and ODTP_CODE are required; WH_CODE is checked further down only when
            // it is filled in.
            if (Util.IsNullOrEmpty(_Entity.COMP_CODE))
            { _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataMiss", "")); }
            if (Util.IsNullOrEmpty(_Entity.ODTP_CODE))
            { _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataMiss", "")); }

            if (!Util.IsNullOrEmpty(_Entity.COMP_CODE))
            {
                // One row is enough to prove the code exists.
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZNCOMPTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("COMP_CODE", _Entity.COMP_CODE);
                // TABLE_NAME must match the table being queried before AccessCondition adds the
                // permission filter. This leaves the helper set to the last table checked, which
                // is why AddNew resets it to PSCHDTM.
                this._DataPermission.TABLE_NAME = "ZNCOMPTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
                }
                else
                {
                    ZNCOMPTMEntity objEntity2 = (ZNCOMPTMEntity)objEntityContainer[0];
                    // A row that came back but is not Verified is reported the same way as no row
                    // at all.
                    if (objEntity2.Verified)
                    { _Entity.COMP_CODE = objEntity2.COMP_CODE; }
                    else
                    { _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE)); }
                }
            }

            if (!Util.IsNullOrEmpty(_Entity.ODTP_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZUODTPTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ODTP_CODE", _Entity.ODTP_CODE);
                this._DataPermission.TABLE_NAME = "ZUODTPTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE));
                }
                else
                {
                    ZUODTPTMEntity objEntity2 = (ZUODTPTMEntity)objEntityContainer[0];
                    if (objEntity2.Verified)
                    { _Entity.ODTP_CODE = objEntity2.ODTP_CODE; }
                    else
                    { _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE)); }
                }
            }

            if (!Util.IsNullOrEmpty(_Entity.WH_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(WHCDTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("WH_CODE", _Entity.WH_CODE);
                this._DataPermission.TABLE_NAME = "WHCDTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("WH_CODE", "DataNotFd", _Entity.WH_CODE));
                }
                else
                {
                    WHCDTBMEntity objEntity2 = (WHCDTBMEntity)objEntityContainer[0];
                    if (objEntity2.Verified)
                    { _Entity.WH_CODE = objEntity2.WH_CODE; }
                    else
                    { _Entity.Exceptions.Add(new LogisticException("WH_CODE", "DataNotFd", _Entity.WH_CODE)); }
                }
            }

            // For any activity other than ADDNEW, the header must already exist. Unlike the checks
            // above, a missing header or one whose ODTP_STATUS is "C" throws instead of being
            // added to Exceptions, which ends the whole call.
            if (_Entity.ATVT_CODE != "ADDNEW")
            {
                CriteriaRetrieve objRetrieveEntityMaster = new CriteriaRetrieve(typeof(PSCHDTMEntity));
                Condition objConditionMaster = objRetrieveEntityMaster.NewCondition();
                objConditionMaster.Equals("PSC_NO", _Entity.PSC_NO);

                EntityObject objEntityMaster = Trans.RetrieveEntity(objRetrieveEntityMaster);
                if(objEntityMaster != null)
                {
                    PSCHDTMEntity objEntity2 = (PSCHDTMEntity)objEntityMaster;
                    if(objEntity2.ODTP_STATUS == "C")
                        { throw new LogisticException("PSC_NO", "Posted", _Entity.PSC_NO); }
       
                }else
                { throw new LogisticException("PSC_NO", "DataNotFd", _Entity.PSC_NO); }
            }

            return _Entity;
        }

        /// <summary>
        /// Verifies each entity in order and returns a new list holding the same instances; a
        /// thrown LogisticException stops the loop and leaves the later entities unchecked.
        /// </summary>
        public List<UID08027AE> Verify(List<UID08027AE> _Entitys)
        {
            List<UID08027AE> entitys = new List<UID08027AE>();

            foreach (UID08027AE _Entity in _Entitys)
            {
                entitys.Add(this.Verify(_Entity));
            }

            return entitys;
        }

        /// <summary>
        /// Passes each editable field through objDefault.getDefault under its column name, handing
        /// over the current value, and stores whatever comes back.
        /// </summary>
        public UID08027AE Default(UID08027AE _Entity)
        {
            _Entity.PSC_NO = objDefault.getDefault("PSC_NO", _Entity.PSC_NO);
            _Entity.COMP_CODE = objDefault.getDefault("COMP_CODE", _Entity.COMP_CODE);
            _Entity.ODTP_CODE = objDefault.getDefault("ODTP_CODE", _Entity.ODTP_CODE);
            _Entity.ODTP_STATUS = objDefault.getDefault("ODTP_STATUS", _Entity.ODTP_STATUS);
            _Entity.WH_CODE = objDefault.getDefault("WH_CODE", _Entity.WH_CODE);
            _Entity.REFX_NO = objDefault.getDefault("REFX_NO", _Entity.REFX_NO);
            _Entity.ODTP_RMKS = objDefault.getDefault("ODTP_RMKS", _Entity.ODTP_RMKS);

            return _Entity;
        }

        /// <summary>
        /// Applies Default to each entity in turn and collects the same instances into a new list.
        /// </summary>
        public List<UID08027AE> Default(List<UID08027AE> _Entitys)
        {
            List<UID08027AE> entitys = new List<UID08027AE>();

            foreach (UID08027AE _Entity in _Entitys)
            {
                entitys.Add(this.Default(_Entity));
            }

            return entitys;
        }

        /// <summary>
        /// Runs the list query "QID08027A" filtered by up to three field/value pairs from the event
        /// data. It fills a Wxf grid with one row per result and puts it on the entity. Without the
        /// ACCESS right it only adds "NotAccessRight".
        /// </summary>
        public UID08027AE Search(XEventArgs objEventArgs, UID08027AE _Entity)
        {
            Wxf objWxf = new Wxf();

            if (!this._DocsPermission.AccessRight("UID08027A", this.ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID08027A", "NotAccessRight", ""));
                return _Entity;
            }

            ZZSQLStatement zzSQLStatement = new ZZSQLStatement();
            zzSQLStatement.Trans = this.Trans;
            zzSQLStatement.UID_CODE = "UID08027A";
            zzSQLStatement.ZZLiveBlock = this.ZZLiveBlock;
            // Restrict is set to one more than the page size, matching the Top given to the row
            // reader below.
            zzSQLStatement.Restrict = objEventArgs.Top + 1;
            zzSQLStatement.Process("QID08027A");

            ZZQLite oZZQLite = zzSQLStatement.oZZQLite;

            // The pairs T1/V1, T2/V2 and T3/V3 from the event data each become one extra where
            // clause, and Make assembles the final SQLStatement.
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
            oZZQLite.Make();

            QueryRows objQueryRows = new QueryRows(this.Trans);
            objQueryRows.CommandText = oZZQLite.SQLStatement;
            // The row reader reads the same one row more than the requested page size.
            objQueryRows.Top = objEventArgs.Top + 1;
            objQueryRows.Open();

            // The grid's columns are declared in AttributeMappings order, and that is also the
            // order used to read each result row by index.
            objWxf.XDeclareStart();
            foreach (AttributeMapping objAttribute in oZZQLite.AttributeMappings)
            {
                objWxf.XDeclare(objAttribute);
            }
            objWxf.XDeclareFinal();

            ZZCOLUMN zzCOLUMN = new ZZCOLUMN();
            zzCOLUMN.Trans = this.Trans;

            string PK_DATA;
            while (!objQueryRows.EOF)
            {
                // PK_DATA is rebuilt for each row from only the columns that ZZCOLUMN marks as
                // primary key.
                PK_DATA = "";
                objWxf.AddNew();

                int i = 0;
                foreach (AttributeMapping objAttribute in oZZQLite.AttributeMappings)
                {
                    // Column index i works only because the query's columns come back in the same
                    // order as AttributeMappings.
                    object objValue = objQueryRows[i];
                    objWxf[objAttribute.Name] = objValue;

                    zzCOLUMN.getDefault(objAttribute.TableName, objAttribute.ColumnName);
                    if (zzCOLUMN.PK_COLUMN_BIT)
                    {
                        if (PK_DATA != "")
                            PK_DATA += "|";

                        // Each key part is Base64-encoded as "COLUMN=value" and the parts are
                        // joined with "|". For example, key columns PSC_NO=P1 and LINE=2 give
                        // Base64("PSC_NO=P1")|Base64("LINE=2").
                        PK_DATA += ZZGeneral.Base64Encoder(objAttribute.ColumnName + "=" + objValue);
                    }
                    i++;
                }
                objWxf.PK_DATA = PK_DATA;
                objWxf.Update();
                objQueryRows.MoveNext();
            } objQueryRows.Close();

            _Entity.Wxf = objWxf;

            return _Entity;
        }

        /// <summary>
        /// Loads a single header chosen by the navigation code in UDEF_CODE and copies the first
        /// matching row into the entity. All orderings use PSC_NO, and the direction comes from the
        /// ZZOrderByAsc setting, which defaults to "YES".
        /// </summary>
        public UID08027AE Retrieves(XEventArgs objEventArgs, UID08027AE _Entity)
        {
            if (!this._DocsPermission.AccessRight("UID08027A", this.ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID08027A", "NotAccessRight", ""));
                return _Entity;
            }

            List<UID08027AE> _Entitys = new List<UID08027AE>();

            CriteriaRetrieve objRetrieve = new CriteriaRetrieve(typeof(PSCHDTMEntity));
            // Top comes from the event, but only the first returned row is used below, so the sort
            // order decides which record is loaded.
            objRetrieve.Top = objEventArgs.Top;
            objCondition = objRetrieve.NewCondition();

            #region Action
            switch (objEventArgs.UDEF_CODE)
            {
                case "FIRST":
                    {
                        bool OrderByAsc = this._Setting.getBoolean("ZZOrderByAsc", "YES");
                        objRetrieve.OrderBy("PSC_NO", OrderByAsc);

                    } break;
                // LAST reverses the configured order so that the first row returned is the last
                // record.
                case "LAST":
                    {
                        bool OrderByAsc = this._Setting.getBoolean("ZZOrderByAsc", "YES");
                        objRetrieve.OrderBy("PSC_NO", !OrderByAsc);

                    } break;
                // NEXT starts from P_DATA when it is filled in, otherwise from PSC_NO, and looks
                // strictly past that key. For example, with ascending order, keys P1, P2, P3 and
                // PSC_NO P2, the filter "> P2" sorted ascending returns P3 first.
                case "NEXT":
                    {
                        bool OrderByAsc = this._Setting.getBoolean("ZZOrderByAsc", "YES");
                        if (_Entity.P_DATA == "")
                        {
                            if (OrderByAsc)
                            {
                                objCondition.GreaterThan("PSC_NO", _Entity.PSC_NO);
                            }
                            else
                            {
                                objCondition.LessThan("PSC_NO", _Entity.PSC_NO);
                            }
                        }
                        else
                        {
                            if (OrderByAsc)
                            {
                                objCondition.GreaterThan("PSC_NO", _Entity.P_DATA);
                            }
                            else
                            {
                                objCondition.LessThan("PSC_NO", _Entity.P_DATA);
                            }
                        }
                        objRetrieve.OrderBy("PSC_NO", OrderByAsc);

                    } break;
                // PREV looks strictly before PSC_NO and reverses the sort so the nearest earlier
                // key comes first. With ascending order and keys P1, P2, P3 at P2, the filter "<
                // P2" sorted descending returns P1.
                case "PREV":
                    {
                        bool OrderByAsc = this._Setting.getBoolean("ZZOrderByAsc", "YES");
                        if (OrderByAsc)
                        {
                            objCondition.LessThan("PSC_NO", _Entity.PSC_NO);
                        }
                        else
                        {
                            objCondition.GreaterThan("PSC_NO", _Entity.PSC_NO);
                        }
                        objRetrieve.OrderBy("PSC_NO", !OrderByAsc);


                    } break;
                case "CANCEL":
                    {
                        bool OrderByAsc = this._Setting.getBoolean("ZZOrderByAsc", "YES");
                        objRetrieve.OrderBy("PSC_NO", OrderByAsc);

                    } break;
                // LOOKUP applies the same LOOKUP_DATA value to every column named in
                // LOOKUP_COLUMN_NAME, where the names are separated by ";".
                case "LOOKUP":
                    {
                        ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                        ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
                        string EXPRESSION_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                        string EXPRESSION_VALUE = objEventArgs.Data["LOOKUP_DATA"];

                        bool OrderByAsc = this._Setting.getBoolean("ZZOrderByAsc", "YES");
                        // Appending ";" before splitting always leaves an empty last element:
                        // "PSC_NO;REFX_NO" becomes ["PSC_NO", "REFX_NO", ""], and the loop visits
                        // that entry too.
                        EXPRESSION_NAME += ";";
                        string[] OrArr_Column = EXPRESSION_NAME.Split(';');

                        for (int j = 0; j < OrArr_Column.Length; j++)
                        {
                            string EXPRESSION_COLUMN = OrArr_Column[j];

                            // When the event carries more than one data item, each column gets its
                            // own sub-condition from objCondition.NewCondition; otherwise the
                            // expressions go straight onto objCondition.
                            if (objEventArgs.Data.Count > 1)
                            {
                                Condition objCon = objCondition.NewCondition();
                                objCon.Expression(EXPRESSION_COLUMN, EXPRESSION_VALUE);
                            }
                            else
                            {
                                objCondition.Expression(EXPRESSION_COLUMN, EXPRESSION_VALUE);
                            }
                        }

                        objRetrieve.OrderBy("PSC_NO", OrderByAsc);

                    }
                    break;
                // ACTIVETAB and the default case filter on PSC_NO only when it is non-empty; with
                // an empty PSC_NO they load the first record in the configured order.
                case "ACTIVETAB":
                    if (_Entity.PSC_NO != "")
                    {
                        objCondition.Equals("PSC_NO", _Entity.PSC_NO);
                    }  

                    bool OrderByAsc1 = this._Setting.getBoolean("ZZOrderByAsc", "YES");
                    objRetrieve.OrderBy("PSC_NO", OrderByAsc1);
                    break;
                default:
                    {
                        if (_Entity.PSC_NO != "")
                        {
                            objCondition.Equals("PSC_NO", _Entity.PSC_NO); 
                        }

                        bool OrderByAsc = this._Setting.getBoolean("ZZOrderByAsc", "YES");
                        objRetrieve.OrderBy("PSC_NO", OrderByAsc);
                        break;
                    }
            }
            #endregion Action

            // The permission filter is added after the navigation conditions, so it narrows every
            // case, including FIRST and LAST, which have no other filter.
            this._DataPermission.AccessCondition(objCondition);
            List<PSCHDTMEntity> objEntitys = Trans.RetrieveEntitys<PSCHDTMEntity>(objRetrieve);

            ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objEntitys.Count);

            // With no rows found, NEXT reports "DataEOF", PREV "DataBOF", and FIRST or LAST
            // "DataBlank", each returning at once. LOOKUP and ACTIVETAB return the entity
            // untouched with no error. CANCEL only marks the entity Verified, and any other code
            // changes nothing.
            if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            { _Entity.Exceptions.Add(new LogisticException("PSC_NO", "DataEOF", "DataEOF")); return _Entity; }
            else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            { _Entity.Exceptions.Add(new LogisticException("PSC_NO", "DataBOF", "DataBOF")); return _Entity; }
            else if (objEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            { _Entity.Exceptions.Add(new LogisticException("PSC_NO", "DataBlank", "DataBlank")); return _Entity; }
            else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP") { }
            else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB") { }
            else if (objEntitys.Count == 0)
            {
                if (objEventArgs.UDEF_CODE == "CANCEL")
                {
                    _Entity.DATA_STATUS_CODE = ZZeEditStatus.Verified.ToString();
                }
            }
            else
            {
                // Copies the record's fields, its audit users and dates (dates turned into strings
                // by XConvert) and its six security codes onto the entity, then marks it Verified.
                PSCHDTMEntity objEntity = objEntitys[0];

                // Switches on the global ZZTrace.IXLELIN_DEBUG_LOG flag each time a record is
                // loaded.
                ZZTrace.IXLELIN_DEBUG_LOG = true;
                _Entity.PSC_NO          = objEntity.PSC_NO;
                _Entity.COMP_CODE       = objEntity.COMP_CODE;
                _Entity.ODTP_CODE       = objEntity.ODTP_CODE;
                _Entity.ODTP_STATUS     = objEntity.ODTP_STATUS;
                _Entity.WH_CODE         = objEntity.WH_CODE;
                _Entity.REFX_NO         = objEntity.REFX_NO;
                _Entity.ODTP_RMKS       = objEntity.ODTP_RMKS;

                _Entity.UZADD_DATE      = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
                _Entity.UZADD_USER      = objEntity.ZADD_USER;
                _Entity.UZCHG_DATE      = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
                _Entity.UZCHG_USER      = objEntity.ZCHG_USER;

                _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;
                
                _Entity.DATA_STATUS_CODE = ZZeEditStatus.Verified.ToString();
            }
            return _Entity;
        }

        /// <summary>
        /// Creates a new header. It needs the ADDNEW right, passes Verify, takes a new number from
        /// ZZHDKeyLib, rejects a number that already exists, stamps audit and security fields,
        /// saves with status "Draft", and returns the entity marked Verified.
        /// </summary>
        public UID08027AE AddNew(UID08027AE _Entity)
        {
            if (!this._DocsPermission.AccessRight("UID08027A", this.ZZLOGON_ID, "ADDNEW"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID08027A", "NotAddnewRight", ""));
                return _Entity;
            }

            // Verify
            _Entity.ATVT_CODE = "ADDNEW";
            // Setting ATVT_CODE to "ADDNEW" first makes Verify skip the existing-header check,
            // which a record that has no number yet would fail.
            _Entity = this.Verify(_Entity);

            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            PSCHDTMEntity objEntity = new PSCHDTMEntity();

            // The new number comes from ZZHDKeyLib for this company and ODTP_CODE with class
            // "PSC", and it overwrites any PSC_NO the caller supplied.
            ZZHDKeyLib objHDKeyLib = new ZZHDKeyLib();
            objHDKeyLib.Trans       = this.Trans;
            objHDKeyLib.COMP_CODE      = _Entity.COMP_CODE;
            objHDKeyLib.ODTP_CODE      = _Entity.ODTP_CODE;
            objHDKeyLib.ODTP_CLASS_CODE     = "PSC";
            objHDKeyLib.Process();
            _Entity.PSC_NO = objHDKeyLib.ORD_NO;

            objEntity.PSC_NO = _Entity.PSC_NO;

            // Loads by the key set on objEntity; Verified being true afterwards means a row with
            // that number already exists, so the insert is refused with "DataExist".
            Trans.RetrieveEntity(objEntity);

            if (objEntity.Verified)
            {
                _Entity.Exceptions.Add(new LogisticException("PSC_NO", "DataExist", _Entity.PSC_NO));
                return _Entity;
            }

            objEntity.ZADD_DATE = DateTime.Now;
            objEntity.ZADD_USER = this.ZZLOGON_ID;

            // Verify left TABLE_NAME pointing at the last lookup table, so it is set back to
            // PSCHDTM before the rights are reloaded and the security codes are read from them.
            this._DataPermission.TABLE_NAME = "PSCHDTM";
            this._DataPermission.DataAccessRight();

            objEntity.ZSECURITY_CODE1 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            objEntity.ZSECURITY_CODE2 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            objEntity.ZSECURITY_CODE3 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            objEntity.ZSECURITY_CODE4 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            objEntity.ZSECURITY_CODE5 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            objEntity.ZSECURITY_CODE6 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            objEntity.ZSECURITY_RIGHT = this._DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

            // ZCHG_DATE and ZCHG_USER have not been set on the new entity, so the change fields
            // copied back hold whatever the new PSCHDTMEntity starts with.
            _Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
            _Entity.UZADD_USER = objEntity.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
            _Entity.UZCHG_USER = objEntity.ZCHG_USER;

            _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;
            
            objEntity.PSC_NO = _Entity.PSC_NO;
            objEntity.COMP_CODE = _Entity.COMP_CODE;
            objEntity.ODTP_CODE = _Entity.ODTP_CODE;
            objEntity.ODTP_STATUS = _Entity.ODTP_STATUS;
            objEntity.WH_CODE = _Entity.WH_CODE;
            objEntity.REFX_NO = _Entity.REFX_NO;
            objEntity.ODTP_RMKS = _Entity.ODTP_RMKS;

            // Whatever status the caller sent, a new header is stored as "Draft", and the caller's
            // entity is updated to match.
            _Entity.ODTP_STATUS = "Draft";
            objEntity.ODTP_STATUS = _Entity.ODTP_STATUS;
            
            Trans.SaveChanges(objEntity);

            _Entity.DATA_STATUS_CODE = ZZeEditStatus.Verified.ToString();

            return _Entity;
        }

        /// <summary>
        /// Saves edited header fields onto an existing record. It needs the UPDATE right, a header
        /// that exists and is not posted, and a clean Verify, and it returns the entity with audit
        /// and security fields refreshed from the saved record.
        /// </summary>
        public UID08027AE Update(UID08027AE _Entity)
        {
            if (!this._DocsPermission.AccessRight("UID08027A", this.ZZLOGON_ID, "UPDATE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID08027A", "NotUpdateRight", ""));
                return _Entity;
            }

            _Entity.ATVT_CODE = "UPDATE";

            // ATVT_CODE was just set to "UPDATE", so this check runs on every call. A missing
            // header or one with ODTP_STATUS "C" throws before the empty-PSC_NO test below, and
            // Verify repeats the same check afterwards.
            if (_Entity.ATVT_CODE != "ADDNEW")
            {
                CriteriaRetrieve objRetrieveEntityMaster = new CriteriaRetrieve(typeof(PSCHDTMEntity));
                Condition objConditionMaster = objRetrieveEntityMaster.NewCondition();
                objConditionMaster.Equals("PSC_NO", _Entity.PSC_NO);

                EntityObject objEntityMaster = Trans.RetrieveEntity(objRetrieveEntityMaster);
                if(objEntityMaster != null)
                {
                    PSCHDTMEntity objEntity2 = (PSCHDTMEntity)objEntityMaster;
                    if(objEntity2.ODTP_STATUS == "C")
                        { throw new LogisticException("PSC_NO", "Posted", _Entity.PSC_NO); }
       
                }else
                { throw new LogisticException("PSC_NO", "DataNotFd", _Entity.PSC_NO); }

            }
            
            if (_Entity.PSC_NO == "")
            { _Entity.Exceptions.Add(new LogisticException("PSC_NO", "DataMiss", "")); }

            // Verify
            _Entity = this.Verify(_Entity);

            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            objRetrieveEntity = new CriteriaRetrieve(typeof(PSCHDTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("PSC_NO", _Entity.PSC_NO);

            // UpdateCondition adds the caller's update-permission filter, so a record the caller
            // may read but not change comes back as "DataNotFd".
            this._DataPermission.UpdateCondition(objCondition);
            EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);

            if (objEntity != null)
            {
                PSCHDTMEntity Entity = (PSCHDTMEntity)objEntity;
                if (Entity.Verified)
                {
                    Entity.ZCHG_DATE = DateTime.Now;
                    Entity.ZCHG_USER = this.ZZLOGON_ID;

                    Entity.PSC_NO   = _Entity.PSC_NO;
                    Entity.COMP_CODE = _Entity.COMP_CODE;
                    Entity.ODTP_CODE = _Entity.ODTP_CODE;
                    // Unlike AddNew, ODTP_STATUS here is taken as sent by the caller rather than
                    // forced.
                    Entity.ODTP_STATUS = _Entity.ODTP_STATUS;
                    Entity.WH_CODE = _Entity.WH_CODE;
                    Entity.REFX_NO = _Entity.REFX_NO;
                    Entity.ODTP_RMKS = _Entity.ODTP_RMKS;

                    Trans.SaveChanges(Entity);

                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(Entity.ZADD_DATE);
                    _Entity.UZADD_USER = Entity.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(Entity.ZCHG_DATE);
                    _Entity.UZCHG_USER = Entity.ZCHG_USER;

                    _Entity.USECURITY_CODE1 = Entity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = Entity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = Entity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = Entity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = Entity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = Entity.ZSECURITY_CODE6;
                    _Entity.DATA_STATUS_CODE    = ZZeEditStatus.Verified.ToString();
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("PSC_NO", "DataNotFd", ""));
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("PSC_NO", "DataNotFd", ""));
            }
            return _Entity;
        }

        /// <summary>
        /// Deletes a header and all PSCDTLMEntity rows with the same PSC_NO. It needs the DELETE
        /// right and a non-empty PSC_NO, which returns "DataMiss" otherwise, and a posted or
        /// missing header throws.
        /// </summary>
        public UID08027AE Delete(UID08027AE _Entity)
        {
            if (!this._DocsPermission.AccessRight("UID08027A", this.ZZLOGON_ID, "DELETE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID08027A", "NotDeleteRight", ""));
                return _Entity;
            }

            _Entity.ATVT_CODE = "DELETE";
            
            if (_Entity.PSC_NO == "")
            { _Entity.Exceptions.Add(new LogisticException("PSC_NO", "DataMiss", "")); return _Entity; }

            if (_Entity.ATVT_CODE != "ADDNEW")
            {
                CriteriaRetrieve objRetrieveEntityMaster = new CriteriaRetrieve(typeof(PSCHDTMEntity));
                Condition objConditionMaster = objRetrieveEntityMaster.NewCondition();
                objConditionMaster.Equals("PSC_NO", _Entity.PSC_NO);

                EntityObject objEntityMaster = Trans.RetrieveEntity(objRetrieveEntityMaster);
                if(objEntityMaster != null)
                {
                    PSCHDTMEntity objEntity2 = (PSCHDTMEntity)objEntityMaster;
                    if(objEntity2.ODTP_STATUS == "C")
                        { throw new LogisticException("PSC_NO", "Posted", _Entity.PSC_NO); }
       
                }else
                { throw new LogisticException("PSC_NO", "DataNotFd", _Entity.PSC_NO); }

            }

            objRetrieveEntity = new CriteriaRetrieve(typeof(PSCHDTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("PSC_NO", _Entity.PSC_NO);

            // DeleteCondition adds the caller's delete-permission filter to the header lookup
            // only; the detail rows below are selected by PSC_NO alone.
            this._DataPermission.DeleteCondition(objCondition);
            EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);

            if (objEntity != null)
            {
                if (objEntity.Verified)
                {
                    // The header is deleted before its detail rows are fetched, and every detail
                    // row found is then deleted one at a time through the same Trans.
                    Trans.DeleteEntity(objEntity);

                    CriteriaRetrieve objRetrieveEntityDetail = new CriteriaRetrieve(typeof(PSCDTLMEntity));
                    objCondition = objRetrieveEntityDetail.NewCondition();
                    objCondition.Equals("PSC_NO", _Entity.PSC_NO);

                    List<EntityObject> objEntityContainerDetail = Trans.RetrieveEntitys(objRetrieveEntityDetail);

                    for (int i = 0; i < objEntityContainerDetail.Count; i++)
                    {
                        Trans.DeleteEntity(objEntityContainerDetail[i]);
                    }

                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("PSC_NO", "DataNotFd", ""));
                    return _Entity;
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("PSC_NO", "DataNotFd", ""));
            }

            return _Entity;
        }

        /// <summary>
        /// Hook for screen-specific actions; it currently returns the entity unchanged whatever
        /// cMethod holds.
        /// </summary>
        public UID08027AE UserDefine(XEventArgs cMethod, UID08027AE _Entity)
        {
            return _Entity;
        }
    }
}

/*
 * Web action for the UID08027A panel. It joins the view (UID08027AV), which holds request state
 * and the entity, to the model (UID08027AM), which works against the database. OnInit loads the
 * view from the HTTP context and copies its database name, event args, status and logon id.
 * Process opens a writeable StreamContext, shares it with the model and calls base.Process inside
 * try/catch/finally. Each handler calls one model method. The write handlers commit and copy the
 * result into the view only when it comes back without exceptions, and every handler passes the
 * result's exception list to the view. Render writes the view.
 */
using System;
using Ixlelin.Framework.Util;
using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Dot.StreamObject;
using System.Web;
using System.Web.UI;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
    public class UID08027AUI : BaseAction
    {
        private const string ZFILE_NAME = "UID08027AC";
        private const string IXLELIN_EDITION = "MIN";
        /// <summary>
        /// A single instance shared by OnRetrieve and OnUserDef; each of them sets only the fields
        /// it needs before passing it to the model.
        /// </summary>
        private readonly XEventArgs _XEventArgs = new XEventArgs();

        UID08027AM _UID08027AM = new UID08027AM();

        WebLookup objWebLookup = new WebLookup();
        WebOption objWebOption = new WebOption();
        WebCellsPanel oWebWxfPanel = new WebCellsPanel();

        ZZCaptions _Captions = new ZZCaptions();

        UID08027AV _UID08027AV = new UID08027AV();

        public UID08027AUI()
        {
        }
        
        /// <summary>
        /// cDefined_Code decides how the search entity is filled before _UID08027AM.Retrieves runs.
        /// LOOKUP sends the search text and column through _XEventArgs.Data. PICKUP and ACTIVETAB
        /// set PSC_NO. Any other code, such as "NEXT" from OnDelete, sends the view's entity as it
        /// is.
        /// </summary>
        public override void OnRetrieve(String cDefined_Code)
        {
            _XEventArgs.UDEF_CODE = cDefined_Code;
            UID08027AE entity = _UID08027AV.Entity;

            if (cDefined_Code == "LOOKUP")
            {
                if (_UID08027AV.ZZWebOption != "")
                {
                    // A non-empty option other than the any-column marker is taken as one column
                    // name and passed on unchanged.
                    if (_UID08027AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID08027AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID08027AV.ZZWebOption;

                        _UID08027AV.ZZPanels["UID08027A", "lookup"] = _UID08027AV.ZZLookup;
                        _UID08027AV.ZZPanels["UID08027A", "column"] = _UID08027AV.ZZWebOption;

                    }
                    else
                    {
                        // The any-column list is built from ';'-prefixed TABLE.COLUMN names,
                        // giving ";PSCHDTM.PSC_NO;PSCHDTM.COMP_CODE;...;PSCHDTM.ODTP_RMKS" with a
                        // leading separator. The panel stores the marker ZZLOOKUP_ANY_COLUMN
                        // rather than this list.
                        String cAnyOption = "";
                        cAnyOption += ";PSCHDTM.PSC_NO";
                        cAnyOption += ";PSCHDTM.COMP_CODE";
                        cAnyOption += ";PSCHDTM.ODTP_CODE";
                        cAnyOption += ";PSCHDTM.ODTP_STATUS";
                        cAnyOption += ";PSCHDTM.WH_CODE";
                        cAnyOption += ";PSCHDTM.REFX_NO";
                        cAnyOption += ";PSCHDTM.ODTP_RMKS";

                        _XEventArgs.Data["LOOKUP_DATA"] = _UID08027AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cAnyOption;
                        _UID08027AV.ZZPanels["UID08027A", "lookup"] = _UID08027AV.ZZLookup;
                        _UID08027AV.ZZPanels["UID08027A", "column"] = "ZZLOOKUP_ANY_COLUMN";

                    }
                }
                else
                {
                    // With no option chosen, the search column defaults to PSC_NO.
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID08027AV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "PSC_NO";
                    _UID08027AV.ZZPanels["UID08027A", "lookup"] = _UID08027AV.ZZLookup;
                    // The empty option is stored, so ACTIVETAB restores "no column chosen".
                    _UID08027AV.ZZPanels["UID08027A", "column"] = _UID08027AV.ZZWebOption;
                }
            }
            else if (cDefined_Code == "PICKUP")
            {
                // Spliter is set up with '|' between pairs, '=' inside a pair and DecodeBase64 on
                // before Split is called; only the PSC_NO entry is read afterwards.
                Spliter spl = new Spliter(_UID08027AV.ZZEventOpts);
                spl.Separator = '|';
                spl.Separatorb = '=';
                spl.DecodeBase64 = true;
                spl.Split();

                entity.PSC_NO = spl["PSC_NO"];
            }
            else if (cDefined_Code == "ACTIVETAB")
            {
                // Reads the search text, column and stage saved under panel "UID08027A", plus the
                // key stored as "XPSC_NO", so returning to the tab retrieves with the same search
                // state.
                _UID08027AV.ZZLookup = _UID08027AV.ZZPanels["UID08027A", "lookup"];
                _UID08027AV.ZZWebOption = _UID08027AV.ZZPanels["UID08027A", "column"];
                _UID08027AV.ZZEventStage = _UID08027AV.ZZPanels["UID08027A", "stage"];

                oWebWxfPanel.VIEW_STATUS = _UID08027AV.ZZPanels.getVContexts("UID08027A", "view_status"); 


                entity.PSC_NO = _UID08027AV.ZZPanels["UID08027A", "XPSC_NO"];

            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
            // After this call only entityX, the entity the model returns, is used; the entity sent
            // in is not read again.
            UID08027AE entityX = _UID08027AM.Retrieves(_XEventArgs, entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + entityX.DATA_STATUS_CODE);
            foreach (LogisticException _Exception in entityX.Exceptions)
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + _Exception.Name + " - " + _Exception.Logistic + " - " + _Exception.Refx);

            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + entityX.Exceptions.Count);
            ZZTrace.Debug(ZFILE_NAME, entityX.PSC_NO); 

            // Both branches apply the same rule: the view takes the result and the event status
            // and stage only when DATA_STATUS_CODE is "Verified", and otherwise it keeps its
            // current entity.
            if (cDefined_Code == "LOOKUP")
            {
                if (entityX.DATA_STATUS_CODE == "Verified")
                {
                    _UID08027AV.Entity = entityX;
                    _UID08027AV.ZZVIEW_STATUS_CODE = _UID08027AV.ZZEventStatus;
                    _UID08027AV.ZZVIEW_STAGEU_CODE = _UID08027AV.ZZEventStage;
                }
            }
            else
            {
                if (entityX.DATA_STATUS_CODE == "Verified")
                {
                    _UID08027AV.Entity = entityX;
                    _UID08027AV.ZZVIEW_STATUS_CODE = _UID08027AV.ZZEventStatus;
                    _UID08027AV.ZZVIEW_STAGEU_CODE = _UID08027AV.ZZEventStage;
                }
            }


            // Assigned whatever the status, so an empty list replaces any exceptions the view held
            // before.
            _UID08027AV.Exceptions = entityX.Exceptions;

        }


        /// <summary>
        /// The model fills defaults into the view's entity. Only when there are no exceptions is
        /// the transaction committed and the result shown; otherwise nothing is committed here, and
        /// Process's finally block still closes the transaction.
        /// </summary>
        public override void OnDefault()
        {
            UID08027AE entityX = _UID08027AM.Default(_UID08027AV.Entity);
            if (entityX.Exceptions.Count == 0)
            {
                this.Trans.Commit();

                _UID08027AV.Entity = entityX;
                _UID08027AV.ZZVIEW_STATUS_CODE = _UID08027AV.ZZEventStatus;
                _UID08027AV.ZZVIEW_STAGEU_CODE = _UID08027AV.ZZEventStage;
            }

            _UID08027AV.Exceptions = entityX.Exceptions;

        }

        /// <summary>
        /// An empty Exceptions list leads to a commit, and the view takes the returned entity plus
        /// the event status and stage. When there are exceptions, the view keeps the entity it
        /// sent.
        /// </summary>
        public override void OnUpdate()
        {
            UID08027AE entityX = _UID08027AM.Update(_UID08027AV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + entityX.DATA_STATUS_CODE);
            foreach (LogisticException _Exception in entityX.Exceptions)
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + _Exception.Name + " - " + _Exception.Logistic + " - " + _Exception.Refx);

            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + entityX.Exceptions.Count);


            if (entityX.Exceptions.Count == 0)
            {
                this.Trans.Commit();

                _UID08027AV.Entity = entityX;
                _UID08027AV.ZZVIEW_STATUS_CODE = _UID08027AV.ZZEventStatus;
                _UID08027AV.ZZVIEW_STAGEU_CODE = _UID08027AV.ZZEventStage;
            }

            _UID08027AV.Exceptions = entityX.Exceptions;

        }

        /// <summary>
        /// Same success rule as OnUpdate, using the model's AddNew on the view's entity.
        /// </summary>
        public override void OnAddNew()
        {
            UID08027AE entityX = _UID08027AM.AddNew(_UID08027AV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + entityX.DATA_STATUS_CODE);
            foreach (LogisticException _Exception in entityX.Exceptions)
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + _Exception.Name + " - " + _Exception.Logistic + " - " + _Exception.Refx);

            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + entityX.Exceptions.Count);

            if (entityX.Exceptions.Count == 0)
            {
                this.Trans.Commit();

                _UID08027AV.Entity = entityX;
                _UID08027AV.ZZVIEW_STATUS_CODE = _UID08027AV.ZZEventStatus;
                _UID08027AV.ZZVIEW_STAGEU_CODE = _UID08027AV.ZZEventStage;
            }

            _UID08027AV.Exceptions = entityX.Exceptions;

        }

        /// <summary>
        /// After a committed delete, OnRetrieve("NEXT") goes through OnRetrieve's default path, so
        /// the view shows whatever the model returns for "NEXT". The last line then sets the view's
        /// exceptions from the delete result, replacing any list set by that retrieve.
        /// </summary>
        public override void OnDelete()
        {
            UID08027AE entityX = _UID08027AM.Delete(_UID08027AV.Entity);
            if (entityX.Exceptions.Count == 0)
            {
                this.Trans.Commit();
                this.OnRetrieve("NEXT");

                _UID08027AV.ZZVIEW_STATUS_CODE = _UID08027AV.ZZEventStatus;
                _UID08027AV.ZZVIEW_STAGEU_CODE = _UID08027AV.ZZEventStage;
            }

            _UID08027AV.Exceptions = entityX.Exceptions;

        }


        /// <summary>
        /// cAction_Code goes into Events and cDefined_Code into UDEF_CODE, together with the view's
        /// current status and the sender "UID08027A". Unlike the write handlers, this one does not
        /// commit.
        /// </summary>
        public override void OnUserDef(String cAction_Code, String cDefined_Code)
        {

            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID08027AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID08027A";

            UID08027AE entityX = _UID08027AM.UserDefine(_XEventArgs, _UID08027AV.Entity);

            if (entityX.Exceptions.Count == 0)
            {
                _UID08027AV.Entity = entityX;
                _UID08027AV.ZZVIEW_STATUS_CODE = _UID08027AV.ZZEventStatus;
                _UID08027AV.ZZVIEW_STAGEU_CODE = _UID08027AV.ZZEventStage;
                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }

            _UID08027AV.Exceptions = entityX.Exceptions;

        }

        /// <summary>
        /// Order matters here: the transaction is created, made writeable and given to the model
        /// along with the view's ZZLiveBlock, and only then do Initialize and base.Process run, so
        /// all model work shares one StreamContext.
        /// </summary>
        public override void Process()
        {
            try
            {
                this.Trans = new StreamContext(this.DbName);
                this.Trans.Writeable = true;
                _UID08027AM.Trans = this.Trans;
                _UID08027AM.ZZLiveBlock = _UID08027AV.ZZLiveBlock;
                _UID08027AM.Initialize();

                base.Process();
                ZZTrace.Debug(ZFILE_NAME, "Process");

            }
            catch (LogisticException ex)
            {
                // Business exceptions are shown to the user. Any other exception is shown with its
                // message as well.
                _UID08027AV.Exceptions.Add(ex);
                ZZTrace.Error(ZFILE_NAME, ex);
                try
                {
                    // A rollback failure is only logged, so control still reaches the finally
                    // block.
                    this.Trans.RollBack();
                }
                catch (Exception ex1)
                {
                    ZZTrace.Error(ZFILE_NAME, ex1);
                }
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped as a LogisticException built from "UID08027A",
                // the exception message and an empty string.
                _UID08027AV.Exceptions.Add(new LogisticException("UID08027A", ex.Message, ""));
                ZZTrace.Error(ZFILE_NAME, ex);
                try
                {
                    // Rollback failures on this path are swallowed without being logged.
                    this.Trans.RollBack();
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // Runs on every path, after a commit, a rollback or a failed rollback.
                this.Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }


        /// <summary>
        /// Loads the view from the request first, because DbName, which Process uses to open the
        /// transaction, and the logon id given to the model are both read from it; setValue is then
        /// called on the view.
        /// </summary>
        public override void OnInit(HttpContext objHttpContext)
        {
            _UID08027AV.OnInit(objHttpContext);
            this.DbName = _UID08027AV.DbName;
            this.ZZEventArgs = _UID08027AV.ZZEventArgs;
            this.ZZVIEW_STATUS_CODE = _UID08027AV.ZZVIEW_STATUS_CODE;

            _UID08027AM.ZZLOGON_ID = _UID08027AV.ZZLOGON_ID;

            _UID08027AV.setValue();
        }

        /// <summary>
        /// getValue is called on the view before the view writes itself to the output.
        /// </summary>
        public override void Render(HtmlTextWriter objTextWriter)
        {
            _UID08027AV.getValue();
            _UID08027AV.Render(objTextWriter);
        }

    }
}

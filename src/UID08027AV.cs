/*
 * Builds and renders a server-side web panel that edits one entity's PSCHDTM fields through the
 * Ixlelin framework. OnInit must run first: it reads the per-request status values and opens one
 * StreamContext that every helper shares. It then builds the form controls, the quick-lookup
 * options, the custom-field controls, the audit captions and the grid panel, and registers them
 * all with a single Window. setValue copies the controls into the entity and getValue copies the
 * entity back into the controls, and the caller decides when each runs. Render builds the toolbar,
 * writes the view status and stage back into the status data, applies the quick-lookup filter to
 * the grid and writes the window's HTML.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;

using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Service;
using Dot.StreamObject;

namespace Ixlelin.UserPanel 
{
    /// <summary>
    /// Keeps every control as a field so that setValue, getValue and Render can reach the objects
    /// OnInit configured; calling those methods before OnInit leaves Trans, oXForm and the captions
    /// unset.
    /// </summary>
    public class UID08027AV
    {
        /// <summary>
        /// Used as the tag for ZZTrace messages from this class.
        /// </summary>
        private const string ZFILE_NAME = "UID08027AV";
        /// <summary>
        /// Copied into _WebCellsPanel.ZZMUKI_EDITION during OnInit.
        /// </summary>
        private const string IXLELIN_EDITION = "MIN"; // SME / MIN
        /// <summary>
        /// Created in OnInit and handed to oWindow there, so it is null until OnInit runs.
        /// </summary>
        private XForm          oXForm;
        /// <summary>
        /// Created in OnInit from DbName and passed to the converter, permissions, dbTab, window,
        /// lookup, toolbars and grid, so they all work against the same context.
        /// </summary>
        private StreamContext Trans;
        //===========================================
        private WebPanels                         objWebPanels = new WebPanels();
        private XEventArgs                  objXEventArgs = new XEventArgs();
        private ZZDocsPermission         _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// Per-request status store: OnInit fills it from the HttpContext and reads the event and
        /// view values from it, setValue checks its IsPostBack entry, and Render writes the view
        /// status and stage back into it.
        /// </summary>
        private XStatus                          _STATUS_DATA = new XStatus();
        private WebLookup                  _WebLookup = new WebLookup();
        private WebOption                 _WebOption = new WebOption();
        private Window                         oWindow = new Window();
        private WebBTNS                     objWebBTNS = new WebBTNS();
        private WebCellsPanel             _WebCellsPanel = new WebCellsPanel();
        /// <summary>
        /// These captions and the ones below them join the form only when the user passes the
        /// SECURITY_CODE access check in OnInit, but getValue fills their text either way.
        /// </summary>
        private WebCaption                  objPSCHDTM_USECURITY_CODE1 = new WebCaption();
        private WebCaption                  objPSCHDTM_USECURITY_CODE2 = new WebCaption();
        private WebCaption                  objPSCHDTM_USECURITY_CODE3 = new WebCaption();
        private WebCaption                  objPSCHDTM_USECURITY_CODE4 = new WebCaption();
        private WebCaption                  objPSCHDTM_USECURITY_CODE5 = new WebCaption();
        private WebCaption                  objPSCHDTM_USECURITY_CODE6 = new WebCaption();
        private WebCaption                  objPSCHDTM_UZADD_DATE = new WebCaption();
        private WebCaption                  objPSCHDTM_UZADD_USER = new WebCaption();
        private WebCaption                  objPSCHDTM_UZCHG_DATE = new WebCaption();
        private WebCaption                  objPSCHDTM_UZCHG_USER = new WebCaption();
        private WebCaption                  objPSCHDTM_USECURITY_RIGHT = new WebCaption();
        private WebCaption                  objPSCHDTM_USTAGE_CODE = new WebCaption();
        /// <summary>
        /// Hidden box that OnInit places at Index 102002, just after the PSC_NO box at 102000.
        /// </summary>
        private WebHideBox                objDATA_VFS_UXDIR_CODE = new WebHideBox();
        private WebCaption                  objPSCHDTM_XUID_CODE = new WebCaption();
        /// <summary>
        /// Collects the custom-field controls built from the ZZCDF rows; each one is also added to
        /// oXForm.
        /// </summary>
        private List<AComponent>      _ZZCDFElect = new List<AComponent>();
        /// <summary>
        /// Public so the caller can add errors; Render hands this same list to the window before it
        /// renders.
        /// </summary>
        public  List<LogisticException>      Exceptions = new List<LogisticException>();
        private string                            _ATVT_CODE = "";                                                                   
        /// <summary>
        /// OnInit assigns this again, with the same value, before anything reads it.
        /// </summary>
        private string                         UID_CODE = "UID08027A";
        private string                            _DbName = "";
        /// <summary>
        /// Starts as "NONE" and is reached only through the DATA_STATUS_CODE property; the toolbars
        /// in Render read the entity's DATA_STATUS_CODE instead.
        /// </summary>
        private  string                         _DATA_STATUS_CODE = "NONE";
        private string                            _LOGON_LANG = "";
        private string                            _ZZLiveBlock = "";
        private string                            _ZZEventOpts = "";
        private string                            _ZZVIEW_STATUS_CODE = "";
        private string                            _ZZVIEW_STAGEU_CODE = "";
        private string                            _ZZEventStatus = "";
        private string                            _ZZEventStage = "";
        private string                            _ZZEventArgs = "";
        private string                            _ZZLOGON_ID = "";
        /// <summary>
        /// OnInit gives the converter the live block and Trans before any conversion runs.
        /// </summary>
        private XConvert                         _Convert = new XConvert();
        private ZZCaptions                         _Captions = new ZZCaptions();        
        /// <summary>
        /// The entity that setValue fills and getValue reads; the Entity property can replace it.
        /// </summary>
        private UID08027AE                    _UID08027AEntity = new UID08027AE();
        /// <summary>
        /// The three lookup text boxes (COMP_CODE, ODTP_CODE, WH_CODE) are each paired below with a
        /// WebBrowser that OnInit attaches to them.
        /// </summary>
        private WebTextBox                   objPSCHDTM_PSC_NO = new WebTextBox();
		private WebTextBox                   objPSCHDTM_COMP_CODE = new WebTextBox();
		private WebBrowser                   objPSCHDTM_COMP_CODEBrw = new WebBrowser();
		private WebTextBox                   objPSCHDTM_ODTP_CODE = new WebTextBox();
		private WebBrowser                   objPSCHDTM_ODTP_CODEBrw = new WebBrowser();
		private WebTextBox                   objPSCHDTM_ODTP_STATUS = new WebTextBox();
		private WebTextBox                   objPSCHDTM_WH_CODE = new WebTextBox();
		private WebBrowser                   objPSCHDTM_WH_CODEBrw = new WebBrowser();
		private WebTextBox                   objPSCHDTM_REFX_NO = new WebTextBox();
		private WebMemoBox                   objPSCHDTM_ODTP_RMKS = new WebMemoBox();
        /// <summary>
        /// Does nothing; all setup happens in OnInit, because it needs the HttpContext.
        /// </summary>
        public UID08027AV() {
        }
        #region   Utility/Helper Methods
        /// <summary>
        /// Copies each control's text into the entity through _Convert.ToString, so the caller must
        /// run it after the posted values have reached the controls.
        /// </summary>
        public void setValue() {
            _UID08027AEntity.PSC_NO = _Convert.ToString(objPSCHDTM_PSC_NO.Text);
			// An empty IsPostBack entry marks a first request. On that request a non-empty
			// lnk_PSCHDTM_PSC_NO request value replaces the text-box value; for example, a request
			// carrying lnk_PSCHDTM_PSC_NO=ABC gives PSC_NO "ABC" even though the box is empty.
			if (_STATUS_DATA["IsPostBack"] == "") {
			     if (ZZGeneral.XRequest("lnk_PSCHDTM_PSC_NO")!="") {
			     	_UID08027AEntity.PSC_NO = ZZGeneral.XRequest("lnk_PSCHDTM_PSC_NO");
			    }
			}
            // The remaining fields are copied straight from their controls, with no request
            // override.
            _UID08027AEntity.COMP_CODE = _Convert.ToString(objPSCHDTM_COMP_CODE.Text);
            _UID08027AEntity.ODTP_CODE = _Convert.ToString(objPSCHDTM_ODTP_CODE.Text);
            _UID08027AEntity.ODTP_STATUS = _Convert.ToString(objPSCHDTM_ODTP_STATUS.Text);
            _UID08027AEntity.WH_CODE = _Convert.ToString(objPSCHDTM_WH_CODE.Text);
            _UID08027AEntity.REFX_NO = _Convert.ToString(objPSCHDTM_REFX_NO.Text);
            _UID08027AEntity.ODTP_RMKS = _Convert.ToString(objPSCHDTM_ODTP_RMKS.Text);
        }        
        //================================
        public void getValue() {
			// Copies the entity back into the controls and also stores PSC_NO in the panels under
			// UID08027A/XPSC_NO, so a panel can read the current key.
			objWebPanels["UID08027A","XPSC_NO"] = _Convert.ToString(_UID08027AEntity.PSC_NO);
            this.objPSCHDTM_PSC_NO.Text = _Convert.ToString(_UID08027AEntity.PSC_NO);
			this.objPSCHDTM_COMP_CODE.Text = _Convert.ToString(_UID08027AEntity.COMP_CODE);
			this.objPSCHDTM_ODTP_CODE.Text = _Convert.ToString(_UID08027AEntity.ODTP_CODE);
			this.objPSCHDTM_ODTP_STATUS.Text = _Convert.ToString(_UID08027AEntity.ODTP_STATUS);
			this.objPSCHDTM_WH_CODE.Text = _Convert.ToString(_UID08027AEntity.WH_CODE);
			this.objPSCHDTM_REFX_NO.Text = _Convert.ToString(_UID08027AEntity.REFX_NO);
			this.objPSCHDTM_ODTP_RMKS.Text = _Convert.ToString(_UID08027AEntity.ODTP_RMKS);
			#region VIEWVAR
            // These captions are assigned without _Convert, so they take the entity values as they
            // are.
            objPSCHDTM_USECURITY_CODE1.Text = _UID08027AEntity.USECURITY_CODE1;
            objPSCHDTM_USECURITY_CODE2.Text = _UID08027AEntity.USECURITY_CODE2;
            objPSCHDTM_USECURITY_CODE3.Text = _UID08027AEntity.USECURITY_CODE3;
            objPSCHDTM_USECURITY_CODE4.Text = _UID08027AEntity.USECURITY_CODE4;
            objPSCHDTM_USECURITY_CODE5.Text = _UID08027AEntity.USECURITY_CODE5;
            objPSCHDTM_USECURITY_CODE6.Text = _UID08027AEntity.USECURITY_CODE6;
            // USECURITY_RIGHT is the only audit value converted with ToString before display.
            objPSCHDTM_USECURITY_RIGHT.Text = _UID08027AEntity.USECURITY_RIGHT.ToString();
            objPSCHDTM_UZADD_DATE.Text = _UID08027AEntity.UZADD_DATE;
            objPSCHDTM_UZADD_USER.Text = _UID08027AEntity.UZADD_USER;
            objPSCHDTM_UZCHG_DATE.Text = _UID08027AEntity.UZCHG_DATE;
            objPSCHDTM_UZCHG_USER.Text = _UID08027AEntity.UZCHG_USER;
			#endregion
        }
        #endregion
        //===============================
        public void OnInit(HttpContext objHttpContext) {
            // Order matters in OnInit: the status data must be initialised before its values are
            // read, and DbName must be set before Trans is created from it.
            UID_CODE = "UID08027A";
            DbName = ZZGeneral.DbName();
            _STATUS_DATA.OnInit(objHttpContext);
			// Records this view's UID and SQL code in the status data. The SQL code matches the
			// USQL_CODE that the grid panel is given later.
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID08027A";
            // Copies the request's event and view values into properties. Render later uses these
            // to set up the window and the grid.
            ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
            ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
            LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
            ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
            ZZEventStage = _STATUS_DATA["ZZEventStage"];
            ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
            ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
            ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
            // The single context shared by every helper below.
            Trans = new StreamContext(DbName);
			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
            // The live block identifies the user's session entry, which supplies the logon id used
            // for the access check. LOGON_LANG is taken from it only when the status data gave an
            // empty value.
            XLiveManagement _LiveService = XLiveManagement.getInstance();
            _LiveService.DbName = DbName;
			ZZLOGON_ID = _LiveService[ZZLiveBlock].getValue("LOGON_ID");
			if(LOGON_LANG == "") LOGON_LANG = _LiveService[ZZLiveBlock].getValue("LOGON_LANG");
            // The converter and captions must be set up before the first Caption call below.
            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;
            _Captions = new ZZCaptions();
            _Captions.DbName = DbName;
            _DocsPermission.Trans = Trans;
            // dbTab builds the panels defined for this UID. Its Panels replace objWebPanels, and
            // the window receives them next.
            dbTab objdbTab = new dbTab();
            objdbTab.UID_CODE = UID_CODE;
            objdbTab.Trans = Trans;
            objdbTab.Create();            
			objWebPanels = objdbTab.Panels;
			oWindow.AddPanels(objWebPanels);
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;
			// This setting object is read only to decide whether the any-column lookup option is
			// offered.
			ZZSetting objSetting = new ZZSetting();
			objSetting.Trans = Trans;
			// Loads the captions before any Caption lookup; every caption assigned below depends
			// on it.
			_Captions.LoadCaption();
            //============================
            _WebOption.Name = "Txt_Quick_Field";
            _WebOption.STATUS_CODE = "VIEW";
            _WebOption.VIEW_STATUS_CODE = "VIEW";
			// When the setting yields true, the any-column entry is added first and the option's
			// STATUS_CODE and VIEW_STAGEU_CODE become HIDDEN in place of VIEW.
			bool zzLookupAnyColumn = objSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
			if(zzLookupAnyColumn) {
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
                _WebOption.STATUS_CODE = "HIDDEN";
                _WebOption.VIEW_STAGEU_CODE = "HIDDEN";
			}
                        // One option per form field, in the same order as the list Render builds
                        // for the any-column search.
                        _WebOption.Add("PSCHDTM.PSC_NO", _Captions.Caption(UID_CODE, "lbl_PSC_NO"));
            _WebOption.Add("PSCHDTM.COMP_CODE", _Captions.Caption(UID_CODE, "lbl_COMP_CODE"));
            _WebOption.Add("PSCHDTM.ODTP_CODE", _Captions.Caption(UID_CODE, "lbl_ODTP_CODE"));
            _WebOption.Add("PSCHDTM.ODTP_STATUS", _Captions.Caption(UID_CODE, "lbl_ODTP_STATUS"));
            _WebOption.Add("PSCHDTM.WH_CODE", _Captions.Caption(UID_CODE, "lbl_WH_CODE"));
            _WebOption.Add("PSCHDTM.REFX_NO", _Captions.Caption(UID_CODE, "lbl_REFX_NO"));
            _WebOption.Add("PSCHDTM.ODTP_RMKS", _Captions.Caption(UID_CODE, "lbl_ODTP_RMKS"));
			// The lookup runs query QDD08027A and is bound to the option list, so the search text
			// and the chosen column arrive together.
			_WebLookup.UGET_CODE = "QDD08027A";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
            _WebLookup.XWebOption = _WebOption;
            oWindow.AddLookUp(_WebLookup);
            XOption objXOption = new XOption();
            objXOption.UID_CODE =UID_CODE;
            objXOption.Trans = Trans;
		         // Processed only after every control exists; its results are attached to the form
		         // near the end of OnInit.
		         XDepend objXDepend = new XDepend();
		         objXDepend.UID_CODE = UID_CODE;
		         objXDepend.Trans = Trans;
		         
		         // Processed just before the custom-field loop, which reads its ZZCDFS rows.
		         ZZCDF objZZCDF = new ZZCDF();
		         objZZCDF.UID_CODE = UID_CODE;
		         objZZCDF.Trans = Trans;		         
            //============================
            oXForm = new XForm();
            oXForm.UID_CODE = UID_CODE;
            oXForm.DbName = DbName;
            objPSCHDTM_PSC_NO.Name = "Txt_PSCHDTM_PSC_NO";
            objPSCHDTM_PSC_NO.OnBlurEvents = "";
            objPSCHDTM_PSC_NO.Length = 12;
            objPSCHDTM_PSC_NO.Height = 0;
            objPSCHDTM_PSC_NO.Decimal_Point = 0;
            // STATUS_CODE differs by field: it is empty for PSC_NO and ODTP_STATUS, ADDNEW for
            // COMP_CODE and ODTP_CODE, and ADDNEW,UPDATE for WH_CODE, REFX_NO and ODTP_RMKS. The
            // form interprets these values.
            objPSCHDTM_PSC_NO.STATUS_CODE = "";
            objPSCHDTM_PSC_NO.Compulsory = false;
            objPSCHDTM_PSC_NO.Caption = _Captions.Caption(UID_CODE, "lbl_PSC_NO");
            objPSCHDTM_PSC_NO.COLSPAN = 1;
            objPSCHDTM_PSC_NO.ROWSPAN = 1;
            objPSCHDTM_PSC_NO.Index = 102000;
            objPSCHDTM_PSC_NO.NEW_LINE = true;
            objPSCHDTM_PSC_NO.NEW_CELL = true;
            objPSCHDTM_PSC_NO.LINE_REVEAL = false;
            oXForm.AddObject(objPSCHDTM_PSC_NO);
            objPSCHDTM_COMP_CODE.Name = "Txt_PSCHDTM_COMP_CODE";
            objPSCHDTM_COMP_CODE.OnBlurEvents = "";
            objPSCHDTM_COMP_CODE.Length = 8;
            objPSCHDTM_COMP_CODE.Height = 0;
            objPSCHDTM_COMP_CODE.Decimal_Point = 0;
            objPSCHDTM_COMP_CODE.STATUS_CODE = "ADDNEW";
            objPSCHDTM_COMP_CODE.Compulsory = true;
            objPSCHDTM_COMP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_COMP_CODE");
            objPSCHDTM_COMP_CODE.COLSPAN = 1;
            objPSCHDTM_COMP_CODE.ROWSPAN = 1;
            objPSCHDTM_COMP_CODE.Index = 103000;
            objPSCHDTM_COMP_CODE.NEW_LINE = false;
            objPSCHDTM_COMP_CODE.NEW_CELL = true;
            objPSCHDTM_COMP_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objPSCHDTM_COMP_CODE);
            // Attaches the lookup browser. Its UGET_CODE picks the lookup source, and ACTIVE_FIELD
            // names the table.column it returns.
            objPSCHDTM_COMP_CODE.Browser = objPSCHDTM_COMP_CODEBrw;
            objPSCHDTM_COMP_CODEBrw.UGET_CODE = "COMP_CODE";
            objPSCHDTM_COMP_CODEBrw.Data_Viewer = "";
            objPSCHDTM_COMP_CODEBrw.ACTIVE_FIELD = "ZNCOMPTM.COMP_CODE";
			// Replaces the empty OnBlurEvents set above with a RefreshData call that names the
			// same code as the browser and this control's own name, so leaving the box refreshes
			// it from that source.
			objPSCHDTM_COMP_CODE.OnBlurEvents = "RefreshData('COMP_CODE','XREF','Txt_PSCHDTM_COMP_CODE');";
            objPSCHDTM_COMP_CODE.UGET_CODE = "COMP_CODE";
            objPSCHDTM_ODTP_CODE.Name = "Txt_PSCHDTM_ODTP_CODE";
            objPSCHDTM_ODTP_CODE.OnBlurEvents = "";
            objPSCHDTM_ODTP_CODE.Length = 8;
            objPSCHDTM_ODTP_CODE.Height = 0;
            objPSCHDTM_ODTP_CODE.Decimal_Point = 0;
            objPSCHDTM_ODTP_CODE.STATUS_CODE = "ADDNEW";
            objPSCHDTM_ODTP_CODE.Compulsory = true;
            objPSCHDTM_ODTP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_ODTP_CODE");
            objPSCHDTM_ODTP_CODE.COLSPAN = 1;
            objPSCHDTM_ODTP_CODE.ROWSPAN = 1;
            objPSCHDTM_ODTP_CODE.Index = 104000;
            objPSCHDTM_ODTP_CODE.NEW_LINE = true;
            objPSCHDTM_ODTP_CODE.NEW_CELL = true;
            objPSCHDTM_ODTP_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objPSCHDTM_ODTP_CODE);
            objPSCHDTM_ODTP_CODE.Browser = objPSCHDTM_ODTP_CODEBrw;
            // This lookup source is named by a code rather than by the field name, unlike
            // COMP_CODE and WH_CODE.
            objPSCHDTM_ODTP_CODEBrw.UGET_CODE = "BXD20124A";
            objPSCHDTM_ODTP_CODEBrw.Data_Viewer = "";
            objPSCHDTM_ODTP_CODEBrw.ACTIVE_FIELD = "ZUODTPTM.ODTP_CODE";
			// Same blur refresh as COMP_CODE, keyed to BXD20124A.
			objPSCHDTM_ODTP_CODE.OnBlurEvents = "RefreshData('BXD20124A','XREF','Txt_PSCHDTM_ODTP_CODE');";
            objPSCHDTM_ODTP_CODE.UGET_CODE = "BXD20124A";
            objPSCHDTM_ODTP_STATUS.Name = "Txt_PSCHDTM_ODTP_STATUS";
            objPSCHDTM_ODTP_STATUS.OnBlurEvents = "";
            objPSCHDTM_ODTP_STATUS.Length = 8;
            objPSCHDTM_ODTP_STATUS.Height = 0;
            objPSCHDTM_ODTP_STATUS.Decimal_Point = 0;
            objPSCHDTM_ODTP_STATUS.STATUS_CODE = "";
            objPSCHDTM_ODTP_STATUS.Compulsory = false;
            objPSCHDTM_ODTP_STATUS.Caption = _Captions.Caption(UID_CODE, "lbl_ODTP_STATUS");
            objPSCHDTM_ODTP_STATUS.COLSPAN = 1;
            objPSCHDTM_ODTP_STATUS.ROWSPAN = 1;
            objPSCHDTM_ODTP_STATUS.Index = 105000;
            objPSCHDTM_ODTP_STATUS.NEW_LINE = false;
            objPSCHDTM_ODTP_STATUS.NEW_CELL = true;
            objPSCHDTM_ODTP_STATUS.LINE_REVEAL = false;
            oXForm.AddObject(objPSCHDTM_ODTP_STATUS);
            objPSCHDTM_WH_CODE.Name = "Txt_PSCHDTM_WH_CODE";
            objPSCHDTM_WH_CODE.OnBlurEvents = "";
            objPSCHDTM_WH_CODE.Length = 8;
            objPSCHDTM_WH_CODE.Height = 0;
            objPSCHDTM_WH_CODE.Decimal_Point = 0;
            objPSCHDTM_WH_CODE.STATUS_CODE = "ADDNEW,UPDATE";
            objPSCHDTM_WH_CODE.Compulsory = false;
            objPSCHDTM_WH_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_WH_CODE");
            objPSCHDTM_WH_CODE.COLSPAN = 1;
            objPSCHDTM_WH_CODE.ROWSPAN = 1;
            objPSCHDTM_WH_CODE.Index = 106000;
            objPSCHDTM_WH_CODE.NEW_LINE = true;
            objPSCHDTM_WH_CODE.NEW_CELL = true;
            objPSCHDTM_WH_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objPSCHDTM_WH_CODE);
            objPSCHDTM_WH_CODE.Browser = objPSCHDTM_WH_CODEBrw;
            objPSCHDTM_WH_CODEBrw.UGET_CODE = "WH_CODE";
            objPSCHDTM_WH_CODEBrw.Data_Viewer = "";
            objPSCHDTM_WH_CODEBrw.ACTIVE_FIELD = "WHCDTBM.WH_CODE";
			// Same blur refresh, keyed to WH_CODE.
			objPSCHDTM_WH_CODE.OnBlurEvents = "RefreshData('WH_CODE','XREF','Txt_PSCHDTM_WH_CODE');";
            objPSCHDTM_WH_CODE.UGET_CODE = "WH_CODE";
            objPSCHDTM_REFX_NO.Name = "Txt_PSCHDTM_REFX_NO";
            objPSCHDTM_REFX_NO.OnBlurEvents = "";
            objPSCHDTM_REFX_NO.Length = 12;
            objPSCHDTM_REFX_NO.Height = 0;
            objPSCHDTM_REFX_NO.Decimal_Point = 0;
            objPSCHDTM_REFX_NO.STATUS_CODE = "ADDNEW,UPDATE";
            objPSCHDTM_REFX_NO.Compulsory = false;
            objPSCHDTM_REFX_NO.Caption = _Captions.Caption(UID_CODE, "lbl_REFX_NO");
            objPSCHDTM_REFX_NO.COLSPAN = 1;
            objPSCHDTM_REFX_NO.ROWSPAN = 1;
            objPSCHDTM_REFX_NO.Index = 107000;
            objPSCHDTM_REFX_NO.NEW_LINE = false;
            objPSCHDTM_REFX_NO.NEW_CELL = true;
            objPSCHDTM_REFX_NO.LINE_REVEAL = false;
            oXForm.AddObject(objPSCHDTM_REFX_NO);
            objPSCHDTM_ODTP_RMKS.Name = "Txt_PSCHDTM_ODTP_RMKS";
            objPSCHDTM_ODTP_RMKS.OnBlurEvents = "";
            // The remarks memo allows 60 characters and spans four columns, where every other
            // field spans one.
            objPSCHDTM_ODTP_RMKS.Length = 60;
            objPSCHDTM_ODTP_RMKS.Height = 0;
            objPSCHDTM_ODTP_RMKS.Decimal_Point = 0;
            objPSCHDTM_ODTP_RMKS.STATUS_CODE = "ADDNEW,UPDATE";
            objPSCHDTM_ODTP_RMKS.Compulsory = false;
            objPSCHDTM_ODTP_RMKS.Caption = _Captions.Caption(UID_CODE, "lbl_ODTP_RMKS");
            objPSCHDTM_ODTP_RMKS.COLSPAN = 4;
            objPSCHDTM_ODTP_RMKS.ROWSPAN = 1;
            objPSCHDTM_ODTP_RMKS.Index = 108000;
            objPSCHDTM_ODTP_RMKS.NEW_LINE = true;
            objPSCHDTM_ODTP_RMKS.NEW_CELL = true;
            objPSCHDTM_ODTP_RMKS.LINE_REVEAL = false;
            oXForm.AddObject(objPSCHDTM_ODTP_RMKS);
            //===========XCONTROLZZCDFELECTZZSTART================
            //---- xcontrol S75------------
            objZZCDF.Process();
            AComponent objCDF;
            foreach(VContexts voCDFS in objZZCDF.ZZCDFS) {
                if(voCDFS.getValue("CDF_TP_CODE") == "D") { //-- DATE TYPE
                    objCDF = new WebDateBox();
                } else if (voCDFS.getValue("CDF_TP_CODE") == "L") { //-- Boolean
                    objCDF = new WebCheckBox();
                } else if (voCDFS.getValue("CDF_TP_CODE") == "N") { //-- Number
                    objCDF = new WebFloatBox();
                } else {
                    	objCDF = new WebTextBox();
                }
                // The control name is Txt_CDF_ followed by the field code, so CDF_CODE "X1"
                // becomes "Txt_CDF_X1".
                objCDF.Name = "Txt_CDF_" + voCDFS.getValue("CDF_CODE");
                objCDF.Length = voCDFS.getInteger("CDF_LENGTH");
                objCDF.Height = 1;
                objCDF.Decimal_Point = voCDFS.getInteger("DECIMAL_POINT");
                objCDF.STATUS_CODE = voCDFS.getValue("STATUS_CODE");
                // A custom field is compulsory exactly when its column is not nullable.
                objCDF.Compulsory = !voCDFS.getBoolean("COLUMN_NULLABLE");
                // Uses the caption table when LABEL_ID is set, and otherwise the raw CDF_NAME01
                // text.
                if (voCDFS.getValue("LABEL_ID") != "") {
                    objCDF.Caption = _Captions.Caption(UID_CODE, voCDFS.getValue("LABEL_ID"));
                } else {
                    objCDF.Caption = voCDFS.getValue("CDF_NAME01");
                }
                objCDF.COLSPAN = 1;
                objCDF.ROWSPAN = 1;
                // Index comes from ORDINAL, so a custom field with ORDINAL 105500 falls between
                // ODTP_STATUS (105000) and WH_CODE (106000) in Index order.
                objCDF.Index=voCDFS.getInteger("ORDINAL");
                objCDF.NEW_LINE = true;
                objCDF.NEW_CELL = true;
                objCDF.LINE_REVEAL = false;
                // Each custom control goes into both _ZZCDFElect and the form.
                _ZZCDFElect.Add(objCDF);
                oXForm.AddObject(objCDF);
            }
            //===========XCONTROLZZCDFELECTZZEND==================
            //===========XCONTROLZZCDFCAUTHZZSTART================
            if(_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE")) {
                      // NEW_LINE is set on CODE1, CODE3, CODE5, RIGHT, ADD_DATE and CHG_DATE, and
                      // left unset on the caption that follows each of them.
                      objPSCHDTM_USECURITY_CODE1.NEW_LINE = true;
                      objPSCHDTM_USECURITY_CODE1.Name = "Txt_PSCHDTM_USECURITY_CODE1";
                      objPSCHDTM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
                      oXForm.AuthObject(objPSCHDTM_USECURITY_CODE1);
                      objPSCHDTM_USECURITY_CODE2.Name = "Txt_PSCHDTM_USECURITY_CODE2";
                      objPSCHDTM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
                      oXForm.AuthObject(objPSCHDTM_USECURITY_CODE2);
                      objPSCHDTM_USECURITY_CODE3.NEW_LINE = true;
                      objPSCHDTM_USECURITY_CODE3.Name = "Txt_PSCHDTM_USECURITY_CODE3";
                      objPSCHDTM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
                      oXForm.AuthObject(objPSCHDTM_USECURITY_CODE3);
                      objPSCHDTM_USECURITY_CODE4.Name = "Txt_PSCHDTM_USECURITY_CODE4";
                      objPSCHDTM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
                      oXForm.AuthObject(objPSCHDTM_USECURITY_CODE4);
                      objPSCHDTM_USECURITY_CODE5.NEW_LINE = true;
                      objPSCHDTM_USECURITY_CODE5.Name = "Txt_PSCHDTM_USECURITY_CODE5";
                      objPSCHDTM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
                      oXForm.AuthObject(objPSCHDTM_USECURITY_CODE5);
                      objPSCHDTM_USECURITY_CODE6.Name = "Txt_PSCHDTM_USECURITY_CODE6";
                      objPSCHDTM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
                      oXForm.AuthObject(objPSCHDTM_USECURITY_CODE6);
                      objPSCHDTM_USECURITY_RIGHT.NEW_LINE = true;
                      objPSCHDTM_USECURITY_RIGHT.Name = "Txt_PSCHDTM_USECURITY_RIGHT";
                      objPSCHDTM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
                      oXForm.AuthObject(objPSCHDTM_USECURITY_RIGHT);
                      // Its text is filled in Render from the view stage, not from the entity.
                      objPSCHDTM_USTAGE_CODE.NEW_LINE = false;
                      objPSCHDTM_USTAGE_CODE.Name = "Txt_PSCHDTM_USTAGE_CODE";
                      objPSCHDTM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
                      oXForm.AuthObject(objPSCHDTM_USTAGE_CODE);
                      objPSCHDTM_UZADD_DATE.NEW_LINE = true;
                      objPSCHDTM_UZADD_DATE.Name = "Txt_PSCHDTM_UZADD_DATE";
                      objPSCHDTM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
                      oXForm.AuthObject(objPSCHDTM_UZADD_DATE);
                      objPSCHDTM_UZADD_USER.Name = "Txt_PSCHDTM_UZADD_USER";
                      objPSCHDTM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
                      oXForm.AuthObject(objPSCHDTM_UZADD_USER);
                      objPSCHDTM_UZCHG_DATE.NEW_LINE = true;
                      objPSCHDTM_UZCHG_DATE.Name = "Txt_PSCHDTM_UZCHG_DATE";
                      objPSCHDTM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
                      oXForm.AuthObject(objPSCHDTM_UZCHG_DATE);
                      objPSCHDTM_UZCHG_USER.Name = "Txt_PSCHDTM_UZCHG_USER";
                      objPSCHDTM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
                      oXForm.AuthObject(objPSCHDTM_UZCHG_USER);
             }
            //===========XCONTROLZZCDFCAUTHZZEND==================
            objDATA_VFS_UXDIR_CODE.Name="Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			objDATA_VFS_UXDIR_CODE.Index=102002;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE="HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
            // Fixed caption holding this view's UID, registered with AuthObject outside the
            // access-right block.
            objPSCHDTM_XUID_CODE.NEW_LINE = true;
            objPSCHDTM_XUID_CODE.Name = "Txt_PSCHDTM_XUID_CODE";
            objPSCHDTM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
            objPSCHDTM_XUID_CODE.Text = "UID08027A";
              oXForm.AuthObject(objPSCHDTM_XUID_CODE);
			_Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			// Dependencies are added only after every control, custom fields included, has been
			// added to the form.
			objXDepend.Process();
			oXForm.AddXDepend(objXDepend.Depends);
			oWindow.AddWebForm(oXForm);
            // The grid panel lists rows from query QID08027A, 15 per page. WxfLook_Up is set after
            // its OnInit call.
            _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf"; //-- Standard 
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID08027A";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName;
			_WebCellsPanel.PageSize= 15;
			_WebCellsPanel.OnInit(objHttpContext);
            _WebCellsPanel.WxfLook_Up = true;
			// USQL_CODE was assigned a non-empty code just above, so the grid is added to the
			// window here.
			if (_WebCellsPanel.USQL_CODE != "") {
               oWindow.AddWxfPanel(_WebCellsPanel);
            }
			// The window's own OnInit runs last, after the panels, lookup, form and grid have all
			// been added to it.
			oWindow.DbName = DbName;
			oWindow.OnInit(objHttpContext);
            //============================
        }
        //============================
        public void Render(HtmlTextWriter objTextWriter) {
			// Publishes the grid's view status and the current stage into the panels under
			// UID08027A.
			objWebPanels.setValue("UID08027A", "view_status", _WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID08027A","stage"] = ZZVIEW_STAGEU_CODE;
            // Builds the BASIC_POST buttons for the entity's data status; they become the window
            // toolbar further down.
            dbToolbar objToolbar = new dbToolbar();
            objToolbar.BTNS_CODE = "BASIC_POST;";
            objToolbar.UID_CODE = UID_CODE;	
            objToolbar.Trans = Trans;
            objToolbar.DATA_STATUS_CODE = _UID08027AEntity.DATA_STATUS_CODE;
            objToolbar.Process();
            objWebBTNS = objToolbar.XWebBTNS;
            
            ZZBTNS objZZBTNS = new ZZBTNS();
            objZZBTNS.BTNS_CODE = "UID08027A_FUNS;Basic_VFS";
            objZZBTNS.UID_CODE = UID_CODE;
            objZZBTNS.BTN_CLASS_CODE="FUNS";
            objZZBTNS.Trans = Trans;
            objZZBTNS.DATA_STATUS_CODE = _UID08027AEntity.DATA_STATUS_CODE;
            objZZBTNS.Process();
            if(objZZBTNS.BTNS != null){
            }
            //PRINT
            
	        ZZBTNS objZZBTNS1 = new ZZBTNS();
	        objZZBTNS1.BTNS_CODE = "ADVANCE;UID08027A";
			objZZBTNS1.UID_CODE = UID_CODE;
            objZZBTNS1.BTN_CLASS_CODE="PRINT";
            objZZBTNS1.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            objZZBTNS1.Trans = Trans;
            objZZBTNS1.DATA_STATUS_CODE = _UID08027AEntity.DATA_STATUS_CODE;
            objZZBTNS1.Process();
            if(objZZBTNS1.BTNS != null){
	        }
            oWindow.AddToolBar(objWebBTNS);
			//-------------------------
			//----TRANSFER------01-------
            this.objPSCHDTM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
			//-------------------------
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			// The grid receives the view state, the event arguments and the entity's PK_DATA as
			// its pointer. These must be set before Process runs below.
			_WebCellsPanel.Trans = Trans;		
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			_WebCellsPanel.Pointer_Value = _UID08027AEntity.PK_DATA;
			if (_WebCellsPanel.USQL_CODE != "") {
    			// The quick filter applies only when both a column choice and search text are
    			// present. Option text containing ";" is passed as a column list with the
    			// any-column flag. The plain ZZLOOKUP_ANY_COLUMN key is expanded to every form
    			// column. Any other value is a single column such as PSCHDTM.WH_CODE, passed with
    			// an empty flag.
    			if (_WebOption.Text != "" && _WebLookup.Text != "") {
                    //-- ANY ... THIS IS JUST ORDER OF THE OPTION 
    			    //-- NORMAL 
				    string zzOptionResult = "";                              
				    // Each append adds a leading ";", so the finished list is
				    // ";PSCHDTM.PSC_NO;PSCHDTM.COMP_CODE;..." and starts with a semicolon.
				    zzOptionResult = zzOptionResult + ";PSCHDTM.PSC_NO";
				    zzOptionResult = zzOptionResult + ";PSCHDTM.COMP_CODE";
				    zzOptionResult = zzOptionResult + ";PSCHDTM.ODTP_CODE";
				    zzOptionResult = zzOptionResult + ";PSCHDTM.ODTP_STATUS";
				    zzOptionResult = zzOptionResult + ";PSCHDTM.WH_CODE";
				    zzOptionResult = zzOptionResult + ";PSCHDTM.REFX_NO";
				    zzOptionResult = zzOptionResult + ";PSCHDTM.ODTP_RMKS"; 
                    ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
    			    if (_WebOption.Text.IndexOf(";") >= 0) {
                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
    			    } else if (_WebOption.Text == ("ZZLOOKUP_ANY_COLUMN")) {
                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", zzOptionResult, _WebLookup.Text);
                    } else {
                        //-- add the basic where clause
                        _WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
                    }
                }
            }
			// Runs the grid query only after the filter has been added.
			_WebCellsPanel.Process();
			// The window receives the status data and the exception list before rendering, so
			// errors added up to this point appear in the output.
			oWindow.WindowsStatus = _STATUS_DATA;
            oWindow.UID_CODE = "UID08027A";
            oWindow.Template = "";
			oWindow.Trans = Trans;
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
        }
        //=======Entity Object=========
        public UID08027AE Entity {
            // Returns the same object that setValue fills and getValue reads. Assigning a new one
            // before getValue makes the controls show that entity.
            get { return _UID08027AEntity; }
            set { _UID08027AEntity = value; }
        }
        public string ZZLookup {
            // The search text that Render uses for the grid filter.
            get { return _WebLookup.Text; }
            set { _WebLookup.Text = value; }
        }
        public string ZZWebOption {
            // The chosen lookup column key, such as PSCHDTM.PSC_NO, ZZLOOKUP_ANY_COLUMN or a
            // ";"-separated list.
            get { return _WebOption.Text; }
            set { _WebOption.Text = value; }
        }
        public WebPanels ZZPanels {
            // getValue and Render write into whichever panels object this holds when they run.
            get { return objWebPanels; }
            set { objWebPanels = value; }
        }
        public string DbName {
            // OnInit overwrites any value set here with ZZGeneral.DbName().
            get { return _DbName; }
            set { _DbName = value; }
        }
        public string ZZLiveBlock {
            // OnInit overwrites this from the status data and then uses it to find the session's
            // logon values.
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }
        //------Added for VFS------------------17/05/2005--
        public string ZZLOGON_ID {
            // OnInit fills this from the live session. It is the id checked for the SECURITY_CODE
            // access right.
            get { return _ZZLOGON_ID; }
            set { _ZZLOGON_ID = value; }
        }
        //------End Added for VFS------------------17/05/2005--
        public string ZZEventOpts {
            // Set in OnInit from the status data entry ZZEventOpts.
            get { return _ZZEventOpts; }
            set { _ZZEventOpts = value; }
        }
        public string ZZVIEW_STATUS_CODE {
            // Read from the status data in OnInit and written back to it in Render.
            get { return _ZZVIEW_STATUS_CODE; }
            set { _ZZVIEW_STATUS_CODE = value; }
        }
        public string ZZVIEW_STAGEU_CODE {
            // Read from the status data in OnInit. Render passes it to the panels, the window and
            // the grid, and shows it in the stage caption.
            get { return _ZZVIEW_STAGEU_CODE; }
            set { _ZZVIEW_STAGEU_CODE = value; }
        }
        public string ZZEventStatus {
            get { return _ZZEventStatus; }
            set { _ZZEventStatus = value; }
        }
        public string ZZEventStage {
            get { return _ZZEventStage; }
            set { _ZZEventStage = value; }
        }
        public string ZZEventArgs {
            // Passed to the grid panel in Render.
            get { return _ZZEventArgs; }
            set { _ZZEventArgs = value; }
        }
        public string LOGON_LANG {
            // Passed to the window. An empty value is filled from the live session in OnInit.
            get { return _LOGON_LANG; }
            set { _LOGON_LANG = value; }
        }
        public string ATVT_CODE {
            // Only stored and returned here.
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }
        public string DATA_STATUS_CODE {
            // Returns "NONE" until a caller sets it.
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }
    }
}

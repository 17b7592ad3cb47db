/*
 * Drives a modal "Add Log" dialog that records a new log against an existing account.
 * SetDefaultValues puts a new account component and a new log component into CompList under the
 * IDs "Account" and "Log". InitView then loads the account by key and opens LogEdit.aspx, and
 * InitialLoad prefills the entered-by and from-date fields. OnClickEditLogSave links the log to
 * the account, adds it and closes the window with "Refresh". Every method builds its Result with
 * += and runs each later step only while that result still reports success.
 */
using System;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Base;
using Welririx.Core.Business;
using Welririx.Core.Exceptions;
using Welririx.Core.SystemServices;
using Welririx.Presentation;
using Welririx.Resources;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Resources;

namespace Welririx.Billing {
    /// <summary>
    ///     This applet is used to add a new log to the system.
    /// </summary>
    /// <remarks>
    ///     <para>
    ///         <i>Attributes returned as result of queries in this applet</i>
    ///     </para>
    ///     <list type="BULLET">
    ///         <item>
    ///           <description>
    ///                 N/A
    ///     </description>
    ///         </item>
    ///     </list>
    /// </remarks>
    public class LogAddApplet : ChildVisualApplet {
        #region Resultcode Descriptions

        /// <summary>
        /// The codes are cast to int and passed into each Result this applet creates.
        /// NULLComponentInCompList marks a CompList lookup that gave nothing of the expected
        /// interface, and FAILEDOperation marks a failed base InitialLoad.
        /// </summary>
        public struct ResultCodesApplet {
            public const long NULLComponentInCompList = 0;
            public const long FAILEDOperation = 1;
        } ;

        #endregion

        /// <summary>
        /// LogUpdateApplet builds the same URL, so the add and update dialogs share one page.
        /// </summary>
        protected override string PageUrl {
            get { return PagePath + "/" + "LogEdit.aspx"; }
        }

        #region Constants

        private const string m_sProductFamily = "Billing";

        /// <summary>
        /// Each moniker is passed to NewComponent to create a component, and its paired short name
        /// is the CompList ID used for every lookup. Renaming one side of a pair breaks the
        /// lookups, which then take their null-component branches.
        /// </summary>
        private const string m_AccountMoniker = "Welririx.Billing.Account";
        private const string m_Account = "Account";

        private const string m_LogMoniker = "Welririx.Billing.Log";
        private const string m_Log = "Log";

        #endregion

        protected override void CleanUpStateSettings() {
            // This is called at the end of close modal window so the fields used to access the server variables
            // are cleared out prior to the next time the applets is used.
            base.CleanUpStateSettings();
        }

        /// <summary>
        /// The key is written to the account component, and then LoadByKey fills that component.
        /// The modal window opens only if the load succeeded, so a key that fails to load returns
        /// that failure and shows no dialog. The account loaded here is the one that
        /// OnClickEditLogSave later attaches to the new log.
        /// </summary>
        public Result InitView(int iAccountKey) {
            var rslt_InitView = Result.Success;
            var account = CompList.GetByID(m_Account) as IAccount;
            if (account != null) {
                account.AccountKey = iAccountKey;
                rslt_InitView += account.LoadByKey();
                if (rslt_InitView.IsSuccess) {
                    rslt_InitView += OpenModalWindow(PageUrl, 622, 420, "Add Log");
                }
            } else {
                rslt_InitView += new Result(this, (int) ResultCodesApplet.NULLComponentInCompList,
                                            ResultSeverity.Error,
                                            "Account object is null in the list in InitView()");
            }
            return rslt_InitView;
        }

        /// <summary>
        /// The base defaults run first, and the two components are added only if they succeed. If
        /// the base fails, CompList has no "Account" or "Log" entry, so later calls return
        /// NULLComponentInCompList errors.
        /// </summary>
        protected override Result SetDefaultValues() {
            var rslt_SetDefaultValues = Result.Success;
            rslt_SetDefaultValues += base.SetDefaultValues();
            if (rslt_SetDefaultValues.IsSuccess) {
                CompList.Add(NewComponent(m_AccountMoniker, CurrentUser), m_Account);
                CompList.Add(NewComponent(m_LogMoniker, CurrentUser), m_Log);
            }
            return rslt_SetDefaultValues;
        }

        /// <summary>
        /// If the base load fails, a FAILEDOperation error is added to its failure and the controls
        /// are not prefilled.
        /// </summary>
        protected override Result InitialLoad() {
            var rslt_InitialLoad = Result.Success;
            rslt_InitialLoad += base.InitialLoad();
            if (rslt_InitialLoad.IsSuccess) {
                rslt_InitialLoad += SetControlsOnLoad();
            } else {
                rslt_InitialLoad += new Result(this, (int) ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                                               "Initial Load failed.");
            }
            return rslt_InitialLoad;
        }

        /// <summary>
        /// If ValidatePageControls returns false, the method returns Success without saving or
        /// closing, so the dialog stays open for corrections. The account is assigned before Add so
        /// that the stored log belongs to the account loaded in InitView.
        /// </summary>
        public Result OnClickEditLogSave() {
            var rslt_OnClickEditLogSave = Result.Success;
            if (ValidatePageControls()) {
                var account = CompList.GetByID(m_Account) as IAccount;
                if (account != null) {
                    var log = CompList.GetByID(m_Log) as ILog;
                    if (log != null) {
                        ((ILogBase) log).Account = account;
                        rslt_OnClickEditLogSave += log.Add();
                    } else {
                        rslt_OnClickEditLogSave += new Result(this, (int) ResultCodesApplet.NULLComponentInCompList,
                                                              ResultSeverity.Error,
                                                              "Log object is NULL in OnClickEditLogSave().");
                    }
                } else {
                    rslt_OnClickEditLogSave += new Result(this, (int) ResultCodesApplet.NULLComponentInCompList,
                                                          ResultSeverity.Error,
                                                          "Account object is null in the list in InitView()");
                }
                // The window closes only after a successful Add. Its "Refresh" argument differs
                // from the "Cancel" that OnCloseCancel sends.
                if (rslt_OnClickEditLogSave.IsSuccess) {
                    rslt_OnClickEditLogSave += CloseModalView(true, "Refresh");
                }
            }
            return rslt_OnClickEditLogSave;
        }

        /// <summary>
        /// Closes the dialog without calling Add, so nothing entered is saved.
        /// </summary>
        public Result OnCloseCancel() {
            var rslt_OnCloseCancel = Result.Success;
            rslt_OnCloseCancel += CloseModalView(true, "Cancel");
            return rslt_OnCloseCancel;
        }

        /// <summary>
        /// Sets the log's EnteredBy to the current user's employee and its LogFromDate to the
        /// current time. It then copies each value into the ebLogBy and ebLogFromDate controls, so
        /// the component and the screen start out the same. The date step is skipped if setting
        /// ebLogBy failed.
        /// </summary>
        private Result SetControlsOnLoad() {
            var rslt_SetControlsOnLoad = Result.Success;
            if (rslt_SetControlsOnLoad.IsSuccess) {
                var log = CompList.GetByID(m_Log) as ILog;
                if (log != null) {
                    if (rslt_SetControlsOnLoad.IsSuccess) {
                        ((ILogBase) log).EnteredBy = CurrentUser.Employee;
                        rslt_SetControlsOnLoad +=
                            SetControlValue(GetDecoratedName("ebLogBy"), ((IEmployeeBase) ((ILogBase) log).EnteredBy).EmployeeID);
                    }
                    if (rslt_SetControlsOnLoad.IsSuccess) {
                        ((ILogBase) log).LogFromDate = DateTime.Now;
                        rslt_SetControlsOnLoad += SetControlValue(GetDecoratedName("ebLogFromDate"), ((ILogBase) log).LogFromDate);
                    }
                } else {
                    rslt_SetControlsOnLoad += new Result(this, (int) ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error,
                                                         "Log component is null in SetControlsOnLoad");
                }
            }
            return rslt_SetControlsOnLoad;
        }
    }
}

/*
 * Drives the "Update Log" modal dialog for an existing log, reusing the LogEdit.aspx page of the
 * add applet. SetDefaultValues puts one log component into CompList under "Log", and InitView sets
 * its key, loads it and opens the window. OnClickEditLogSave runs Update inside a named
 * transaction, commits on success or rolls back on failure, and then closes the window with
 * "Refresh". Unlike the add applet, it uses no account component and does not prefill controls.
 */
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Exceptions;
using Welririx.Core.SystemServices;
using Welririx.Presentation;
using Welririx.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Resources;

namespace Welririx.Billing {
    /// <summary>
    ///     This applet is used to update an existing log in the system.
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
    public class LogUpdateApplet : ChildVisualApplet {
        #region Resultcode Descriptions

        public struct ResultCodesApplet {
            public const long NULLComponentInCompList = 0;
            public const long FAILEDOperation = 1;
        } ;

        #endregion

        protected override string PageUrl {
            get { return PagePath + "/" + "LogEdit.aspx"; }
        }

        #region Constants

        private const string m_sProductFamily = "Billing";

        /// <summary>
        /// The moniker creates the component in SetDefaultValues, and "Log" is the CompList ID that
        /// InitView and the save handler use to find it.
        /// </summary>
        private const string m_LogMoniker = "Welririx.Billing.Log";
        private const string m_Log = "Log";

        #endregion

        protected override void CleanUpStateSettings() {
            // This is called at the end of close modal window so the fields used to access the server variables
            // are cleared out prior to the next time the applets is used.
            base.CleanUpStateSettings();
        }

        /// <summary>
        /// The implementation of the InitView Method
        /// </summary>
        /// <param name="iLogKey">The Log Key passed from the UI</param>
        /// <returns>Result returned.</returns>
        public Result InitView(int iLogKey) {
            // For a given key, LogKey is set and LoadByKey fills the component. The window opens
            // only if the load succeeded, so a failing key returns its error and shows no dialog.
            var rslt_InitView = Result.Success;
            var log = CompList.GetByID(m_Log) as ILog;
            if (log != null) {
                log.LogKey = iLogKey;
                rslt_InitView += log.LoadByKey();
                if (rslt_InitView.IsSuccess) {
                    rslt_InitView += OpenModalWindow(PageUrl, 620, 536, "Update Log");
                }
            } else {
                rslt_InitView += new Result(this, (int)ResultCodesApplet.NULLComponentInCompList,
                                            ResultSeverity.Error,
                                            "Log object is null in the list in InitView()");
            }
            return rslt_InitView;
        }

        /// <summary>
        /// The log component is added only if the base defaults succeed. Otherwise InitView and the
        /// save handler find no "Log" entry and return NULLComponentInCompList.
        /// </summary>
        protected override Result SetDefaultValues() {
            var rslt_SetDefaultValues = Result.Success;
            rslt_SetDefaultValues += base.SetDefaultValues();
            if (rslt_SetDefaultValues.IsSuccess) {
                CompList.Add(NewComponent(m_LogMoniker, CurrentUser), m_Log);
            }
            return rslt_SetDefaultValues;
        }

        /// <summary>
        /// Only delegates to the base, so the fields are not prefilled here the way the add applet
        /// fills them.
        /// </summary>
        protected override Result InitialLoad() {
            var rslt_InitialLoad = Result.Success;
            rslt_InitialLoad += base.InitialLoad();
            return rslt_InitialLoad;
        }

        public Result OnClickEditLogSave() {
            var rslt_OnClickEditLogSave = Result.Success;
            // If validation fails, Success is returned with no transaction and no close, leaving
            // the dialog open.
            if (ValidatePageControls()) {
                var log = CompList.GetByID(m_Log) as ILog;
                if (log != null) {
                    // The same name must be passed to BeginTransaction, CommitTransaction and
                    // RollBackTransaction so that all three act on one transaction.
                    const string strTransactionName = "UpdateLog";
                    rslt_OnClickEditLogSave += log.BeginTransaction(strTransactionName);
                    // If BeginTransaction fails, neither Update, commit nor rollback is called,
                    // and the begin failure is returned.
                    if (rslt_OnClickEditLogSave.IsSuccess) {
                        rslt_OnClickEditLogSave += log.Update();
                        if (rslt_OnClickEditLogSave.IsSuccess) {
                            rslt_OnClickEditLogSave += log.CommitTransaction(strTransactionName);
                        } else {
                            // The rollback result is added to the Update failure, so the caller
                            // receives both.
                            rslt_OnClickEditLogSave += log.RollBackTransaction(strTransactionName);
                        }
                    }
                } else {
                    rslt_OnClickEditLogSave += new Result(this, (int)ResultCodesApplet.NULLComponentInCompList,
                                                          ResultSeverity.Error,
                                                          "Log object is NULL in OnClickEditLogSave().");
                }
                // The window closes only after a successful update and commit.
                if (rslt_OnClickEditLogSave.IsSuccess) {
                    rslt_OnClickEditLogSave += CloseModalView(true, "Refresh");
                }
            }
            return rslt_OnClickEditLogSave;
        }

        /// <summary>
        /// Closes the dialog without calling Update or starting a transaction, so any edits are
        /// discarded.
        /// </summary>
        public Result OnCloseCancel() {
            var rslt_OnCloseCancel = Result.Success;
            rslt_OnCloseCancel += CloseModalView(true, "Cancel");
            return rslt_OnCloseCancel;
        }
    }
}

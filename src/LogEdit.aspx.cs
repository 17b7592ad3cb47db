using System;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Exceptions;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing {
    /// <summary>
    ///     Summary description for LogEdit.
    /// </summary>
    public class LogEdit : Welririx.UI.Web.Controls.Page {
        #region Controls in LogEdit.aspx

        /// <summary>
        /// Shared by the add and update applets; the applets address these controls by decorated
        /// name, as in GetDecoratedName("ebLogBy"), so renaming a field here breaks them.
        /// </summary>
        protected GroupArea gaEditPayment;
        protected EditBox ebType;
        protected EditBox ebLogBy;
        protected Label lblAddViewComments;
        protected EditBox ebLogFromDate;
        protected EditBox ebToDate;
        protected NavigationBar nbEditPayment;
        protected TextTemplate ttCommentsLink;
        protected UserControlContainer uccComments;
        protected GroupArea gpComments;

        #endregion

        /// <summary>
        /// Empty because the applets fill the controls, not the page.
        /// </summary>
        private void Page_Load(object sender, EventArgs e) {}

        #region Web Form Designer generated code

        override protected void OnInit(EventArgs e) {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so the Load handler is wired before the
            // page lifecycle continues.
            base.OnInit(e);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.Load += new EventHandler(Page_Load);
        }

        #endregion
    }
}

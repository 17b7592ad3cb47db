// Stands in for the Welririx framework: the applet that runs a modal window on one page.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.Resources;
using Welririx.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Resources;

namespace Welririx.Presentation {
    public abstract class ChildVisualApplet : VisualApplet {
        private string m_Title;
        private string m_OpenerPath;
        private System.Web.UI.Page m_Page;

        protected abstract string PageUrl { get; }

        protected string PagePath {
            get { return HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/'); }
        }

        public string Title {
            get { return m_Title; }
        }

        public System.Web.UI.Page Page {
            set { m_Page = value; }
        }

        protected Result OpenModalWindow(string url, int width, int height, string title) {
            AppletSession.Current = this;
            m_Title = title;
            m_Page = (System.Web.UI.Page) HttpContext.Current.Handler;
            m_OpenerPath = m_Page.Request.Path;
            m_Page.ClientScript.RegisterStartupScript(GetType(), "OpenModalWindow",
                                                      string.Format(Scripts.OpenModalWindow, url, width, height, title), true);
            return Result.Success;
        }

        protected internal virtual Result InitialLoad() {
            foreach (var box in BoundBoxes(m_Page)) {
                box.Text = Convert.ToString(DataBinder.Eval(CompList.GetByID(box.Component), box.Property));
            }
            return Result.Success;
        }

        protected bool ValidatePageControls() {
            var writes = new List<Action>();
            var boxes = BoundBoxes(m_Page).Where(b => !b.ReadOnly).ToList();
            foreach (var box in boxes) {
                var component = CompList.GetByID(box.Component);
                var property = component.GetType().GetProperty(box.Property);
                if (box.Text.Trim().Length == 0) {
                    box.Message = string.Format(Messages.MustBeFilled, box.Property);
                    continue;
                }
                try {
                    var value = Convert.ChangeType(box.Text, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
                    writes.Add(() => property.SetValue(component, value));
                } catch (FormatException) {
                    box.Message = string.Format(Messages.NotValid, box.Property);
                }
            }
            if (writes.Count < boxes.Count) {
                return false;
            }
            writes.ForEach(write => write());
            return true;
        }

        protected Result SetControlValue(string name, object value) {
            var control = m_Page.FindControl(name) as ITextControl;
            if (control == null) {
                return new Result(this, 0, ResultSeverity.Error, string.Format(Messages.NotFound, "Control", name));
            }
            control.Text = Convert.ToString(value);
            return Result.Success;
        }

        protected string GetDecoratedName(string id) {
            var control = m_Page.FindControl(id);
            return control == null ? id : control.UniqueID;
        }

        protected Result CloseModalView(bool closeWindow, string tag) {
            CleanUpStateSettings();
            if (closeWindow) {
                m_Page.ClientScript.RegisterStartupScript(GetType(), "CloseModalView",
                                                          string.Format(Scripts.CloseModalWindow, m_OpenerPath, tag), true);
            }
            return Result.Success;
        }

        protected virtual void CleanUpStateSettings() {
            AppletSession.Current = null;
        }

        private static IEnumerable<EditBox> BoundBoxes(Control parent) {
            foreach (Control control in parent.Controls) {
                var box = control as EditBox;
                if (box != null && box.Component != null) {
                    yield return box;
                }
                foreach (var child in BoundBoxes(control)) {
                    yield return child;
                }
            }
        }
    }
}

// Stands in for the Welririx framework: the page and the controls of its forms.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Presentation;

namespace Welririx.UI.Web.Controls {
    public class Page : System.Web.UI.Page {
        private ChildVisualApplet m_Applet;
        private Result m_Result;

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            m_Applet = AppletSession.Current;
            if (m_Applet == null) {
                return;
            }
            m_Applet.Page = this;
            Title = m_Applet.Title;
            if (!IsPostBack) {
                m_Result = m_Applet.InitialLoad();
            }
        }

        public void RunAppletMethod(string name) {
            if (m_Applet != null) {
                m_Result = (Result) m_Applet.GetType().GetMethod(name).Invoke(m_Applet, null);
            }
        }

        protected override void Render(HtmlTextWriter writer) {
            var messages = Convert.ToString(m_Result);
            if (messages.Length > 0) {
                writer.Write("<pre class=\"result\">{0}</pre>", HttpUtility.HtmlEncode(messages));
            }
            base.Render(writer);
        }
    }

    public class EditBox : TextBox {
        public string Component { get; set; }
        public string Property { get; set; }
        public string Message { get; set; }

        protected override void Render(HtmlTextWriter writer) {
            base.Render(writer);
            if (Message != null) {
                writer.Write("<span class=\"message\">{0}</span>", HttpUtility.HtmlEncode(Message));
            }
        }
    }

    public class NavigationBar : Panel {
        protected override bool OnBubbleEvent(object source, EventArgs args) {
            var command = args as CommandEventArgs;
            if (command == null) {
                return false;
            }
            ((Page) Page).RunAppletMethod(command.CommandName);
            return true;
        }
    }

    public class GroupArea : Panel {}

    public class Label : System.Web.UI.WebControls.Label {}

    public class TextTemplate : Literal {}

    public class UserControlContainer : PlaceHolder {}
}

// Stands in for the Welririx framework: the client scripts that open and close the modal window.
namespace Welririx.UI.Web.Resources {
    public static class Scripts {
        public const string OpenModalWindow = "document.body.insertAdjacentHTML('beforeend', "
            + "'<fieldset><legend>{3}</legend><iframe src=\"{0}\" width=\"{1}\" height=\"{2}\" title=\"{3}\"></iframe></fieldset>');";
        public const string CloseModalWindow = "window.parent.location.href = '{0}?ModalResult={1}';";
    }
}

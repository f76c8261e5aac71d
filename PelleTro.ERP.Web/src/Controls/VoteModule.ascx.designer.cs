namespace PelleTro.ERP.Web.Controls
{
    public partial class VoteModule
    {
        protected global::System.Web.UI.WebControls.Panel VotePanel;
        protected global::System.Web.UI.WebControls.Label VoteTitle;
        protected global::System.Web.UI.WebControls.PlaceHolder VoteListPlaceHolder;
        protected global::System.Web.UI.WebControls.HiddenField LabelStr;
        protected global::System.Web.UI.WebControls.HiddenField ValueStr;
        protected global::System.Web.UI.WebControls.HiddenField EditId;
        protected global::System.Web.UI.WebControls.CustomValidator VoteListCustom;
        protected global::System.Web.UI.WebControls.Button VoteButton;
        protected global::System.Web.UI.WebControls.Button ShowButton;
        protected global::System.Web.UI.WebControls.Panel ShowPanel;
        protected global::System.Web.UI.WebControls.Label ShowTitle;
        protected global::System.Web.UI.WebControls.Literal ShowVoteList;
    }
}

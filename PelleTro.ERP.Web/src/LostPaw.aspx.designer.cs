namespace PelleTro.ERP.Web
{
    public partial class LostPaw
    {
        protected global::System.Web.UI.WebControls.Literal SiteMapPath;
        protected global::System.Web.UI.WebControls.HiddenField hfanswer;
        protected global::System.Web.UI.WebControls.HiddenField hfid;
        protected global::System.Web.UI.WebControls.Label lbmessage;
        protected global::System.Web.UI.WebControls.Panel InputName;
        protected global::System.Web.UI.WebControls.Label lbRequest1;
        protected global::System.Web.UI.WebControls.Label lbName;
        protected global::System.Web.UI.WebControls.TextBox tbName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.CustomValidator CustomValidator1;
        protected global::System.Web.UI.WebControls.Button btnNext1;
        protected global::System.Web.UI.WebControls.Panel InputAnswer;
        protected global::System.Web.UI.WebControls.Label lbmyQuestion;
        protected global::System.Web.UI.WebControls.Label lbquestion;
        protected global::System.Web.UI.WebControls.Label lbRequest3;
        protected global::System.Web.UI.WebControls.Label lbAnswer;
        protected global::System.Web.UI.WebControls.TextBox tbanswer;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.CustomValidator CustomValidator2;
        protected global::System.Web.UI.WebControls.Button btnNext2;
        protected global::System.Web.UI.WebControls.Panel OutputPsw;
        protected global::System.Web.UI.WebControls.Label lbRequest4;
        protected global::System.Web.UI.WebControls.Label lbNewPaw;
        protected global::System.Web.UI.WebControls.TextBox tbnewpas;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.Button btnsubmit;
    }
}

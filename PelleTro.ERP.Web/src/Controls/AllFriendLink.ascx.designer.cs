namespace PelleTro.ERP.Web.Controls
{
    public partial class AllFriendLink
    {
        protected global::System.Web.UI.WebControls.Literal FriendLinkList;
    }
}

/*
 * Logs in group members and checks a numeric verification code. On the first GET, Page_Load picks
 * a random code and stores only its MD5 hash in session under Website.CodeString. On login,
 * LoginBt_Click hashes the typed code and compares it with that value. It then relies on page
 * validation, including PasswrodCheck_ServerValidate, to have matched the group name and MD5
 * password against groupTable. A successful login fills the session keys, optionally sets a
 * persistent login, records a check-in time in groupTable and redirects to the index page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.Controls
{
    public partial class GroupMemberLogin : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks keep the code stored when the form was first served; making a new one here
            // would mean the typed code could never match.
            if (IsPostBack)
            {
                return;
            }
            //验证码
            byte[] _randomBytes = new byte[4];
            using (System.Security.Cryptography.RNGCryptoServiceProvider _rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                _rng.GetBytes(_randomBytes);
            }
            // The four random bytes form an unsigned 32-bit number reduced to 0–9999 with no zero
            // padding, so 123456 gives "3456" and 50007 gives "7".
            string _strRandom = Convert.ToString(BitConverter.ToUInt32(_randomBytes, 0) % 10000);
            // Only the MD5 hex reaches the session, so LoginBt_Click must hash the typed text with
            // the same function before comparing.
            string _strRandomMD5 = FormsAuthentication.HashPasswordForStoringInConfigFile(_strRandom, "md5");
            Session[Website.CodeString] = _strRandomMD5;
        }


        protected void PasswrodCheck_ServerValidate(object source, ServerValidateEventArgs args)
        {



            DbFactory dbFactory = new DbFactory();
            IDb Driverdb = dbFactory.DriverDb();
            Driverdb.Open();
            string _groupName = UsernameTextBox.Text.Trim();
            // The stored password is compared as its MD5 hex. Doubling single quotes keeps the
            // group name inside the SQL string literal. Any matching row makes the validator pass.
            string _md5Password = FormsAuthentication.HashPasswordForStoringInConfigFile(args.Value, "md5");
            DataTable _dt = Driverdb.DataTable("GroupName", "groupTable", String.Format("GroupName='{0}' AND Password='{1}'",_groupName.Replace("'", "''"),_md5Password), "");
            if (_dt.Rows.Count > 0)
            {
                args.IsValid = true;
            }
            else
            {
                args.IsValid = false;
            }
            Driverdb.Close();
        }
        protected void LoginBt_Click(object sender, EventArgs e)
        {
            string _code = VerificationCodeTextBox.Text.Trim();
            // This is null when the session has expired or Page_Load never ran; the comparison
            // then fails and the error text is written.
            string _sessionValue = (string)Session[Website.CodeString];

            // ToUpper leaves digits unchanged. Both sides go through the same hashing call, so
            // equal text yields equal hex.
            string _newCode=FormsAuthentication.HashPasswordForStoringInConfigFile(_code.ToUpper(), "md5");

            //如果有大写,为大写的md5
            if (_newCode == _sessionValue)
            {
                // Page.IsValid includes the password validator's result; a wrong password falls
                // through here without any message from this method.
                if (Page.IsValid)
                {
                    string _groupName = UsernameTextBox.Text.Trim();
                    DbFactory dbFactory = new DbFactory();
                    IDb Driverdb = dbFactory.DriverDb();
                    Driverdb.Open();
                    // The row is fetched again by name alone, assuming it exists because
                    // validation passed.
                    DataRow _dr = Driverdb.TopRow("GroupName,GroupId,DeployLevel,AddTime,CheckInTime,CheckOutTime,ExpireDate", "groupTable", String.Format("GroupName='{0}'", _groupName.Replace("'", "''")), "");
                    Driverdb.Close();
                    Session["GroupName"] = (string)_dr["GroupName"];
                    // The "GroupId" session value comes from the DeployLevel column, not the
                    // GroupId column; ProductDetail compares it against a class's LimitGroup list.
                    Session["GroupId"] = Utils.GetNumString((string)_dr["DeployLevel"]);
                    Session["MemberLogin"] = "MemberLogin";
                    // A persistent login is set only when the box is ticked and the chosen
                    // interval is not "0"; otherwise the log session keys are reset.
                    if ((rememberCheckBox.Checked == true) && (AutoLoginInterval.SelectedItem.Value != "0"))
                    {
                        PelleTro.ERP.WebsiteData.MemberLogin.LogIn((string)_dr["GroupId"], (string)_dr["GroupName"], RLables(AutoLoginInterval.SelectedItem.Value));
                    }
                    else {
                        Session["LogState"] = null;
                        Session["LogID"] = _groupName + "_memberlogin";
                        Session["LogPassState"] = null;
                    }
                    try
                    {
                        //临时数据库Session统计信息

                        int _count = 0;
                        DbFactory dbFactory1 = new DbFactory();
                        IDb driverdb1 = dbFactory1.DriverDb();
                        driverdb1.Open();
                        _count = driverdb1.Scalar("count(GroupId)", "groupTable", String.Format("GroupId={0}", (string)_dr["GroupId"]));
                        driverdb1.Close();
                        // An existing GroupId row gets only its LastCheckInTime refreshed;
                        // otherwise a new row is inserted with the id, name and a start time.
                        if (_count > 0)
                        {
                            //更新
                            String[,] _arrUpdate = 
                            {
                                {"LastCheckInTime",DateTime.Now.ToString(),"datatime","0"}
                            };
                            DbFactory dbFactory2 = new DbFactory();
                            IDb driverdb2 = dbFactory2.DriverDb();
                            driverdb2.Open();
                            driverdb2.Update("groupTable", _arrUpdate, String.Format("GroupId={0}", (string)_dr["GroupId"]));
                            driverdb2.Close();

                        }
                        else
                        {

                            String[,] _arrInsert = 
                            {
                                {"GroupId",(string)_dr["GroupId"],"int","0"},
                                {"GroupName",(string)_dr["GroupName"],"NVarChar","32"},
                                {"StartTime",DateTime.Now.ToString(),"datatime","0"}
                            };
                            DbFactory dbFactory2 = new DbFactory();
                            IDb driverdb2 = dbFactory2.DriverDb();
                            driverdb2.Open();
                            driverdb2.Insert("groupTable", _arrInsert);
                            driverdb2.Close();
                        }

                    }
                    catch { }
                    Response.Redirect(VirtualPathUtility.ToAbsolute("~/") + (Website.IsURLRewriter() ? "Index" + Website.GetPostfixName() : "Index.aspx"));

                }
            }
            else
            {
                // The message is written straight into the response, and the page renders again
                // without logging in.
                HttpContext.Current.Response.Write("输入验证码不正确");
            }
        }


        /// <summary>
        /// Multiplies the selected interval by 365 × 24 and truncates, e.g. "1" gives 8760 and
        /// "0.5" gives 4380.
        /// </summary>
        protected int RLables(string value)
        {
            return (int)(365 * 24 * Convert.ToDouble(value));
        }






    }
}

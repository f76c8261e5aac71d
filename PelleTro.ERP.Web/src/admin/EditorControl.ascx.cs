/*
 * A user control that carries editor settings (text, height, width and an image size limit) for
 * its markup. Text reads the posted "Body" field, and Page_Load fills any unset height or width.
 */
namespace PelleTro.ERP.Web.admin
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class EditorControl : System.Web.UI.UserControl
    {
        protected string m_strText;
        protected string m_height;
        protected string m_width;
        protected int m_ImageMaxSize =0 ;

        public string Text
        {
            get
            {
                // The getter ignores any value set earlier and returns the request's "Body" entry,
                // or null when the request has none.
                m_strText = Request["Body"];
                return m_strText; 
            }
            set 
            {
                m_strText = value; 
            }
        }
        
        public string Height
        {
            get 
            { 
                return m_height; 
            }
            set 
            { 
                m_height = value; 
            }
        }

        public string Width
        {
            get 
            { 
                return m_width; 
            }
            set 
            { 
                m_width = value; 
            }
        }
        public int ImageMaxSize
        {
            get
            {
                return m_ImageMaxSize;
            }
            set
            {
                m_ImageMaxSize = value;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Height and width each default to 100% when the host page does not set them.
            if (m_height == null)
            {
                m_height = "100%";
            }
            if (m_width == null)
            {
                m_width = "100%";
            }
        }
    }
}

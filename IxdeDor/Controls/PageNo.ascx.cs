/*
 * Pager user control that renders previous, numbered and next links into PageDiv from a total row
 * count, a page size and the current page. The host sets TotalRows, RowsPerPage, PageNoCount and
 * LinkFormat before this control's Load runs, which the page's own Page_Load can do. Each link is
 * string.Format(LinkFormat, pageNumber), so the format needs a {0} placeholder. The current page
 * and any disabled previous or next entry are shown as spans with class pagecur instead of links.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

namespace IxdeDor.Controls
{
    public partial class PageNo : System.Web.UI.UserControl
    {
        #region define property

        public string CssClass
        {
            get { return m_CssClass; }
            set { m_CssClass = value; }
        }

        public string LinkFormat
        {
            get { return m_LinkFormat; }
            set { m_LinkFormat = value; }
        }


        public string NextPageText
        {
            get { return m_NextPageText; }
            set { m_NextPageText = value; }
        }

        public int PageNoCount
        {
            get { return m_PageNo; }
            set { m_PageNo = value; }
        }

        public string PreviousPageText
        {
            get { return m_PreviousPageText; }
            set { m_PreviousPageText = value; }
        }


        public short RowsPerPage
        {
            get { return m_RowsPerPage; }
            set { m_RowsPerPage = value; }
        }

        public int TotalRows
        {
            get { return m_TotalRows; }
            set { m_TotalRows = value; }
        }	
	
	    #endregion

        #region 变量
        private string m_CssClass = "";
        private string m_LinkFormat = "";
        private string m_NextPageText = "下一页";
        private int m_PageNo = 0;
        private string m_PreviousPageText = "上一页";
        private short m_RowsPerPage = 10;
        private int m_TotalRows = 0;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {

            
            if (CssClass != string.Empty)
            {
                PageDiv.Attributes.Add("class", CssClass);
            }
            // Ceiling division, so RowsPerPage must be non-zero: 25 rows at 10 per page gives 2
            // from the integer divide, and the remainder of 5 raises it to 3.
            int TotalPages = m_TotalRows / m_RowsPerPage;//总页数
            if (m_TotalRows % m_RowsPerPage != 0)
            {
                TotalPages++;
            }
            // Clamp the requested page into 1..TotalPages. With TotalRows 0, TotalPages is 0 and
            // the page ends up 0, so the loop below emits no numbers and both previous and next
            // render as spans.
            if (m_PageNo < 1)
            {
                m_PageNo = 1;
            }
            if (m_PageNo > TotalPages)
            {
                m_PageNo = TotalPages;
            }
            // The window runs from six pages before to five after the current one, clipped to the
            // valid range: page 10 of 30 shows 4 to 15, page 2 shows 1 to 7.
            int beginPageNo = m_PageNo - 6;
            if (beginPageNo < 1)
            {
                beginPageNo = 1;
            }
            int endPageNo = m_PageNo + 5;
            if (endPageNo > TotalPages)
            {
                endPageNo = TotalPages;
            }
            StringBuilder pageSB = new StringBuilder();
            // Because the window start is at most the current page minus six, or 1, this is true
            // exactly when the current page is above 1.
            if (m_PageNo > beginPageNo)
            {
                // Only the href is attribute-encoded; the link text is inserted as given.
                pageSB.Append("<a href=\"" + HttpUtility.HtmlAttributeEncode(string.Format(m_LinkFormat, m_PageNo - 1)) + "\">" + m_PreviousPageText + "</a> ");
            }
            else
            {
                pageSB.Append("<span class=\"pagecur\">" + m_PreviousPageText + "</span> ");
            }
            for (int i = beginPageNo; i <= endPageNo; i++)
            {
                if (i == m_PageNo)
                {
                    pageSB.Append("<span class=\"pagecur\">" + i.ToString() + "</span> ");
                }
                else
                {
                    pageSB.Append("<a href=\"" + HttpUtility.HtmlAttributeEncode(string.Format(m_LinkFormat, i)) + "\">" + i + "</a> ");
                }
            }
            // Next is a link only while the current page is before the last one.
            if (m_PageNo < TotalPages)
            {
                pageSB.Append("<a href=\"" + HttpUtility.HtmlAttributeEncode(string.Format(m_LinkFormat, m_PageNo + 1)) + "\">" + m_NextPageText + "</a>");
            }
            else
            {
                pageSB.Append("<span class=\"pagecur\">" + m_NextPageText + "</span> ");
            }
            PageDiv.InnerHtml = pageSB.ToString();


            
        }
    }
}

/*
 * Handles each request by creating a new page object, running its init and processing steps, and
 * then rendering its HTML into the response.
 */
using System;
using System.Web;
using System.Web.UI;

namespace Ixlelin.UserPanel
{
    /// The start of the panel: web.config maps UID02603D.aspx to this handler
    public class UID02603DHandler : IHttpHandler
    {
        public bool IsReusable { get { return false; } }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            UID02603DUI objAction = new UID02603DUI();
            objAction.OnInit(objHttpContext);
            objAction.Process();
            // The content type is set before Render writes to the output.
            objHttpContext.Response.ContentType = "text/html";
            objAction.Render(new HtmlTextWriter(objHttpContext.Response.Output));
        }
    }
}

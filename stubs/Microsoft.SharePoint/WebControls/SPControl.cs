// Stand-in for SharePoint, the host that can't run here: a plain in-memory farm with the members
// that this project calls.
using System.Web;

namespace Microsoft.SharePoint.WebControls
{
    public static class SPControl
    {
        /// <summary>
        /// The web that the request's URL lies in.
        /// </summary>
        public static SPWeb GetContextWeb(HttpContext context)
        {
            return new SPSite(context.Request.Url.AbsoluteUri).OpenWeb();
        }
    }
}

// Stand-in for the ZedGraph web control (ZedGraph.Web), which no package serves here: the members
// that this project calls. The drawing itself is done by the ZedGraph package.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web.UI;

namespace ZedGraph.Web
{
    public delegate void ZedGraphWebControlEventHandler(Graphics g, MasterPane masterPane);

    /// <summary>
    /// When rendered, hands RenderGraph a MasterPane with one GraphPane, lets ZedGraph draw it to
    /// a PNG file under RenderedImagePath (relative paths from the current directory) and, in
    /// ImageTag mode, writes an img tag for that file.
    /// </summary>
    public class ZedGraphWeb : Control
    {
        private const int Width = 400;
        private const int Height = 250;

        public ZedGraphWeb()
        {
            RenderMode = RenderModeType.ImageTag;
            RenderedImagePath = "./";
        }

        public event ZedGraphWebControlEventHandler RenderGraph;

        public RenderModeType RenderMode { get; set; }
        public string RenderedImagePath { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            RectangleF rect = new RectangleF(0, 0, Width, Height);
            MasterPane masterPane = new MasterPane("", rect);
            masterPane.Add(new GraphPane(rect, "", "", ""));

            string fileName = "zedgraph_" + Guid.NewGuid().ToString("N") + ".png";
            using (Bitmap image = new Bitmap(Width, Height))
            using (Graphics g = Graphics.FromImage(image))
            {
                if (RenderGraph != null)
                {
                    RenderGraph(g, masterPane);
                }
                masterPane.Draw(g);
                Directory.CreateDirectory(RenderedImagePath);
                image.Save(Path.Combine(RenderedImagePath, fileName), ImageFormat.Png);
            }
            if (RenderMode == RenderModeType.ImageTag)
            {
                writer.Write("<img src='" + RenderedImagePath.TrimEnd('/') + "/" + fileName + "' width='" + Width + "' height='" + Height + "' alt='' />");
            }
        }
    }
}

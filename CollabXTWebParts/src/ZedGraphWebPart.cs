using System.Web.UI.WebControls.WebParts;
using System;
using ZedGraph.Web;
using ZedGraph;
using System.Drawing;
using System.Web.UI;

namespace CollabXTWebParts
{
    /// <summary>
    /// Demonstration chart web part; figures are random, so each render differs.
    /// </summary>
    public class ZedGraphWebPart : WebPart
    {
        public ZedGraphWebPart(): base() { }

        ZedGraphWeb zgc = new ZedGraphWeb();

        protected override void CreateChildControls()
        {
            // ImageTag mode emits an img element; the image file is written under the relative
            // path "./".
            zgc.RenderMode = RenderModeType.ImageTag;
            zgc.RenderedImagePath = "./";

            zgc.RenderGraph += new ZedGraphWebControlEventHandler(OnRenderGraph);

            this.Controls.Add(zgc);
            base.CreateChildControls();
        }
        private void OnRenderGraph(System.Drawing.Graphics g, MasterPane masterPane)
        {
            GraphPane pane = masterPane[0];

            pane.Title.Text = "Sales By Region";
            pane.XAxis.Title.Text = "Region";
            pane.YAxis.Title.Text = "Gross Sales, $Thousands";

            PointPairList blue = new PointPairList();
            PointPairList red = new PointPairList();
            PointPairList green = new PointPairList();
            // Clock-seeded, so instances created within the same tick give identical figures.
            Random rand = new Random();

            double x;

            // Five passes give x = 0..4, one bar group per region label below; change both
            // together.
            for (x = 0; x < 5; x++)
            {
                // NextDouble lies in [0, 1), so each figure is in [0, 1000) thousand dollars.
                double y = rand.NextDouble() * 1000.0;
                double z = rand.NextDouble() * 1000.0;
                double a = rand.NextDouble() * 1000.0;

                blue.Add(x, y);
                red.Add(x, z);
                green.Add(x, a);
            }

            pane.AddBar("Blue Team", blue, Color.Blue);
            pane.AddBar("Red Team", red, Color.Red);
            pane.AddBar("Green Team", green, Color.Green);

            // Place the major tics between the region labels
            pane.XAxis.MajorTic.IsBetweenLabels = true;

            // Custom X axis labels
            string[] labels = { "Africa", "Americas", "Asia", "Europe", "Australia" };
            pane.XAxis.Scale.TextLabels = labels;

            // Use the text labels on the X axis
            pane.XAxis.Type = AxisType.Text;

            // Fill the graph pane with a white to light blue gradient
            pane.Fill = new Fill(Color.White, Color.FromArgb(200, 200, 255), 45.0f);

            // Fill the Chart rectangle with a white to LightGoldenrodYellow gradient
            pane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45.0f);

            // Recalculate the axes and associated scaling info
            masterPane.AxisChange(g);
        }
    }
}
